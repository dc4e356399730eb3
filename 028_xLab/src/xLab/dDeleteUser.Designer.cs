namespace xLab
{
    partial class dDeleteUser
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dDeleteUser));
            this.lbl_UserToDelete = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gcb_Users = new xWidgets.GenericComboBoxEx();
            this.btn_Proceed = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.pb_progress = new System.Windows.Forms.ProgressBar();
            this.lbl_Table = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // lbl_UserToDelete
            // 
            this.lbl_UserToDelete.AutoSize = true;
            this.lbl_UserToDelete.Location = new System.Drawing.Point(33, 22);
            this.lbl_UserToDelete.Name = "lbl_UserToDelete";
            this.lbl_UserToDelete.Size = new System.Drawing.Size(35, 13);
            this.lbl_UserToDelete.TabIndex = 0;
            this.lbl_UserToDelete.Text = "label1";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(34, 43);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(116, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Replace with this User:";
            // 
            // gcb_Users
            // 
            this.gcb_Users.CodeWidth = 0;
            this.gcb_Users.DisplayMember = "Text";
            this.gcb_Users.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Users.FacilityColumn = null;
            this.gcb_Users.FacilityId = null;
            this.gcb_Users.FormattingEnabled = true;
            this.gcb_Users.ItemHeight = 14;
            this.gcb_Users.Location = new System.Drawing.Point(156, 39);
            this.gcb_Users.Name = "gcb_Users";
            this.gcb_Users.NameWidth = 0;
            this.gcb_Users.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Users.Opts")));
            this.gcb_Users.SelectedRow = null;
            this.gcb_Users.Size = new System.Drawing.Size(254, 20);
            this.gcb_Users.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_Users.TabIndex = 2;
            // 
            // btn_Proceed
            // 
            this.btn_Proceed.Location = new System.Drawing.Point(345, 155);
            this.btn_Proceed.Name = "btn_Proceed";
            this.btn_Proceed.Size = new System.Drawing.Size(75, 23);
            this.btn_Proceed.TabIndex = 3;
            this.btn_Proceed.Text = "Proceed";
            this.btn_Proceed.UseVisualStyleBackColor = true;
            this.btn_Proceed.Click += new System.EventHandler(this.btn_Proceed_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(47, 155);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // pb_progress
            // 
            this.pb_progress.Location = new System.Drawing.Point(202, 94);
            this.pb_progress.Name = "pb_progress";
            this.pb_progress.Size = new System.Drawing.Size(465, 17);
            this.pb_progress.TabIndex = 5;
            // 
            // lbl_Table
            // 
            this.lbl_Table.AutoSize = true;
            this.lbl_Table.Location = new System.Drawing.Point(24, 98);
            this.lbl_Table.Name = "lbl_Table";
            this.lbl_Table.Size = new System.Drawing.Size(34, 13);
            this.lbl_Table.TabIndex = 6;
            this.lbl_Table.Text = "Table";
            // 
            // dDeleteUser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(725, 226);
            this.Controls.Add(this.lbl_Table);
            this.Controls.Add(this.pb_progress);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Proceed);
            this.Controls.Add(this.gcb_Users);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lbl_UserToDelete);
            this.Name = "dDeleteUser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dDeleteUser";
            this.Shown += new System.EventHandler(this.dDeleteUser_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label lbl_UserToDelete;
        private System.Windows.Forms.Label label1;
        private xWidgets.GenericComboBoxEx gcb_Users;
        private System.Windows.Forms.Button btn_Proceed;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ProgressBar pb_progress;
        private System.Windows.Forms.Label lbl_Table;
    }
}
