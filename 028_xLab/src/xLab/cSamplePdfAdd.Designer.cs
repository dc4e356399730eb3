namespace xLab
{
    partial class cSamplePdfAdd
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
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gViewer1 = new GhostViewer.gViewer();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.lbl_currentRecord = new System.Windows.Forms.Label();
            this.gb_Attachments = new System.Windows.Forms.GroupBox();
            this.fg_Attachments = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Continue = new System.Windows.Forms.Button();
            this.xFindPatient1 = new CommonControls.xFindPatient();
            this.gb_Viewer = new System.Windows.Forms.GroupBox();
            this.btn_CancelAttachment = new System.Windows.Forms.Button();
            this.btn_SaveAttachment = new System.Windows.Forms.Button();
            this.btn_Done = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            this.gb_Attachments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Attachments)).BeginInit();
            this.gb_Viewer.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpF1ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(226, 24);
            this.menuStrip1.TabIndex = 92;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.clearToolStripMenuItem.Text = "Clear (F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.clearToolStripMenuItem_Click);
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem.Click += new System.EventHandler(this.helpF1ToolStripMenuItem_Click);
            // 
            // gViewer1
            // 
            this.gViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gViewer1.Location = new System.Drawing.Point(6, 55);
            this.gViewer1.Name = "gViewer1";
            this.gViewer1.Size = new System.Drawing.Size(953, 291);
            this.gViewer1.TabIndex = 94;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            // 
            // lbl_currentRecord
            // 
            this.lbl_currentRecord.AutoSize = true;
            this.lbl_currentRecord.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_currentRecord.Location = new System.Drawing.Point(24, 49);
            this.lbl_currentRecord.Name = "lbl_currentRecord";
            this.lbl_currentRecord.Size = new System.Drawing.Size(51, 16);
            this.lbl_currentRecord.TabIndex = 95;
            this.lbl_currentRecord.Text = "label1";
            // 
            // gb_Attachments
            // 
            this.gb_Attachments.Controls.Add(this.btn_Done);
            this.gb_Attachments.Controls.Add(this.fg_Attachments);
            this.gb_Attachments.Controls.Add(this.btn_Continue);
            this.gb_Attachments.Location = new System.Drawing.Point(27, 83);
            this.gb_Attachments.Name = "gb_Attachments";
            this.gb_Attachments.Size = new System.Drawing.Size(964, 166);
            this.gb_Attachments.TabIndex = 97;
            this.gb_Attachments.TabStop = false;
            this.gb_Attachments.Text = "Current Attachments";
            // 
            // fg_Attachments
            // 
            this.fg_Attachments.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            this.fg_Attachments.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Attachments.Location = new System.Drawing.Point(9, 29);
            this.fg_Attachments.Name = "fg_Attachments";
            this.fg_Attachments.Rows.DefaultSize = 19;
            this.fg_Attachments.Size = new System.Drawing.Size(820, 119);
            this.fg_Attachments.TabIndex = 98;
            // 
            // btn_Continue
            // 
            this.btn_Continue.Location = new System.Drawing.Point(879, 29);
            this.btn_Continue.Name = "btn_Continue";
            this.btn_Continue.Size = new System.Drawing.Size(79, 33);
            this.btn_Continue.TabIndex = 97;
            this.btn_Continue.Text = "Attach a File";
            this.btn_Continue.UseVisualStyleBackColor = true;
            this.btn_Continue.Click += new System.EventHandler(this.btn_Continue_Click);
            // 
            // xFindPatient1
            // 
            this.xFindPatient1.BackColor = System.Drawing.Color.Turquoise;
            this.xFindPatient1.Location = new System.Drawing.Point(178, 37);
            this.xFindPatient1.Name = "xFindPatient1";
            this.xFindPatient1.selectedAccession = "";
            this.xFindPatient1.selectedMRN = "";
            this.xFindPatient1.selectedType = default(CommonControls.xFindPatientType);
            this.xFindPatient1.Size = new System.Drawing.Size(890, 40);
            this.xFindPatient1.TabIndex = 93;
            // 
            // gb_Viewer
            // 
            this.gb_Viewer.Controls.Add(this.btn_CancelAttachment);
            this.gb_Viewer.Controls.Add(this.btn_SaveAttachment);
            this.gb_Viewer.Controls.Add(this.gViewer1);
            this.gb_Viewer.Location = new System.Drawing.Point(26, 255);
            this.gb_Viewer.Name = "gb_Viewer";
            this.gb_Viewer.Size = new System.Drawing.Size(965, 352);
            this.gb_Viewer.TabIndex = 98;
            this.gb_Viewer.TabStop = false;
            // 
            // btn_CancelAttachment
            // 
            this.btn_CancelAttachment.Location = new System.Drawing.Point(885, 19);
            this.btn_CancelAttachment.Name = "btn_CancelAttachment";
            this.btn_CancelAttachment.Size = new System.Drawing.Size(75, 23);
            this.btn_CancelAttachment.TabIndex = 96;
            this.btn_CancelAttachment.Text = "Cancel";
            this.btn_CancelAttachment.UseVisualStyleBackColor = true;
            this.btn_CancelAttachment.Click += new System.EventHandler(this.btn_CancelAttachment_Click);
            // 
            // btn_SaveAttachment
            // 
            this.btn_SaveAttachment.Location = new System.Drawing.Point(6, 19);
            this.btn_SaveAttachment.Name = "btn_SaveAttachment";
            this.btn_SaveAttachment.Size = new System.Drawing.Size(75, 23);
            this.btn_SaveAttachment.TabIndex = 95;
            this.btn_SaveAttachment.Text = "Save";
            this.btn_SaveAttachment.UseVisualStyleBackColor = true;
            this.btn_SaveAttachment.Click += new System.EventHandler(this.btn_SaveAttachment_Click);
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(883, 137);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 99;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // cSamplePdfAdd
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_Viewer);
            this.Controls.Add(this.gb_Attachments);
            this.Controls.Add(this.lbl_currentRecord);
            this.Controls.Add(this.xFindPatient1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cSamplePdfAdd";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Attachments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Attachments)).EndInit();
            this.gb_Viewer.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private CommonControls.xFindPatient xFindPatient1;
        private GhostViewer.gViewer gViewer1;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Label lbl_currentRecord;
        private System.Windows.Forms.GroupBox gb_Attachments;
        private System.Windows.Forms.Button btn_Continue;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Attachments;
        private System.Windows.Forms.GroupBox gb_Viewer;
        private System.Windows.Forms.Button btn_SaveAttachment;
        private System.Windows.Forms.Button btn_CancelAttachment;
        private System.Windows.Forms.Button btn_Done;
    }
}
