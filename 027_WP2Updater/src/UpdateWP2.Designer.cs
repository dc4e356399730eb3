namespace WP2Updater
{
    partial class UpdateWP2
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btn_Start = new System.Windows.Forms.Button();
            this.btn_Done = new System.Windows.Forms.Button();
            this.Pb_Download = new System.Windows.Forms.ProgressBar();
            this.rtb_Progress = new System.Windows.Forms.RichTextBox();
            this.lbl_LogFile = new System.Windows.Forms.Label();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tab_Update = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btn_CreatePhysicianUsers = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.cb_Clients = new System.Windows.Forms.ComboBox();
            this.tab_Backup = new System.Windows.Forms.TabPage();
            this.Pb_DataBaseBackup = new System.Windows.Forms.ProgressBar();
            this.rtb_BackUp = new System.Windows.Forms.RichTextBox();
            this.btn_Backup = new System.Windows.Forms.Button();
            this.btn_BrowseToBackupFolder = new System.Windows.Forms.Button();
            this.tb_BackupFolder = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tab_Restore = new System.Windows.Forms.TabPage();
            this.btn_Restore = new System.Windows.Forms.Button();
            this.btn_RestoreBrowse = new System.Windows.Forms.Button();
            this.tb_RestoreFolder = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.rtb_Restore = new System.Windows.Forms.RichTextBox();
            this.Pb_Restore = new System.Windows.Forms.ProgressBar();
            this.ckb_CreateSchema = new System.Windows.Forms.CheckBox();
            this.tab_Consistancy = new System.Windows.Forms.TabPage();
            this.err_Backup = new System.Windows.Forms.ErrorProvider(this.components);
            this.btn_MergePatients = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tab_Update.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tab_Backup.SuspendLayout();
            this.tab_Restore.SuspendLayout();
            this.tab_Consistancy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err_Backup)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Start
            // 
            this.btn_Start.Location = new System.Drawing.Point(865, 340);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(75, 23);
            this.btn_Start.TabIndex = 0;
            this.btn_Start.Text = "Start";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(6, 340);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 1;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // Pb_Download
            // 
            this.Pb_Download.Location = new System.Drawing.Point(6, 25);
            this.Pb_Download.Name = "Pb_Download";
            this.Pb_Download.Size = new System.Drawing.Size(934, 23);
            this.Pb_Download.TabIndex = 2;
            // 
            // rtb_Progress
            // 
            this.rtb_Progress.Location = new System.Drawing.Point(6, 54);
            this.rtb_Progress.Name = "rtb_Progress";
            this.rtb_Progress.Size = new System.Drawing.Size(934, 280);
            this.rtb_Progress.TabIndex = 3;
            this.rtb_Progress.Text = "";
            // 
            // lbl_LogFile
            // 
            this.lbl_LogFile.AutoSize = true;
            this.lbl_LogFile.Location = new System.Drawing.Point(12, 18);
            this.lbl_LogFile.Name = "lbl_LogFile";
            this.lbl_LogFile.Size = new System.Drawing.Size(35, 13);
            this.lbl_LogFile.TabIndex = 4;
            this.lbl_LogFile.Text = "label1";
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_Update);
            this.tabControl1.Controls.Add(this.tab_Backup);
            this.tabControl1.Controls.Add(this.tab_Restore);
            this.tabControl1.Controls.Add(this.tab_Consistancy);
            this.tabControl1.Location = new System.Drawing.Point(7, 43);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(954, 517);
            this.tabControl1.TabIndex = 6;
            // 
            // tab_Update
            // 
            this.tab_Update.Controls.Add(this.groupBox1);
            this.tab_Update.Controls.Add(this.btn_Start);
            this.tab_Update.Controls.Add(this.rtb_Progress);
            this.tab_Update.Controls.Add(this.btn_Done);
            this.tab_Update.Controls.Add(this.Pb_Download);
            this.tab_Update.Location = new System.Drawing.Point(4, 22);
            this.tab_Update.Name = "tab_Update";
            this.tab_Update.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Update.Size = new System.Drawing.Size(946, 491);
            this.tab_Update.TabIndex = 0;
            this.tab_Update.Text = "Update";
            this.tab_Update.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btn_CreatePhysicianUsers);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.cb_Clients);
            this.groupBox1.Location = new System.Drawing.Point(23, 378);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(907, 100);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Create Physician Users";
            // 
            // btn_CreatePhysicianUsers
            // 
            this.btn_CreatePhysicianUsers.Location = new System.Drawing.Point(408, 27);
            this.btn_CreatePhysicianUsers.Name = "btn_CreatePhysicianUsers";
            this.btn_CreatePhysicianUsers.Size = new System.Drawing.Size(132, 23);
            this.btn_CreatePhysicianUsers.TabIndex = 5;
            this.btn_CreatePhysicianUsers.Text = "Create Physician Users";
            this.btn_CreatePhysicianUsers.UseVisualStyleBackColor = true;
            this.btn_CreatePhysicianUsers.Click += new System.EventHandler(this.btn_CreatePhysicianUsers_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(18, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 13);
            this.label2.TabIndex = 4;
            this.label2.Text = "Select Client";
            // 
            // cb_Clients
            // 
            this.cb_Clients.FormattingEnabled = true;
            this.cb_Clients.Location = new System.Drawing.Point(90, 29);
            this.cb_Clients.Name = "cb_Clients";
            this.cb_Clients.Size = new System.Drawing.Size(298, 21);
            this.cb_Clients.TabIndex = 3;
            // 
            // tab_Backup
            // 
            this.tab_Backup.Controls.Add(this.Pb_DataBaseBackup);
            this.tab_Backup.Controls.Add(this.rtb_BackUp);
            this.tab_Backup.Controls.Add(this.btn_Backup);
            this.tab_Backup.Controls.Add(this.btn_BrowseToBackupFolder);
            this.tab_Backup.Controls.Add(this.tb_BackupFolder);
            this.tab_Backup.Controls.Add(this.label1);
            this.tab_Backup.Location = new System.Drawing.Point(4, 22);
            this.tab_Backup.Name = "tab_Backup";
            this.tab_Backup.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Backup.Size = new System.Drawing.Size(946, 491);
            this.tab_Backup.TabIndex = 1;
            this.tab_Backup.Text = "Backup";
            this.tab_Backup.UseVisualStyleBackColor = true;
            // 
            // Pb_DataBaseBackup
            // 
            this.Pb_DataBaseBackup.Location = new System.Drawing.Point(89, 56);
            this.Pb_DataBaseBackup.Name = "Pb_DataBaseBackup";
            this.Pb_DataBaseBackup.Size = new System.Drawing.Size(577, 23);
            this.Pb_DataBaseBackup.TabIndex = 5;
            // 
            // rtb_BackUp
            // 
            this.rtb_BackUp.Location = new System.Drawing.Point(38, 142);
            this.rtb_BackUp.Name = "rtb_BackUp";
            this.rtb_BackUp.Size = new System.Drawing.Size(728, 267);
            this.rtb_BackUp.TabIndex = 4;
            this.rtb_BackUp.Text = "";
            // 
            // btn_Backup
            // 
            this.btn_Backup.Location = new System.Drawing.Point(691, 415);
            this.btn_Backup.Name = "btn_Backup";
            this.btn_Backup.Size = new System.Drawing.Size(75, 23);
            this.btn_Backup.TabIndex = 3;
            this.btn_Backup.Text = "Backup";
            this.btn_Backup.UseVisualStyleBackColor = true;
            this.btn_Backup.Click += new System.EventHandler(this.btn_Backup_Click);
            // 
            // btn_BrowseToBackupFolder
            // 
            this.btn_BrowseToBackupFolder.Location = new System.Drawing.Point(591, 19);
            this.btn_BrowseToBackupFolder.Name = "btn_BrowseToBackupFolder";
            this.btn_BrowseToBackupFolder.Size = new System.Drawing.Size(75, 23);
            this.btn_BrowseToBackupFolder.TabIndex = 2;
            this.btn_BrowseToBackupFolder.Text = "Browse";
            this.btn_BrowseToBackupFolder.UseVisualStyleBackColor = true;
            this.btn_BrowseToBackupFolder.Click += new System.EventHandler(this.btn_BrowseToBackupFolder_Click);
            // 
            // tb_BackupFolder
            // 
            this.tb_BackupFolder.Location = new System.Drawing.Point(89, 21);
            this.tb_BackupFolder.Name = "tb_BackupFolder";
            this.tb_BackupFolder.Size = new System.Drawing.Size(496, 20);
            this.tb_BackupFolder.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 24);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Folder Path:";
            // 
            // tab_Restore
            // 
            this.tab_Restore.Controls.Add(this.btn_Restore);
            this.tab_Restore.Controls.Add(this.btn_RestoreBrowse);
            this.tab_Restore.Controls.Add(this.tb_RestoreFolder);
            this.tab_Restore.Controls.Add(this.label3);
            this.tab_Restore.Controls.Add(this.rtb_Restore);
            this.tab_Restore.Controls.Add(this.Pb_Restore);
            this.tab_Restore.Controls.Add(this.ckb_CreateSchema);
            this.tab_Restore.Location = new System.Drawing.Point(4, 22);
            this.tab_Restore.Name = "tab_Restore";
            this.tab_Restore.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Restore.Size = new System.Drawing.Size(946, 491);
            this.tab_Restore.TabIndex = 2;
            this.tab_Restore.Text = "Restore";
            this.tab_Restore.UseVisualStyleBackColor = true;
            // 
            // btn_Restore
            // 
            this.btn_Restore.Location = new System.Drawing.Point(674, 440);
            this.btn_Restore.Name = "btn_Restore";
            this.btn_Restore.Size = new System.Drawing.Size(75, 23);
            this.btn_Restore.TabIndex = 12;
            this.btn_Restore.Text = "Restore";
            this.btn_Restore.UseVisualStyleBackColor = true;
            this.btn_Restore.Click += new System.EventHandler(this.btn_Restore_Click);
            // 
            // btn_RestoreBrowse
            // 
            this.btn_RestoreBrowse.Location = new System.Drawing.Point(592, 23);
            this.btn_RestoreBrowse.Name = "btn_RestoreBrowse";
            this.btn_RestoreBrowse.Size = new System.Drawing.Size(75, 23);
            this.btn_RestoreBrowse.TabIndex = 11;
            this.btn_RestoreBrowse.Text = "Browse";
            this.btn_RestoreBrowse.UseVisualStyleBackColor = true;
            this.btn_RestoreBrowse.Click += new System.EventHandler(this.btn_RestoreBrowse_Click);
            // 
            // tb_RestoreFolder
            // 
            this.tb_RestoreFolder.Location = new System.Drawing.Point(90, 25);
            this.tb_RestoreFolder.Name = "tb_RestoreFolder";
            this.tb_RestoreFolder.Size = new System.Drawing.Size(496, 20);
            this.tb_RestoreFolder.TabIndex = 10;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 28);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 13);
            this.label3.TabIndex = 9;
            this.label3.Text = "Folder Path:";
            // 
            // rtb_Restore
            // 
            this.rtb_Restore.Location = new System.Drawing.Point(21, 152);
            this.rtb_Restore.Name = "rtb_Restore";
            this.rtb_Restore.Size = new System.Drawing.Size(728, 267);
            this.rtb_Restore.TabIndex = 8;
            this.rtb_Restore.Text = "";
            // 
            // Pb_Restore
            // 
            this.Pb_Restore.Location = new System.Drawing.Point(21, 107);
            this.Pb_Restore.Name = "Pb_Restore";
            this.Pb_Restore.Size = new System.Drawing.Size(577, 23);
            this.Pb_Restore.TabIndex = 7;
            // 
            // ckb_CreateSchema
            // 
            this.ckb_CreateSchema.AutoSize = true;
            this.ckb_CreateSchema.Checked = true;
            this.ckb_CreateSchema.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_CreateSchema.Location = new System.Drawing.Point(605, 113);
            this.ckb_CreateSchema.Name = "ckb_CreateSchema";
            this.ckb_CreateSchema.Size = new System.Drawing.Size(144, 17);
            this.ckb_CreateSchema.TabIndex = 6;
            this.ckb_CreateSchema.Text = "Create Schema if missing";
            this.ckb_CreateSchema.UseVisualStyleBackColor = true;
            // 
            // tab_Consistancy
            // 
            this.tab_Consistancy.Controls.Add(this.btn_MergePatients);
            this.tab_Consistancy.Location = new System.Drawing.Point(4, 22);
            this.tab_Consistancy.Name = "tab_Consistancy";
            this.tab_Consistancy.Size = new System.Drawing.Size(946, 491);
            this.tab_Consistancy.TabIndex = 3;
            this.tab_Consistancy.Text = "Merge Patients";
            this.tab_Consistancy.UseVisualStyleBackColor = true;
            // 
            // err_Backup
            // 
            this.err_Backup.ContainerControl = this;
            // 
            // btn_MergePatients
            // 
            this.btn_MergePatients.Location = new System.Drawing.Point(839, 447);
            this.btn_MergePatients.Name = "btn_MergePatients";
            this.btn_MergePatients.Size = new System.Drawing.Size(75, 23);
            this.btn_MergePatients.TabIndex = 1;
            this.btn_MergePatients.Text = "Merge Patients";
            this.btn_MergePatients.UseVisualStyleBackColor = true;
            this.btn_MergePatients.Click += new System.EventHandler(this.btn_MergePatients_Click);
            // 
            // UpdateWP2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 729);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.lbl_LogFile);
            this.Name = "UpdateWP2";
            this.Text = "Form1";
            this.Shown += new System.EventHandler(this.UpdateWP2_Shown);
            this.tabControl1.ResumeLayout(false);
            this.tab_Update.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tab_Backup.ResumeLayout(false);
            this.tab_Backup.PerformLayout();
            this.tab_Restore.ResumeLayout(false);
            this.tab_Restore.PerformLayout();
            this.tab_Consistancy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.err_Backup)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Button btn_Start;
        private System.Windows.Forms.Button btn_Done;
        private System.Windows.Forms.ProgressBar Pb_Download;
        private System.Windows.Forms.RichTextBox rtb_Progress;
        private System.Windows.Forms.Label lbl_LogFile;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tab_Update;
        private System.Windows.Forms.TabPage tab_Backup;
        private System.Windows.Forms.TabPage tab_Restore;
        private System.Windows.Forms.Button btn_BrowseToBackupFolder;
        private System.Windows.Forms.TextBox tb_BackupFolder;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RichTextBox rtb_BackUp;
        private System.Windows.Forms.Button btn_Backup;
        private System.Windows.Forms.CheckBox ckb_CreateSchema;
        private System.Windows.Forms.ErrorProvider err_Backup;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button btn_CreatePhysicianUsers;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cb_Clients;
        private System.Windows.Forms.ProgressBar Pb_DataBaseBackup;
        private System.Windows.Forms.RichTextBox rtb_Restore;
        private System.Windows.Forms.ProgressBar Pb_Restore;
        private System.Windows.Forms.Button btn_RestoreBrowse;
        private System.Windows.Forms.TextBox tb_RestoreFolder;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_Restore;
        private System.Windows.Forms.TabPage tab_Consistancy;
        private System.Windows.Forms.Button btn_MergePatients;
    }
}
