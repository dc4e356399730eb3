namespace xLab.ScreenControls
{
    partial class cMicroWlAuto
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
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lookUpF3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.utilitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printLabelsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.downloadToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printLoadlistToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printWorkSheetToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.generateSequenceNumbersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.uploadToReferenceLabToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_Info = new System.Windows.Forms.GroupBox();
            this.fg_SampleList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Results = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SampleList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpF1ToolStripMenuItem1,
            this.lookUpF3ToolStripMenuItem,
            this.utilitiesToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.ShowItemToolTips = true;
            this.menuStrip1.Size = new System.Drawing.Size(292, 24);
            this.menuStrip1.TabIndex = 18;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // lookUpF3ToolStripMenuItem
            // 
            this.lookUpF3ToolStripMenuItem.Name = "lookUpF3ToolStripMenuItem";
            this.lookUpF3ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.lookUpF3ToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.lookUpF3ToolStripMenuItem.Text = "LookUp (F3)";
            // 
            // utilitiesToolStripMenuItem
            // 
            this.utilitiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.printLabelsToolStripMenuItem,
            this.downloadToolStripMenuItem,
            this.printLoadlistToolStripMenuItem,
            this.printWorkSheetToolStripMenuItem,
            this.generateSequenceNumbersToolStripMenuItem,
            this.uploadToReferenceLabToolStripMenuItem});
            this.utilitiesToolStripMenuItem.Name = "utilitiesToolStripMenuItem";
            this.utilitiesToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.utilitiesToolStripMenuItem.Text = "Utilities";
            // 
            // printLabelsToolStripMenuItem
            // 
            this.printLabelsToolStripMenuItem.Name = "printLabelsToolStripMenuItem";
            this.printLabelsToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.printLabelsToolStripMenuItem.Text = "Print Labels";
            this.printLabelsToolStripMenuItem.ToolTipText = "Print Container Labels";
            // 
            // downloadToolStripMenuItem
            // 
            this.downloadToolStripMenuItem.Name = "downloadToolStripMenuItem";
            this.downloadToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.downloadToolStripMenuItem.Text = "Download To Instrument";
            this.downloadToolStripMenuItem.ToolTipText = "Redownload Containers to the instrument";
            // 
            // printLoadlistToolStripMenuItem
            // 
            this.printLoadlistToolStripMenuItem.Name = "printLoadlistToolStripMenuItem";
            this.printLoadlistToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.printLoadlistToolStripMenuItem.Text = "Print Loadlist";
            this.printLoadlistToolStripMenuItem.ToolTipText = "Print a LoadList - List of Sample Container";
            // 
            // printWorkSheetToolStripMenuItem
            // 
            this.printWorkSheetToolStripMenuItem.Name = "printWorkSheetToolStripMenuItem";
            this.printWorkSheetToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.printWorkSheetToolStripMenuItem.Text = "Print WorkSheet";
            this.printWorkSheetToolStripMenuItem.ToolTipText = "A Work Sheet to manually write in results";
            // 
            // generateSequenceNumbersToolStripMenuItem
            // 
            this.generateSequenceNumbersToolStripMenuItem.Name = "generateSequenceNumbersToolStripMenuItem";
            this.generateSequenceNumbersToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.generateSequenceNumbersToolStripMenuItem.Text = "Generate Sequence Numbers";
            this.generateSequenceNumbersToolStripMenuItem.ToolTipText = "Generate Sequence Numbers for nstrument";
            // 
            // uploadToReferenceLabToolStripMenuItem
            // 
            this.uploadToReferenceLabToolStripMenuItem.Name = "uploadToReferenceLabToolStripMenuItem";
            this.uploadToReferenceLabToolStripMenuItem.Size = new System.Drawing.Size(227, 22);
            this.uploadToReferenceLabToolStripMenuItem.Text = "Upload to Reference Lab";
            this.uploadToReferenceLabToolStripMenuItem.ToolTipText = "Upload Containers to Reference Lab";
            // 
            // gb_Info
            // 
            this.gb_Info.Location = new System.Drawing.Point(15, 46);
            this.gb_Info.Name = "gb_Info";
            this.gb_Info.Size = new System.Drawing.Size(996, 117);
            this.gb_Info.TabIndex = 19;
            this.gb_Info.TabStop = false;
            // 
            // fg_SampleList
            // 
            this.fg_SampleList.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_SampleList.Location = new System.Drawing.Point(30, 391);
            this.fg_SampleList.Name = "fg_SampleList";
            this.fg_SampleList.Size = new System.Drawing.Size(86, 78);
            this.fg_SampleList.TabIndex = 20;
            // 
            // fg_Results
            // 
            this.fg_Results.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Results.Location = new System.Drawing.Point(25, 207);
            this.fg_Results.Name = "fg_Results";
            this.fg_Results.Size = new System.Drawing.Size(948, 98);
            this.fg_Results.TabIndex = 21;
            // 
            // cMicroWlAuto
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.fg_Results);
            this.Controls.Add(this.fg_SampleList);
            this.Controls.Add(this.gb_Info);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cMicroWlAuto";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SampleList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem lookUpF3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem utilitiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printLabelsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem downloadToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printLoadlistToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printWorkSheetToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem generateSequenceNumbersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem uploadToReferenceLabToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Info;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_SampleList;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Results;
    }
}
