namespace xLab
{
    partial class cPortalMerge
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cPortalMerge));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gcb_Facility = new xWidgets.GenericComboBoxEx();
            this.lbl_Facility = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_LookUpDestination = new System.Windows.Forms.Button();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.btn_LookUpSource = new System.Windows.Forms.Button();
            this.c1FlexGrid2 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.lbl_DestinationMsg = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).BeginInit();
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
            this.menuStrip1.Size = new System.Drawing.Size(217, 24);
            this.menuStrip1.TabIndex = 48;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.saveToolStripMenuItem.Text = "Save(F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.clearToolStripMenuItem.Text = "Clear(F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpF1ToolStripMenuItem
            // 
            this.helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
            this.helpF1ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem.Size = new System.Drawing.Size(64, 20);
            this.helpF1ToolStripMenuItem.Text = "Help(F1)";
            // 
            // gcb_Facility
            // 
            this.gcb_Facility.CodeWidth = 0;
            this.gcb_Facility.DisplayMember = "Text";
            this.gcb_Facility.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Facility.FacilityColumn = null;
            this.gcb_Facility.FacilityId = null;
            this.gcb_Facility.FormattingEnabled = true;
            this.gcb_Facility.ItemHeight = 14;
            this.gcb_Facility.Location = new System.Drawing.Point(672, 40);
            this.gcb_Facility.Name = "gcb_Facility";
            this.gcb_Facility.NameWidth = 0;
            this.gcb_Facility.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facility.Opts")));
            this.gcb_Facility.SelectedRow = null;
            this.gcb_Facility.Size = new System.Drawing.Size(280, 20);
            this.gcb_Facility.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2010;
            this.gcb_Facility.TabIndex = 70;
            // 
            // lbl_Facility
            // 
            this.lbl_Facility.AutoSize = true;
            this.lbl_Facility.Location = new System.Drawing.Point(624, 43);
            this.lbl_Facility.Name = "lbl_Facility";
            this.lbl_Facility.Size = new System.Drawing.Size(39, 13);
            this.lbl_Facility.TabIndex = 69;
            this.lbl_Facility.Text = "Facility";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.lbl_DestinationMsg);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Controls.Add(this.c1FlexGrid2);
            this.groupBox1.Controls.Add(this.btn_LookUpSource);
            this.groupBox1.Controls.Add(this.btn_LookUpDestination);
            this.groupBox1.Controls.Add(this.c1FlexGrid1);
            this.groupBox1.Location = new System.Drawing.Point(23, 70);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(985, 624);
            this.groupBox1.TabIndex = 71;
            this.groupBox1.TabStop = false;
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.c1FlexGrid1.Location = new System.Drawing.Point(6, 183);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 19;
            this.c1FlexGrid1.Size = new System.Drawing.Size(376, 355);
            this.c1FlexGrid1.TabIndex = 0;
            // 
            // btn_LookUpDestination
            // 
            this.btn_LookUpDestination.Location = new System.Drawing.Point(64, 19);
            this.btn_LookUpDestination.Name = "btn_LookUpDestination";
            this.btn_LookUpDestination.Size = new System.Drawing.Size(152, 23);
            this.btn_LookUpDestination.TabIndex = 1;
            this.btn_LookUpDestination.Text = "Lookup Destination Patient";
            this.btn_LookUpDestination.UseVisualStyleBackColor = true;
            this.btn_LookUpDestination.Click += new System.EventHandler(this.btn_LookUpDestination_Click);
            // 
            // btn_LookUpSource
            // 
            this.btn_LookUpSource.Location = new System.Drawing.Point(711, 19);
            this.btn_LookUpSource.Name = "btn_LookUpSource";
            this.btn_LookUpSource.Size = new System.Drawing.Size(152, 23);
            this.btn_LookUpSource.TabIndex = 2;
            this.btn_LookUpSource.Text = "Lookup Source Patient";
            this.btn_LookUpSource.UseVisualStyleBackColor = true;
            this.btn_LookUpSource.Click += new System.EventHandler(this.btn_LookUpSource_Click);
            // 
            // c1FlexGrid2
            // 
            this.c1FlexGrid2.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.c1FlexGrid2.Location = new System.Drawing.Point(555, 183);
            this.c1FlexGrid2.Name = "c1FlexGrid2";
            this.c1FlexGrid2.Rows.DefaultSize = 19;
            this.c1FlexGrid2.Size = new System.Drawing.Size(402, 349);
            this.c1FlexGrid2.TabIndex = 3;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(222, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(483, 16);
            this.label1.TabIndex = 4;
            this.label1.Text = "<- All of Source Patient will be merged into Destination Patient <-";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Red;
            this.label2.Location = new System.Drawing.Point(275, 38);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(365, 16);
            this.label2.TabIndex = 5;
            this.label2.Text = "This is a perminent action and cannot be undone!";
            // 
            // lbl_DestinationMsg
            // 
            this.lbl_DestinationMsg.AutoSize = true;
            this.lbl_DestinationMsg.Location = new System.Drawing.Point(17, 78);
            this.lbl_DestinationMsg.Name = "lbl_DestinationMsg";
            this.lbl_DestinationMsg.Size = new System.Drawing.Size(342, 39);
            this.lbl_DestinationMsg.TabIndex = 6;
            this.lbl_DestinationMsg.Text = resources.GetString("lbl_DestinationMsg.Text");
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(552, 78);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(286, 39);
            this.label3.TabIndex = 7;
            this.label3.Text = "The Source Patient has multiple Visits.  This Client does not\r\nutlize Visits.  All" +
    " information from all Visits will be merged into\r\nthe selected Destination Visit" +
    ".";
            // 
            // cPortalMerge
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.gcb_Facility);
            this.Controls.Add(this.lbl_Facility);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cPortalMerge";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpF1ToolStripMenuItem;
        private xWidgets.GenericComboBoxEx gcb_Facility;
        private System.Windows.Forms.Label lbl_Facility;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lbl_DestinationMsg;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid2;
        private System.Windows.Forms.Button btn_LookUpSource;
        private System.Windows.Forms.Button btn_LookUpDestination;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private System.Windows.Forms.ToolTip tt;
        private System.Windows.Forms.Label label3;
    }
}
