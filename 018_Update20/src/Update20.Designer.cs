namespace Update20
{
    partial class Update20
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gb_Initialize;
        private System.Windows.Forms.Button btn_InitializeCancel;
        private System.Windows.Forms.Button btn_InitializeContinue;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gb_Update;
        private System.Windows.Forms.ProgressBar Pb_Download;
        private System.Windows.Forms.RichTextBox rtb_Progress;
        private System.Windows.Forms.TextBox tb_Applications;
        private System.Windows.Forms.RichTextBox rtb_Initialize;
        private System.Windows.Forms.Label lbl_Instructions;
        private System.Windows.Forms.Button Btn_Finish;
        private System.Windows.Forms.Label lbl_LoggingTo;
        private System.Windows.Forms.GroupBox gb_Start;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Update20));
            this.label1 = new System.Windows.Forms.Label();
            this.gb_Initialize = new System.Windows.Forms.GroupBox();
            this.lbl_Instructions = new System.Windows.Forms.Label();
            this.rtb_Initialize = new System.Windows.Forms.RichTextBox();
            this.tb_Applications = new System.Windows.Forms.TextBox();
            this.btn_InitializeCancel = new System.Windows.Forms.Button();
            this.btn_InitializeContinue = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.gb_Update = new System.Windows.Forms.GroupBox();
            this.Btn_Finish = new System.Windows.Forms.Button();
            this.rtb_Progress = new System.Windows.Forms.RichTextBox();
            this.Pb_Download = new System.Windows.Forms.ProgressBar();
            this.lbl_LoggingTo = new System.Windows.Forms.Label();
            this.gb_Start = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_Next = new System.Windows.Forms.Button();
            this.gb_Initialize.SuspendLayout();
            this.gb_Update.SuspendLayout();
            this.gb_Start.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(16, 25);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(349, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Welcome to the TorsaLor Update application.";
            // 
            // gb_Initialize
            // 
            this.gb_Initialize.Controls.Add(this.lbl_Instructions);
            this.gb_Initialize.Controls.Add(this.rtb_Initialize);
            this.gb_Initialize.Controls.Add(this.tb_Applications);
            this.gb_Initialize.Controls.Add(this.btn_InitializeCancel);
            this.gb_Initialize.Controls.Add(this.btn_InitializeContinue);
            this.gb_Initialize.Controls.Add(this.label2);
            this.gb_Initialize.Location = new System.Drawing.Point(786, 58);
            this.gb_Initialize.Name = "gb_Initialize";
            this.gb_Initialize.Size = new System.Drawing.Size(94, 25);
            this.gb_Initialize.TabIndex = 1;
            this.gb_Initialize.TabStop = false;
            this.gb_Initialize.Text = "Initialization";
            // 
            // lbl_Instructions
            // 
            this.lbl_Instructions.AutoSize = true;
            this.lbl_Instructions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Instructions.ForeColor = System.Drawing.Color.Red;
            this.lbl_Instructions.Location = new System.Drawing.Point(32, 363);
            this.lbl_Instructions.Name = "lbl_Instructions";
            this.lbl_Instructions.Size = new System.Drawing.Size(41, 13);
            this.lbl_Instructions.TabIndex = 9;
            this.lbl_Instructions.Text = "label3";
            // 
            // rtb_Initialize
            // 
            this.rtb_Initialize.Location = new System.Drawing.Point(29, 194);
            this.rtb_Initialize.Name = "rtb_Initialize";
            this.rtb_Initialize.Size = new System.Drawing.Size(672, 139);
            this.rtb_Initialize.TabIndex = 8;
            this.rtb_Initialize.Text = "";
            // 
            // tb_Applications
            // 
            this.tb_Applications.Location = new System.Drawing.Point(27, 43);
            this.tb_Applications.Multiline = true;
            this.tb_Applications.Name = "tb_Applications";
            this.tb_Applications.Size = new System.Drawing.Size(674, 142);
            this.tb_Applications.TabIndex = 7;
            // 
            // btn_InitializeCancel
            // 
            this.btn_InitializeCancel.Location = new System.Drawing.Point(6, 434);
            this.btn_InitializeCancel.Name = "btn_InitializeCancel";
            this.btn_InitializeCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_InitializeCancel.TabIndex = 6;
            this.btn_InitializeCancel.Text = "Cancel";
            this.btn_InitializeCancel.UseVisualStyleBackColor = true;
            this.btn_InitializeCancel.Click += new System.EventHandler(this.btn_InitializeCancel_Click);
            // 
            // btn_InitializeContinue
            // 
            this.btn_InitializeContinue.Location = new System.Drawing.Point(626, 434);
            this.btn_InitializeContinue.Name = "btn_InitializeContinue";
            this.btn_InitializeContinue.Size = new System.Drawing.Size(75, 23);
            this.btn_InitializeContinue.TabIndex = 5;
            this.btn_InitializeContinue.Text = "Continue";
            this.btn_InitializeContinue.UseVisualStyleBackColor = true;
            this.btn_InitializeContinue.Click += new System.EventHandler(this.btn_InitializeContinue_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(13, 23);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(422, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "This Update application will update the following TorsaLor Application on this " +
    "machine.";
            // 
            // gb_Update
            // 
            this.gb_Update.Controls.Add(this.Btn_Finish);
            this.gb_Update.Controls.Add(this.rtb_Progress);
            this.gb_Update.Controls.Add(this.Pb_Download);
            this.gb_Update.Location = new System.Drawing.Point(561, 37);
            this.gb_Update.Name = "gb_Update";
            this.gb_Update.Size = new System.Drawing.Size(164, 60);
            this.gb_Update.TabIndex = 2;
            this.gb_Update.TabStop = false;
            this.gb_Update.Text = "UpDate";
            // 
            // Btn_Finish
            // 
            this.Btn_Finish.Location = new System.Drawing.Point(824, 435);
            this.Btn_Finish.Name = "Btn_Finish";
            this.Btn_Finish.Size = new System.Drawing.Size(75, 23);
            this.Btn_Finish.TabIndex = 2;
            this.Btn_Finish.Text = "Finish";
            this.Btn_Finish.UseVisualStyleBackColor = true;
            this.Btn_Finish.Click += new System.EventHandler(this.Btn_Finish_Click);
            // 
            // rtb_Progress
            // 
            this.rtb_Progress.Location = new System.Drawing.Point(13, 69);
            this.rtb_Progress.Name = "rtb_Progress";
            this.rtb_Progress.Size = new System.Drawing.Size(915, 337);
            this.rtb_Progress.TabIndex = 1;
            this.rtb_Progress.Text = "";
            // 
            // Pb_Download
            // 
            this.Pb_Download.Location = new System.Drawing.Point(15, 23);
            this.Pb_Download.Name = "Pb_Download";
            this.Pb_Download.Size = new System.Drawing.Size(877, 23);
            this.Pb_Download.TabIndex = 0;
            // 
            // lbl_LoggingTo
            // 
            this.lbl_LoggingTo.AutoSize = true;
            this.lbl_LoggingTo.Location = new System.Drawing.Point(31, 52);
            this.lbl_LoggingTo.Name = "lbl_LoggingTo";
            this.lbl_LoggingTo.Size = new System.Drawing.Size(35, 13);
            this.lbl_LoggingTo.TabIndex = 3;
            this.lbl_LoggingTo.Text = "label3";
            // 
            // gb_Start
            // 
            this.gb_Start.Controls.Add(this.label5);
            this.gb_Start.Controls.Add(this.label4);
            this.gb_Start.Controls.Add(this.label3);
            this.gb_Start.Controls.Add(this.btn_Next);
            this.gb_Start.Location = new System.Drawing.Point(16, 103);
            this.gb_Start.Name = "gb_Start";
            this.gb_Start.Size = new System.Drawing.Size(930, 379);
            this.gb_Start.TabIndex = 4;
            this.gb_Start.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(100, 154);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(633, 72);
            this.label5.TabIndex = 3;
            this.label5.Text = resources.GetString("label5.Text");
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(25, 98);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(808, 36);
            this.label4.TabIndex = 2;
            this.label4.Text = "The Updater will shut down TorsaLor Services to perfrom this update.  Please be " +
    "sure you have done the\r\nfollowing before you begin this update.";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(20, 34);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(849, 30);
            this.label3.TabIndex = 1;
            this.label3.Text = resources.GetString("label3.Text");
            // 
            // btn_Next
            // 
            this.btn_Next.Location = new System.Drawing.Point(834, 346);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Next.TabIndex = 0;
            this.btn_Next.Text = "Next";
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new System.EventHandler(this.btn_Next_Click);
            // 
            // Update20
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(958, 557);
            this.Controls.Add(this.gb_Start);
            this.Controls.Add(this.lbl_LoggingTo);
            this.Controls.Add(this.gb_Update);
            this.Controls.Add(this.gb_Initialize);
            this.Controls.Add(this.label1);
            this.Name = "Update20";
            this.Text = "TorsaLor Updater";
            this.Shown += new System.EventHandler(this.Update20_Shown);
            this.gb_Initialize.ResumeLayout(false);
            this.gb_Initialize.PerformLayout();
            this.gb_Update.ResumeLayout(false);
            this.gb_Start.ResumeLayout(false);
            this.gb_Start.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
