namespace xLab
{
    partial class dBackup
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
            this.gb_Path = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.tb_Path = new System.Windows.Forms.TextBox();
            this.lbl_pathPrompt = new System.Windows.Forms.Label();
            this.fdb_dest = new System.Windows.Forms.FolderBrowserDialog();
            this.btn_Backup = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gb_FG = new System.Windows.Forms.GroupBox();
            this.fg_Previous = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Path.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Previous)).BeginInit();
            this.gb_FG.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Path
            // 
            this.gb_Path.Controls.Add(this.label5);
            this.gb_Path.Controls.Add(this.btn_Browse);
            this.gb_Path.Controls.Add(this.tb_Path);
            this.gb_Path.Controls.Add(this.lbl_pathPrompt);
            this.gb_Path.Location = new System.Drawing.Point(12, 40);
            this.gb_Path.Name = "gb_Path";
            this.gb_Path.Size = new System.Drawing.Size(645, 113);
            this.gb_Path.TabIndex = 36;
            this.gb_Path.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(3, 9);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(336, 26);
            this.label5.TabIndex = 34;
            this.label5.Text = "Caution: Be sure all other xLab users are logged off before proceeding\r\nto ensure" +
    " a valid backup";
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(554, 54);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 23);
            this.btn_Browse.TabIndex = 31;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // tb_Path
            // 
            this.tb_Path.Location = new System.Drawing.Point(188, 56);
            this.tb_Path.Name = "tb_Path";
            this.tb_Path.Size = new System.Drawing.Size(360, 20);
            this.tb_Path.TabIndex = 30;
            // 
            // lbl_pathPrompt
            // 
            this.lbl_pathPrompt.AutoSize = true;
            this.lbl_pathPrompt.Location = new System.Drawing.Point(3, 59);
            this.lbl_pathPrompt.Name = "lbl_pathPrompt";
            this.lbl_pathPrompt.Size = new System.Drawing.Size(179, 13);
            this.lbl_pathPrompt.TabIndex = 29;
            this.lbl_pathPrompt.Text = "Where we should save your Backup";
            // 
            // btn_Backup
            // 
            this.btn_Backup.Location = new System.Drawing.Point(582, 200);
            this.btn_Backup.Name = "btn_Backup";
            this.btn_Backup.Size = new System.Drawing.Size(75, 23);
            this.btn_Backup.TabIndex = 37;
            this.btn_Backup.Text = "Backup";
            this.btn_Backup.UseVisualStyleBackColor = true;
            this.btn_Backup.Click += new System.EventHandler(this.btn_Backup_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(12, 200);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 38;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 13);
            this.label1.TabIndex = 39;
            this.label1.Text = "Previous Backups";
            // 
            // fg_Previous
            // 
            this.fg_Previous.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Previous.Location = new System.Drawing.Point(6, 26);
            this.fg_Previous.Name = "fg_Previous";
            this.fg_Previous.Rows.DefaultSize = 19;
            this.fg_Previous.Size = new System.Drawing.Size(639, 334);
            this.fg_Previous.TabIndex = 40;
            // 
            // gb_FG
            // 
            this.gb_FG.Controls.Add(this.fg_Previous);
            this.gb_FG.Controls.Add(this.label1);
            this.gb_FG.Location = new System.Drawing.Point(12, 251);
            this.gb_FG.Name = "gb_FG";
            this.gb_FG.Size = new System.Drawing.Size(660, 373);
            this.gb_FG.TabIndex = 41;
            this.gb_FG.TabStop = false;
            this.gb_FG.Visible = false;
            // 
            // dBackup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(685, 658);
            this.Controls.Add(this.gb_FG);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Backup);
            this.Controls.Add(this.gb_Path);
            this.Name = "dBackup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "xLab Database Backup";
            this.Load += new System.EventHandler(this.dBackup_Load);
            this.gb_Path.ResumeLayout(false);
            this.gb_Path.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Previous)).EndInit();
            this.gb_FG.ResumeLayout(false);
            this.gb_FG.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_Path;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.TextBox tb_Path;
        private System.Windows.Forms.Label lbl_pathPrompt;
        private System.Windows.Forms.FolderBrowserDialog fdb_dest;
        private System.Windows.Forms.Button btn_Backup;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Previous;
        private System.Windows.Forms.GroupBox gb_FG;
    }
}
