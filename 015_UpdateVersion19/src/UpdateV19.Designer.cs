namespace UpdateVersion19
{
    partial class UpdateV19
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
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
            this.Pb_Download = new System.Windows.Forms.ProgressBar();
            this.rtb_Progress = new System.Windows.Forms.RichTextBox();
            this.btn_Done = new System.Windows.Forms.Button();
            this.btn_Start = new System.Windows.Forms.Button();
            this.lbl_Info = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_Warning = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // Pb_Download
            // 
            this.Pb_Download.Location = new System.Drawing.Point(3, 135);
            this.Pb_Download.Name = "Pb_Download";
            this.Pb_Download.Size = new System.Drawing.Size(797, 25);
            this.Pb_Download.TabIndex = 22;
            // 
            // rtb_Progress
            // 
            this.rtb_Progress.Location = new System.Drawing.Point(3, 166);
            this.rtb_Progress.Name = "rtb_Progress";
            this.rtb_Progress.Size = new System.Drawing.Size(956, 525);
            this.rtb_Progress.TabIndex = 23;
            this.rtb_Progress.Text = "";
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(844, 106);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 26;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // btn_Start
            // 
            this.btn_Start.Location = new System.Drawing.Point(739, 106);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(75, 23);
            this.btn_Start.TabIndex = 25;
            this.btn_Start.Text = "Start";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // lbl_Info
            // 
            this.lbl_Info.AutoSize = true;
            this.lbl_Info.Location = new System.Drawing.Point(593, 116);
            this.lbl_Info.Name = "lbl_Info";
            this.lbl_Info.Size = new System.Drawing.Size(122, 13);
            this.lbl_Info.TabIndex = 28;
            this.lbl_Info.Text = "Reading Persistent Data";
            this.lbl_Info.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(159, 20);
            this.label1.TabIndex = 29;
            this.label1.Text = "Update Version 19";
            // 
            // lbl_Warning
            // 
            this.lbl_Warning.AutoSize = true;
            this.lbl_Warning.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Warning.Location = new System.Drawing.Point(201, 13);
            this.lbl_Warning.Name = "lbl_Warning";
            this.lbl_Warning.Size = new System.Drawing.Size(51, 16);
            this.lbl_Warning.TabIndex = 30;
            this.lbl_Warning.Text = "label2";
            // 
            // UpdateV19
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.lbl_Warning);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_Info);
            this.Controls.Add(this.btn_Done);
            this.Controls.Add(this.btn_Start);
            this.Controls.Add(this.rtb_Progress);
            this.Controls.Add(this.Pb_Download);
            this.Name = "UpdateV19";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Form1";
            this.Shown += new System.EventHandler(this.Update19_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.ProgressBar Pb_Download;
        private System.Windows.Forms.RichTextBox rtb_Progress;
        private System.Windows.Forms.Button btn_Done;
        private System.Windows.Forms.Button btn_Start;
        private System.Windows.Forms.Label lbl_Info;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lbl_Warning;
    }
}
