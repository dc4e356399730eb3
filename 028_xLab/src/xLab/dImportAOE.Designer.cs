namespace xLab
{
    partial class dImportAOE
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dImportAOE));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lbl_TypeOfCompendium = new System.Windows.Forms.Label();
            this.gcb_CompendiumType = new xWidgets.GenericComboBoxEx();
            this.btn_ImportSelected = new System.Windows.Forms.Button();
            this.btn_Start = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.fg_Import = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Import)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(9, 9);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(84, 24);
            this.menuStrip1.TabIndex = 9;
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
            // lbl_TypeOfCompendium
            // 
            this.lbl_TypeOfCompendium.AutoSize = true;
            this.lbl_TypeOfCompendium.Location = new System.Drawing.Point(72, 39);
            this.lbl_TypeOfCompendium.Name = "lbl_TypeOfCompendium";
            this.lbl_TypeOfCompendium.Size = new System.Drawing.Size(161, 13);
            this.lbl_TypeOfCompendium.TabIndex = 19;
            this.lbl_TypeOfCompendium.Text = "Select type of AOE Compendium";
            this.lbl_TypeOfCompendium.Visible = false;
            // 
            // gcb_CompendiumType
            // 
            this.gcb_CompendiumType.CodeWidth = 0;
            this.gcb_CompendiumType.DisplayMember = "Text";
            this.gcb_CompendiumType.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_CompendiumType.FacilityColumn = null;
            this.gcb_CompendiumType.FacilityId = null;
            this.gcb_CompendiumType.FormattingEnabled = true;
            this.gcb_CompendiumType.ItemHeight = 14;
            this.gcb_CompendiumType.Location = new System.Drawing.Point(243, 35);
            this.gcb_CompendiumType.Name = "gcb_CompendiumType";
            this.gcb_CompendiumType.NameWidth = 0;
            this.gcb_CompendiumType.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_CompendiumType.Opts")));
            this.gcb_CompendiumType.SelectedRow = null;
            this.gcb_CompendiumType.Size = new System.Drawing.Size(229, 20);
            this.gcb_CompendiumType.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_CompendiumType.TabIndex = 18;
            this.gcb_CompendiumType.Visible = false;
            // 
            // btn_ImportSelected
            // 
            this.btn_ImportSelected.Location = new System.Drawing.Point(512, 70);
            this.btn_ImportSelected.Name = "btn_ImportSelected";
            this.btn_ImportSelected.Size = new System.Drawing.Size(193, 23);
            this.btn_ImportSelected.TabIndex = 22;
            this.btn_ImportSelected.Text = "Import Selected Items";
            this.btn_ImportSelected.UseVisualStyleBackColor = true;
            this.btn_ImportSelected.Click += new System.EventHandler(this.btn_ImportSelected_Click);
            // 
            // btn_Start
            // 
            this.btn_Start.Location = new System.Drawing.Point(512, 34);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(75, 23);
            this.btn_Start.TabIndex = 21;
            this.btn_Start.Text = "Start";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(630, 34);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 20;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // fg_Import
            // 
            this.fg_Import.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Import.Location = new System.Drawing.Point(45, 114);
            this.fg_Import.Name = "fg_Import";
            this.fg_Import.Size = new System.Drawing.Size(659, 277);
            this.fg_Import.TabIndex = 23;
            // 
            // dImportAOE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.Controls.Add(this.fg_Import);
            this.Controls.Add(this.btn_ImportSelected);
            this.Controls.Add(this.btn_Start);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lbl_TypeOfCompendium);
            this.Controls.Add(this.gcb_CompendiumType);
            this.Controls.Add(this.menuStrip1);
            this.Name = "dImportAOE";
            this.Text = "dImportAOE";
            this.Shown += new System.EventHandler(this.dImportAOE_Shown);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Import)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.Label lbl_TypeOfCompendium;
        private xWidgets.GenericComboBoxEx gcb_CompendiumType;
        private System.Windows.Forms.Button btn_ImportSelected;
        private System.Windows.Forms.Button btn_Start;
        private System.Windows.Forms.Button btn_Cancel;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Import;
    }
}
