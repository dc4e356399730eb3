namespace xLab
{
    partial class dAttachPdf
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
            this.gb_Attachments = new System.Windows.Forms.GroupBox();
            this.btn_SaveUpdate = new System.Windows.Forms.Button();
            this.ckb_UseWindowsViewer = new System.Windows.Forms.CheckBox();
            this.btn_AddAttachment = new System.Windows.Forms.Button();
            this.fg_Attachments = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Viewer = new System.Windows.Forms.GroupBox();
            this.gViewer1 = new GhostViewer.gViewer();
            this.lbl_currentRecord = new System.Windows.Forms.Label();
            this.btn_Close = new System.Windows.Forms.Button();
            this.gb_Attachments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Attachments)).BeginInit();
            this.gb_Viewer.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Attachments
            // 
            this.gb_Attachments.Controls.Add(this.btn_Close);
            this.gb_Attachments.Controls.Add(this.btn_SaveUpdate);
            this.gb_Attachments.Controls.Add(this.ckb_UseWindowsViewer);
            this.gb_Attachments.Controls.Add(this.btn_AddAttachment);
            this.gb_Attachments.Controls.Add(this.fg_Attachments);
            this.gb_Attachments.Location = new System.Drawing.Point(27, 66);
            this.gb_Attachments.Name = "gb_Attachments";
            this.gb_Attachments.Size = new System.Drawing.Size(891, 154);
            this.gb_Attachments.TabIndex = 98;
            this.gb_Attachments.TabStop = false;
            this.gb_Attachments.Text = "Current Attachments";
            // 
            // btn_SaveUpdate
            // 
            this.btn_SaveUpdate.Location = new System.Drawing.Point(712, 71);
            this.btn_SaveUpdate.Name = "btn_SaveUpdate";
            this.btn_SaveUpdate.Size = new System.Drawing.Size(118, 23);
            this.btn_SaveUpdate.TabIndex = 101;
            this.btn_SaveUpdate.Text = "Save Attachments";
            this.btn_SaveUpdate.UseVisualStyleBackColor = true;
            this.btn_SaveUpdate.Click += new System.EventHandler(this.btn_SaveUpdate_Click);
            // 
            // ckb_UseWindowsViewer
            // 
            this.ckb_UseWindowsViewer.AutoSize = true;
            this.ckb_UseWindowsViewer.Checked = true;
            this.ckb_UseWindowsViewer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_UseWindowsViewer.Location = new System.Drawing.Point(732, 48);
            this.ckb_UseWindowsViewer.Name = "ckb_UseWindowsViewer";
            this.ckb_UseWindowsViewer.Size = new System.Drawing.Size(127, 17);
            this.ckb_UseWindowsViewer.TabIndex = 100;
            this.ckb_UseWindowsViewer.Text = "Use Windows Viewer";
            this.ckb_UseWindowsViewer.UseVisualStyleBackColor = true;
            // 
            // btn_AddAttachment
            // 
            this.btn_AddAttachment.Location = new System.Drawing.Point(712, 19);
            this.btn_AddAttachment.Name = "btn_AddAttachment";
            this.btn_AddAttachment.Size = new System.Drawing.Size(147, 23);
            this.btn_AddAttachment.TabIndex = 99;
            this.btn_AddAttachment.Text = "Add Attachment";
            this.btn_AddAttachment.UseVisualStyleBackColor = true;
            this.btn_AddAttachment.Click += new System.EventHandler(this.btn_AddAttachment_Click);
            // 
            // fg_Attachments
            // 
            this.fg_Attachments.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Attachments.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Attachments.Location = new System.Drawing.Point(6, 19);
            this.fg_Attachments.Name = "fg_Attachments";
            this.fg_Attachments.Rows.DefaultSize = 19;
            this.fg_Attachments.Size = new System.Drawing.Size(686, 119);
            this.fg_Attachments.TabIndex = 98;
            // 
            // gb_Viewer
            // 
            this.gb_Viewer.Controls.Add(this.gViewer1);
            this.gb_Viewer.Location = new System.Drawing.Point(27, 226);
            this.gb_Viewer.Name = "gb_Viewer";
            this.gb_Viewer.Size = new System.Drawing.Size(891, 465);
            this.gb_Viewer.TabIndex = 99;
            this.gb_Viewer.TabStop = false;
            // 
            // gViewer1
            // 
            this.gViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gViewer1.Location = new System.Drawing.Point(6, 19);
            this.gViewer1.Name = "gViewer1";
            this.gViewer1.Size = new System.Drawing.Size(879, 440);
            this.gViewer1.TabIndex = 94;
            // 
            // lbl_currentRecord
            // 
            this.lbl_currentRecord.AutoSize = true;
            this.lbl_currentRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_currentRecord.Location = new System.Drawing.Point(30, 35);
            this.lbl_currentRecord.Name = "lbl_currentRecord";
            this.lbl_currentRecord.Size = new System.Drawing.Size(51, 16);
            this.lbl_currentRecord.TabIndex = 100;
            this.lbl_currentRecord.Text = "label1";
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(742, 115);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 101;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // dAttachPdf
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(921, 671);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_currentRecord);
            this.Controls.Add(this.gb_Viewer);
            this.Controls.Add(this.gb_Attachments);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dAttachPdf";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.dAttachPdf_Shown);
            this.gb_Attachments.ResumeLayout(false);
            this.gb_Attachments.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Attachments)).EndInit();
            this.gb_Viewer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox gb_Attachments;
        private System.Windows.Forms.CheckBox ckb_UseWindowsViewer;
        private System.Windows.Forms.Button btn_AddAttachment;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Attachments;
        private System.Windows.Forms.GroupBox gb_Viewer;

        private GhostViewer.gViewer gViewer1;

        private System.Windows.Forms.Label lbl_currentRecord;
        private System.Windows.Forms.Button btn_SaveUpdate;
        private System.Windows.Forms.Button btn_Close;
    }
}
