namespace xLab
{
    partial class dImportComments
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dImportComments));
            this.lbl_path = new System.Windows.Forms.Label();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.tb_path = new System.Windows.Forms.TextBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.pb_Progress = new System.Windows.Forms.ProgressBar();
            this.btn_Start = new System.Windows.Forms.Button();
            this.gb_Progress = new System.Windows.Forms.GroupBox();
            this.btn_Print = new System.Windows.Forms.Button();
            this.btn_Finish = new System.Windows.Forms.Button();
            this.rtb_progress = new System.Windows.Forms.RichTextBox();
            this.fg_Comments = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Step1 = new System.Windows.Forms.GroupBox();
            this.btn_Step1Next = new System.Windows.Forms.Button();
            this.gb_Step2 = new System.Windows.Forms.GroupBox();
            this.btn_Step2Next = new System.Windows.Forms.Button();
            this.gb_Instructions = new System.Windows.Forms.GroupBox();
            this.tb_Instructions = new System.Windows.Forms.TextBox();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.gb_typeHelp = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.gb_Progress.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Comments)).BeginInit();
            this.gb_Step1.SuspendLayout();
            this.gb_Step2.SuspendLayout();
            this.gb_Instructions.SuspendLayout();
            this.gb_typeHelp.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_path
            // 
            this.lbl_path.AutoSize = true;
            this.lbl_path.Location = new System.Drawing.Point(28, 31);
            this.lbl_path.Name = "lbl_path";
            this.lbl_path.Size = new System.Drawing.Size(35, 13);
            this.lbl_path.TabIndex = 11;
            this.lbl_path.Text = "label2";
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(612, 26);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 23);
            this.btn_Browse.TabIndex = 10;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // tb_path
            // 
            this.tb_path.Location = new System.Drawing.Point(237, 28);
            this.tb_path.Name = "tb_path";
            this.tb_path.Size = new System.Drawing.Size(352, 20);
            this.tb_path.TabIndex = 9;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(882, 617);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 14;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // pb_Progress
            // 
            this.pb_Progress.Location = new System.Drawing.Point(12, 617);
            this.pb_Progress.Name = "pb_Progress";
            this.pb_Progress.Size = new System.Drawing.Size(554, 23);
            this.pb_Progress.TabIndex = 13;
            this.pb_Progress.Visible = false;
            // 
            // btn_Start
            // 
            this.btn_Start.Location = new System.Drawing.Point(592, 617);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(75, 23);
            this.btn_Start.TabIndex = 12;
            this.btn_Start.Text = "Start";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Visible = false;
            // 
            // gb_Progress
            // 
            this.gb_Progress.Controls.Add(this.btn_Print);
            this.gb_Progress.Controls.Add(this.btn_Finish);
            this.gb_Progress.Controls.Add(this.rtb_progress);
            this.gb_Progress.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Progress.Location = new System.Drawing.Point(563, 296);
            this.gb_Progress.Name = "gb_Progress";
            this.gb_Progress.Size = new System.Drawing.Size(446, 315);
            this.gb_Progress.TabIndex = 16;
            this.gb_Progress.TabStop = false;
            this.gb_Progress.Text = "Import Progress";
            this.gb_Progress.Visible = false;
            // 
            // btn_Print
            // 
            this.btn_Print.Location = new System.Drawing.Point(42, 286);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(75, 23);
            this.btn_Print.TabIndex = 8;
            this.btn_Print.Text = "Print";
            this.btn_Print.UseVisualStyleBackColor = true;
            // 
            // btn_Finish
            // 
            this.btn_Finish.Location = new System.Drawing.Point(319, 286);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Size = new System.Drawing.Size(75, 23);
            this.btn_Finish.TabIndex = 7;
            this.btn_Finish.Text = "Finish";
            this.btn_Finish.UseVisualStyleBackColor = true;
            this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
            // 
            // rtb_progress
            // 
            this.rtb_progress.Location = new System.Drawing.Point(17, 29);
            this.rtb_progress.Name = "rtb_progress";
            this.rtb_progress.Size = new System.Drawing.Size(410, 226);
            this.rtb_progress.TabIndex = 6;
            this.rtb_progress.Text = "";
            // 
            // fg_Comments
            // 
            this.fg_Comments.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Comments.Location = new System.Drawing.Point(6, 31);
            this.fg_Comments.Name = "fg_Comments";
            this.fg_Comments.Rows.DefaultSize = 19;
            this.fg_Comments.Size = new System.Drawing.Size(702, 345);
            this.fg_Comments.TabIndex = 15;
            this.fg_Comments.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Comments_AfterEdit);
            this.fg_Comments.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_Comments_ValidateEdit);
            this.fg_Comments.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Comments_CellChecked);
            this.fg_Comments.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Comments_CellChanged);
            // 
            // gb_Step1
            // 
            this.gb_Step1.Controls.Add(this.btn_Step1Next);
            this.gb_Step1.Controls.Add(this.lbl_path);
            this.gb_Step1.Controls.Add(this.btn_Browse);
            this.gb_Step1.Controls.Add(this.tb_path);
            this.gb_Step1.Location = new System.Drawing.Point(21, 174);
            this.gb_Step1.Name = "gb_Step1";
            this.gb_Step1.Size = new System.Drawing.Size(708, 103);
            this.gb_Step1.TabIndex = 17;
            this.gb_Step1.TabStop = false;
            this.gb_Step1.Text = "Step 1";
            // 
            // btn_Step1Next
            // 
            this.btn_Step1Next.Location = new System.Drawing.Point(612, 67);
            this.btn_Step1Next.Name = "btn_Step1Next";
            this.btn_Step1Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Step1Next.TabIndex = 12;
            this.btn_Step1Next.Text = "Next";
            this.btn_Step1Next.UseVisualStyleBackColor = true;
            this.btn_Step1Next.Click += new System.EventHandler(this.btn_Step1Next_Click);
            // 
            // gb_Step2
            // 
            this.gb_Step2.Controls.Add(this.btn_Step2Next);
            this.gb_Step2.Controls.Add(this.fg_Comments);
            this.gb_Step2.Location = new System.Drawing.Point(21, 296);
            this.gb_Step2.Name = "gb_Step2";
            this.gb_Step2.Size = new System.Drawing.Size(754, 436);
            this.gb_Step2.TabIndex = 18;
            this.gb_Step2.TabStop = false;
            this.gb_Step2.Text = "Step 2 Review";
            // 
            // btn_Step2Next
            // 
            this.btn_Step2Next.Location = new System.Drawing.Point(374, 384);
            this.btn_Step2Next.Name = "btn_Step2Next";
            this.btn_Step2Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Step2Next.TabIndex = 16;
            this.btn_Step2Next.Text = "Next";
            this.btn_Step2Next.UseVisualStyleBackColor = true;
            this.btn_Step2Next.Click += new System.EventHandler(this.btn_Step2Next_Click);
            // 
            // gb_Instructions
            // 
            this.gb_Instructions.Controls.Add(this.tb_Instructions);
            this.gb_Instructions.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Instructions.Location = new System.Drawing.Point(21, 41);
            this.gb_Instructions.Name = "gb_Instructions";
            this.gb_Instructions.Size = new System.Drawing.Size(936, 118);
            this.gb_Instructions.TabIndex = 19;
            this.gb_Instructions.TabStop = false;
            this.gb_Instructions.Text = "Instructions";
            // 
            // tb_Instructions
            // 
            this.tb_Instructions.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tb_Instructions.Location = new System.Drawing.Point(17, 19);
            this.tb_Instructions.Multiline = true;
            this.tb_Instructions.Name = "tb_Instructions";
            this.tb_Instructions.ReadOnly = true;
            this.tb_Instructions.Size = new System.Drawing.Size(906, 93);
            this.tb_Instructions.TabIndex = 0;
            // 
            // gb_typeHelp
            // 
            this.gb_typeHelp.Controls.Add(this.label1);
            this.gb_typeHelp.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_typeHelp.Location = new System.Drawing.Point(741, 174);
            this.gb_typeHelp.Name = "gb_typeHelp";
            this.gb_typeHelp.Size = new System.Drawing.Size(255, 159);
            this.gb_typeHelp.TabIndex = 20;
            this.gb_typeHelp.TabStop = false;
            this.gb_typeHelp.Text = "Comment Types";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 31);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(264, 91);
            this.label1.TabIndex = 0;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label2.Location = new System.Drawing.Point(24, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(163, 16);
            this.label2.TabIndex = 1;
            this.label2.Text = "Comment File Import";
            // 
            // dImportComments
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 662);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gb_typeHelp);
            this.Controls.Add(this.gb_Instructions);
            this.Controls.Add(this.gb_Step2);
            this.Controls.Add(this.gb_Step1);
            this.Controls.Add(this.gb_Progress);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.pb_Progress);
            this.Controls.Add(this.btn_Start);
            this.Name = "dImportComments";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dImportComments";
            this.Shown += new System.EventHandler(this.dImportComments_Shown);
            this.gb_Progress.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Comments)).EndInit();
            this.gb_Step1.ResumeLayout(false);
            this.gb_Step1.PerformLayout();
            this.gb_Step2.ResumeLayout(false);
            this.gb_Instructions.ResumeLayout(false);
            this.gb_Instructions.PerformLayout();
            this.gb_typeHelp.ResumeLayout(false);
            this.gb_typeHelp.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_path;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.TextBox tb_path;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ProgressBar pb_Progress;
        private System.Windows.Forms.Button btn_Start;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Comments;
        private System.Windows.Forms.GroupBox gb_Progress;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.Button btn_Finish;
        private System.Windows.Forms.RichTextBox rtb_progress;
        private System.Windows.Forms.GroupBox gb_Step1;
        private System.Windows.Forms.Button btn_Step1Next;
        private System.Windows.Forms.GroupBox gb_Step2;
        private System.Windows.Forms.Button btn_Step2Next;
        private System.Windows.Forms.GroupBox gb_Instructions;
        private System.Windows.Forms.TextBox tb_Instructions;
        private System.Windows.Forms.FolderBrowserDialog fbd;
        private System.Windows.Forms.GroupBox gb_typeHelp;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
    }
}
