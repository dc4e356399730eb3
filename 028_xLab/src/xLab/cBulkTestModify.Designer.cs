namespace xLab
{
    partial class cBulkTestModify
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
 
        #region Component Designer generated code
 
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reflagRangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.reflagReferenceRangesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.createEMRCompendiumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.displayTestListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.c1DockingTab1 = new C1.Win.C1Command.C1DockingTab();
            this.tab_Tests = new C1.Win.C1Command.C1DockingTabPage();
            this.fg_Tests = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_Results = new C1.Win.C1Command.C1DockingTabPage();
            this.fg_Results = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lbl_ChangesSaved = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).BeginInit();
            this.c1DockingTab1.SuspendLayout();
            this.tab_Tests.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).BeginInit();
            this.tab_Results.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpF1ToolStripMenuItem,
            this.reflagRangesToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(3, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(209, 24);
            this.menuStrip1.TabIndex = 17;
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
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem.Text = "Help (F1)";
            // 
            // reflagRangesToolStripMenuItem
            // 
            this.reflagRangesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.reflagReferenceRangesToolStripMenuItem,
            this.createEMRCompendiumToolStripMenuItem,
            this.displayTestListToolStripMenuItem});
            this.reflagRangesToolStripMenuItem.Name = "reflagRangesToolStripMenuItem";
            this.reflagRangesToolStripMenuItem.Size = new System.Drawing.Size(58, 20);
            this.reflagRangesToolStripMenuItem.Text = "Utilities";
            // 
            // reflagReferenceRangesToolStripMenuItem
            // 
            this.reflagReferenceRangesToolStripMenuItem.Name = "reflagReferenceRangesToolStripMenuItem";
            this.reflagReferenceRangesToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.reflagReferenceRangesToolStripMenuItem.Text = "Reflag Reference Ranges";
            // 
            // createEMRCompendiumToolStripMenuItem
            // 
            this.createEMRCompendiumToolStripMenuItem.Name = "createEMRCompendiumToolStripMenuItem";
            this.createEMRCompendiumToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.createEMRCompendiumToolStripMenuItem.Text = "Create EMR Compendium";
            // 
            // displayTestListToolStripMenuItem
            // 
            this.displayTestListToolStripMenuItem.Name = "displayTestListToolStripMenuItem";
            this.displayTestListToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
            this.displayTestListToolStripMenuItem.Text = "Display Test List";
            // 
            // c1DockingTab1
            // 
            this.c1DockingTab1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.c1DockingTab1.Controls.Add(this.tab_Tests);
            this.c1DockingTab1.Controls.Add(this.tab_Results);
            this.c1DockingTab1.Location = new System.Drawing.Point(22, 51);
            this.c1DockingTab1.Name = "c1DockingTab1";
            this.c1DockingTab1.SelectedIndex = 2;
            this.c1DockingTab1.Size = new System.Drawing.Size(943, 619);
            this.c1DockingTab1.TabIndex = 18;
            this.c1DockingTab1.TabsSpacing = 5;
            // 
            // tab_Tests
            // 
            this.tab_Tests.Controls.Add(this.fg_Tests);
            this.tab_Tests.Location = new System.Drawing.Point(1, 24);
            this.tab_Tests.Name = "tab_Tests";
            this.tab_Tests.Size = new System.Drawing.Size(941, 594);
            this.tab_Tests.TabIndex = 0;
            this.tab_Tests.Text = "Tests";
            // 
            // fg_Tests
            // 
            this.fg_Tests.AllowFiltering = true;
            this.fg_Tests.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Tests.Location = new System.Drawing.Point(3, 25);
            this.fg_Tests.Name = "fg_Tests";
            this.fg_Tests.Size = new System.Drawing.Size(914, 566);
            this.fg_Tests.TabIndex = 0;
            this.fg_Tests.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Tests_AfterEdit);
            this.fg_Tests.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_Tests_ValidateEdit);
            this.fg_Tests.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Tests_CellChanged);
            // 
            // tab_Results
            // 
            this.tab_Results.Controls.Add(this.fg_Results);
            this.tab_Results.Location = new System.Drawing.Point(1, 24);
            this.tab_Results.Name = "tab_Results";
            this.tab_Results.Size = new System.Drawing.Size(941, 594);
            this.tab_Results.TabIndex = 1;
            this.tab_Results.Text = "Results";
            // 
            // fg_Results
            // 
            this.fg_Results.AllowFiltering = true;
            this.fg_Results.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Results.Location = new System.Drawing.Point(3, 32);
            this.fg_Results.Name = "fg_Results";
            this.fg_Results.Size = new System.Drawing.Size(936, 546);
            this.fg_Results.TabIndex = 0;
            this.fg_Results.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_Results_ValidateEdit);
            this.fg_Results.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_Results_CellChanged);
            // 
            // lbl_ChangesSaved
            // 
            this.lbl_ChangesSaved.AutoSize = true;
            this.lbl_ChangesSaved.Location = new System.Drawing.Point(29, 29);
            this.lbl_ChangesSaved.Name = "lbl_ChangesSaved";
            this.lbl_ChangesSaved.Size = new System.Drawing.Size(135, 13);
            this.lbl_ChangesSaved.TabIndex = 19;
            this.lbl_ChangesSaved.Text = "Changes have been saved";
            this.lbl_ChangesSaved.Visible = false;
            // 
            // cBulkTestModify
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_ChangesSaved);
            this.Controls.Add(this.c1DockingTab1);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cBulkTestModify";
            this.Size = new System.Drawing.Size(1027, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1DockingTab1)).EndInit();
            this.c1DockingTab1.ResumeLayout(false);
            this.tab_Tests.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Tests)).EndInit();
            this.tab_Results.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reflagRangesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem reflagReferenceRangesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem createEMRCompendiumToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem displayTestListToolStripMenuItem;
        private C1.Win.C1Command.C1DockingTab c1DockingTab1;
        private C1.Win.C1Command.C1DockingTabPage tab_Tests;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Tests;
        private C1.Win.C1Command.C1DockingTabPage tab_Results;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Results;
        private System.Windows.Forms.Label lbl_ChangesSaved;
    }
}
