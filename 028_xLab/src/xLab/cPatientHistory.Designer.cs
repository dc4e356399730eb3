namespace xLab {
    partial class cPatientHistory {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private C1.Win.C1FlexGrid.C1FlexGrid fg_History;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem lookupF3ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem importToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem labPakDemographicsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem purgeSamplesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem importHL7FilesToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_History;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.fg_History = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lookupF3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.labPakDemographicsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.purgeSamplesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importHL7FilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_History = new System.Windows.Forms.GroupBox();
            ((System.ComponentModel.ISupportInitialize)(this.fg_History)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.gb_History.SuspendLayout();
            this.SuspendLayout();
            // 
            // fg_History
            // 
            this.fg_History.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_History.Location = new System.Drawing.Point(6, 29);
            this.fg_History.Name = "fg_History";
            this.fg_History.Rows.DefaultSize = 19;
            this.fg_History.Size = new System.Drawing.Size(967, 564);
            this.fg_History.TabIndex = 0;
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.lookupF3ToolStripMenuItem,
            this.helpF1ToolStripMenuItem1,
            this.importToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(487, 24);
            this.menuStrip1.TabIndex = 7;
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
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.clearToolStripMenuItem.Text = "Clear (F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lookupF3ToolStripMenuItem
            // 
            this.lookupF3ToolStripMenuItem.Name = "lookupF3ToolStripMenuItem";
            this.lookupF3ToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.lookupF3ToolStripMenuItem.Text = "LookUp (F3)";
            this.lookupF3ToolStripMenuItem.Click += new System.EventHandler(this.lookupF3ToolStripMenuItem_Click);
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.labPakDemographicsToolStripMenuItem,
            this.purgeSamplesToolStripMenuItem,
            this.importHL7FilesToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.importToolStripMenuItem.Text = "Utilities";
            // 
            // labPakDemographicsToolStripMenuItem
            // 
            this.labPakDemographicsToolStripMenuItem.Name = "labPakDemographicsToolStripMenuItem";
            this.labPakDemographicsToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.labPakDemographicsToolStripMenuItem.Text = "Import LabPak Demographics";
            // 
            // purgeSamplesToolStripMenuItem
            // 
            this.purgeSamplesToolStripMenuItem.Name = "purgeSamplesToolStripMenuItem";
            this.purgeSamplesToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.purgeSamplesToolStripMenuItem.Text = "Purge Samples";
            // 
            // importHL7FilesToolStripMenuItem
            // 
            this.importHL7FilesToolStripMenuItem.Name = "importHL7FilesToolStripMenuItem";
            this.importHL7FilesToolStripMenuItem.Size = new System.Drawing.Size(231, 22);
            this.importHL7FilesToolStripMenuItem.Text = "Import HL7 Files";
            // 
            // gb_History
            // 
            this.gb_History.Controls.Add(this.fg_History);
            this.gb_History.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_History.Location = new System.Drawing.Point(31, 61);
            this.gb_History.Name = "gb_History";
            this.gb_History.Size = new System.Drawing.Size(979, 623);
            this.gb_History.TabIndex = 8;
            this.gb_History.TabStop = false;
            // 
            // cPatientHistory
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gb_History);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cPatientHistory";
            this.Size = new System.Drawing.Size(1024, 710);
            ((System.ComponentModel.ISupportInitialize)(this.fg_History)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_History.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }

}
