namespace xLab
{
    partial class cExportTo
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cExportTo));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.OutputToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.excelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.commaSeparatedFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.lbl_Facilities = new System.Windows.Forms.Label();
            this.gcb_Facilities = new xWidgets.GenericComboBoxEx();
            this.gcb_Map = new xWidgets.GenericComboBoxEx();
            this.label1 = new System.Windows.Forms.Label();
            this.gb_MappedData = new System.Windows.Forms.GroupBox();
            this.fg_MappedData = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.dp_StartDate = new System.Windows.Forms.DateTimePicker();
            this.dp_EndDate = new System.Windows.Forms.DateTimePicker();
            this.btn_Start = new System.Windows.Forms.Button();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lbl_ExportDone = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            this.gb_MappedData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MappedData)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.OutputToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(136, 24);
            this.menuStrip1.TabIndex = 68;
            this.menuStrip1.Text = "menuStrip2";
            // 
            // OutputToolStripMenuItem
            // 
            this.OutputToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.excelToolStripMenuItem,
            this.commaSeparatedFileToolStripMenuItem});
            this.OutputToolStripMenuItem.Name = "OutputToolStripMenuItem";
            this.OutputToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.OutputToolStripMenuItem.Text = "Output";
            this.OutputToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // excelToolStripMenuItem
            // 
            this.excelToolStripMenuItem.Name = "excelToolStripMenuItem";
            this.excelToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.excelToolStripMenuItem.Text = "Excel (.xlsx)";
            this.excelToolStripMenuItem.Click += new System.EventHandler(this.excelToolStripMenuItem_Click);
            // 
            // commaSeparatedFileToolStripMenuItem
            // 
            this.commaSeparatedFileToolStripMenuItem.Name = "commaSeparatedFileToolStripMenuItem";
            this.commaSeparatedFileToolStripMenuItem.Size = new System.Drawing.Size(193, 22);
            this.commaSeparatedFileToolStripMenuItem.Text = "Comma Separated File";
            this.commaSeparatedFileToolStripMenuItem.Click += new System.EventHandler(this.commaSeparatedFileToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            // 
            // lbl_Facilities
            // 
            this.lbl_Facilities.AutoSize = true;
            this.lbl_Facilities.Location = new System.Drawing.Point(83, 48);
            this.lbl_Facilities.Name = "lbl_Facilities";
            this.lbl_Facilities.Size = new System.Drawing.Size(39, 13);
            this.lbl_Facilities.TabIndex = 70;
            this.lbl_Facilities.Text = "Facility";
            // 
            // gcb_Facilities
            // 
            this.gcb_Facilities.CodeWidth = 0;
            this.gcb_Facilities.DisplayMember = "Text";
            this.gcb_Facilities.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Facilities.FacilityColumn = null;
            this.gcb_Facilities.FacilityId = null;
            this.gcb_Facilities.FormattingEnabled = true;
            this.gcb_Facilities.ItemHeight = 14;
            this.gcb_Facilities.Location = new System.Drawing.Point(128, 44);
            this.gcb_Facilities.Name = "gcb_Facilities";
            this.gcb_Facilities.NameWidth = 0;
            this.gcb_Facilities.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Facilities.Opts")));
            this.gcb_Facilities.SelectedRow = null;
            this.gcb_Facilities.Size = new System.Drawing.Size(349, 20);
            this.gcb_Facilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            this.gcb_Facilities.TabIndex = 69;
            // 
            // gcb_Map
            // 
            this.gcb_Map.CodeWidth = 0;
            this.gcb_Map.DisplayMember = "Text";
            this.gcb_Map.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Map.FacilityColumn = null;
            this.gcb_Map.FacilityId = null;
            this.gcb_Map.FormattingEnabled = true;
            this.gcb_Map.ItemHeight = 14;
            this.gcb_Map.Location = new System.Drawing.Point(128, 70);
            this.gcb_Map.Name = "gcb_Map";
            this.gcb_Map.NameWidth = 0;
            this.gcb_Map.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Map.Opts")));
            this.gcb_Map.SelectedRow = null;
            this.gcb_Map.Size = new System.Drawing.Size(349, 20);
            this.gcb_Map.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2010;
            this.gcb_Map.TabIndex = 71;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(18, 74);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(104, 13);
            this.label1.TabIndex = 72;
            this.label1.Text = "Select type of export";
            // 
            // gb_MappedData
            // 
            this.gb_MappedData.Controls.Add(this.lbl_ExportDone);
            this.gb_MappedData.Controls.Add(this.fg_MappedData);
            this.gb_MappedData.Location = new System.Drawing.Point(12, 106);
            this.gb_MappedData.Name = "gb_MappedData";
            this.gb_MappedData.Size = new System.Drawing.Size(937, 536);
            this.gb_MappedData.TabIndex = 73;
            this.gb_MappedData.TabStop = false;
            this.gb_MappedData.Text = "groupBox1";
            // 
            // fg_MappedData
            // 
            this.fg_MappedData.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_MappedData.Location = new System.Drawing.Point(6, 48);
            this.fg_MappedData.Name = "fg_MappedData";
            this.fg_MappedData.Size = new System.Drawing.Size(925, 464);
            this.fg_MappedData.TabIndex = 0;
            // 
            // dp_StartDate
            // 
            this.dp_StartDate.CustomFormat = "";
            this.dp_StartDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dp_StartDate.Location = new System.Drawing.Point(616, 42);
            this.dp_StartDate.Name = "dp_StartDate";
            this.dp_StartDate.Size = new System.Drawing.Size(97, 20);
            this.dp_StartDate.TabIndex = 74;
            // 
            // dp_EndDate
            // 
            this.dp_EndDate.CustomFormat = "";
            this.dp_EndDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dp_EndDate.Location = new System.Drawing.Point(616, 68);
            this.dp_EndDate.Name = "dp_EndDate";
            this.dp_EndDate.Size = new System.Drawing.Size(97, 20);
            this.dp_EndDate.TabIndex = 75;
            // 
            // btn_Start
            // 
            this.btn_Start.Location = new System.Drawing.Point(740, 41);
            this.btn_Start.Name = "btn_Start";
            this.btn_Start.Size = new System.Drawing.Size(75, 23);
            this.btn_Start.TabIndex = 76;
            this.btn_Start.Text = "Start";
            this.btn_Start.UseVisualStyleBackColor = true;
            this.btn_Start.Click += new System.EventHandler(this.btn_Start_Click);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(538, 44);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(69, 13);
            this.label2.TabIndex = 77;
            this.label2.Text = "Starting Date";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(541, 72);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(66, 13);
            this.label3.TabIndex = 78;
            this.label3.Text = "Ending Date";
            // 
            // lbl_ExportDone
            // 
            this.lbl_ExportDone.AutoSize = true;
            this.lbl_ExportDone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ExportDone.Location = new System.Drawing.Point(22, 25);
            this.lbl_ExportDone.Name = "lbl_ExportDone";
            this.lbl_ExportDone.Size = new System.Drawing.Size(41, 13);
            this.lbl_ExportDone.TabIndex = 1;
            this.lbl_ExportDone.Text = "label4";
            this.lbl_ExportDone.Visible = false;
            // 
            // cExportTo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_Start);
            this.Controls.Add(this.dp_EndDate);
            this.Controls.Add(this.dp_StartDate);
            this.Controls.Add(this.gb_MappedData);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gcb_Map);
            this.Controls.Add(this.lbl_Facilities);
            this.Controls.Add(this.gcb_Facilities);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cExportTo";
            this.Size = new System.Drawing.Size(1008, 671);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_MappedData.ResumeLayout(false);
            this.gb_MappedData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_MappedData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem OutputToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem excelToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem commaSeparatedFileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Label lbl_Facilities;
        private xWidgets.GenericComboBoxEx gcb_Facilities;
        private xWidgets.GenericComboBoxEx gcb_Map;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gb_MappedData;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_MappedData;
        private System.Windows.Forms.DateTimePicker dp_StartDate;
        private System.Windows.Forms.DateTimePicker dp_EndDate;
        private System.Windows.Forms.Button btn_Start;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_ExportDone;
    }
}
