namespace xLab {
    partial class cReceiveSamples {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cReceiveSamples));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.deselectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PrintToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.fg_Collect = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_ContainerList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label1 = new System.Windows.Forms.Label();
            this.cb_xClients = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_SiteID = new System.Windows.Forms.TextBox();
            this.btn_Refresh = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_ContainersFor = new System.Windows.Forms.TextBox();
            this.tb_TotalContainers = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_currentPrinter = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gb_DatesAndBy = new System.Windows.Forms.GroupBox();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_DateByCancel = new System.Windows.Forms.Button();
            this.btn_Accept = new System.Windows.Forms.Button();
            this.fg_ConCollect = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lbl_CollectedAndBy = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.lbl_HostSampleNotFound = new System.Windows.Forms.Label();
            this.ckb_AutoAccept = new System.Windows.Forms.CheckBox();
            this.lcb_Oloc = new xWidgets.LocationComboBoxEx();
            this.mcb_Received = new xWidgets.MultiColumnComboBox();
            this.mcb_Ordered = new xWidgets.MultiColumnComboBox();
            this.mcb_Collected = new xWidgets.MultiColumnComboBox();
            this.dt_Received = new xWidgets.DateTimeTextBox();
            this.dt_Ordered = new xWidgets.DateTimeTextBox();
            this.dt_Collected = new xWidgets.DateTimeTextBox();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Collect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ContainerList)).BeginInit();
            this.gb_DatesAndBy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ConCollect)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.selectAllToolStripMenuItem,
            this.deselectAllToolStripMenuItem,
            this.PrintToolStripMenuItem1});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(99, 24);
            this.menuStrip1.TabIndex = 10;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(43, 20);
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(73, 20);
            this.selectAllToolStripMenuItem.Text = "Collect All";
            this.selectAllToolStripMenuItem.Visible = false;
            this.selectAllToolStripMenuItem.Click += new System.EventHandler(this.selectAllToolStripMenuItem_Click);
            // 
            // deselectAllToolStripMenuItem
            // 
            this.deselectAllToolStripMenuItem.Name = "deselectAllToolStripMenuItem";
            this.deselectAllToolStripMenuItem.Size = new System.Drawing.Size(63, 20);
            this.deselectAllToolStripMenuItem.Text = "Clear All";
            this.deselectAllToolStripMenuItem.Visible = false;
            this.deselectAllToolStripMenuItem.Click += new System.EventHandler(this.deselectAllToolStripMenuItem_Click);
            // 
            // PrintToolStripMenuItem1
            // 
            this.PrintToolStripMenuItem1.Name = "PrintToolStripMenuItem1";
            this.PrintToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.PrintToolStripMenuItem1.Size = new System.Drawing.Size(44, 20);
            this.PrintToolStripMenuItem1.Text = "Print";
            this.PrintToolStripMenuItem1.Click += new System.EventHandler(this.PrintToolStripMenuItem1_Click);
            // 
            // fg_Collect
            // 
            this.fg_Collect.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t1{Width:200;}\t5{Style:\"TextAlign:GeneralCen" +
    "ter;ImageAlign:CenterCenter;\";}\t";
            this.fg_Collect.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_Collect.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Collect.Location = new System.Drawing.Point(16, 94);
            this.fg_Collect.Name = "fg_Collect";
            this.fg_Collect.Rows.DefaultSize = 19;
            this.fg_Collect.Size = new System.Drawing.Size(993, 353);
            this.fg_Collect.StyleInfo = resources.GetString("fg_Collect.StyleInfo");
            this.fg_Collect.TabIndex = 19;
            // 
            // fg_ContainerList
            // 
            this.fg_ContainerList.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_ContainerList.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_ContainerList.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_ContainerList.Location = new System.Drawing.Point(729, 536);
            this.fg_ContainerList.Name = "fg_ContainerList";
            this.fg_ContainerList.Rows.DefaultSize = 19;
            this.fg_ContainerList.Size = new System.Drawing.Size(271, 154);
            this.fg_ContainerList.TabIndex = 20;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(40, 40);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(78, 13);
            this.label1.TabIndex = 21;
            this.label1.Text = "Sending Entity:";
            // 
            // cb_xClients
            // 
            this.cb_xClients.FormattingEnabled = true;
            this.cb_xClients.Location = new System.Drawing.Point(124, 37);
            this.cb_xClients.Name = "cb_xClients";
            this.cb_xClients.Size = new System.Drawing.Size(176, 21);
            this.cb_xClients.TabIndex = 22;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(33, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(85, 13);
            this.label2.TabIndex = 23;
            this.label2.Text = "Enity Sample ID:";
            // 
            // tb_SiteID
            // 
            this.tb_SiteID.Location = new System.Drawing.Point(124, 64);
            this.tb_SiteID.MaxLength = 30;
            this.tb_SiteID.Name = "tb_SiteID";
            this.tb_SiteID.Size = new System.Drawing.Size(166, 20);
            this.tb_SiteID.TabIndex = 24;
            this.tb_SiteID.TextChanged += new System.EventHandler(this.tb_SiteID_TextChanged);
            this.tb_SiteID.Leave += new System.EventHandler(this.tb_SiteID_Leave);
            // 
            // btn_Refresh
            // 
            this.btn_Refresh.Location = new System.Drawing.Point(925, 65);
            this.btn_Refresh.Name = "btn_Refresh";
            this.btn_Refresh.Size = new System.Drawing.Size(75, 23);
            this.btn_Refresh.TabIndex = 25;
            this.btn_Refresh.Text = "Refresh";
            this.btn_Refresh.UseVisualStyleBackColor = true;
            this.btn_Refresh.Click += new System.EventHandler(this.btn_Refresh_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(739, 516);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(142, 13);
            this.label3.TabIndex = 26;
            this.label3.Text = "Total Containers to Receive:";
            // 
            // tb_ContainersFor
            // 
            this.tb_ContainersFor.Enabled = false;
            this.tb_ContainersFor.Location = new System.Drawing.Point(835, 490);
            this.tb_ContainersFor.Name = "tb_ContainersFor";
            this.tb_ContainersFor.Size = new System.Drawing.Size(169, 20);
            this.tb_ContainersFor.TabIndex = 27;
            // 
            // tb_TotalContainers
            // 
            this.tb_TotalContainers.Enabled = false;
            this.tb_TotalContainers.Location = new System.Drawing.Point(887, 513);
            this.tb_TotalContainers.Name = "tb_TotalContainers";
            this.tb_TotalContainers.Size = new System.Drawing.Size(68, 20);
            this.tb_TotalContainers.TabIndex = 28;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(716, 493);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(114, 13);
            this.label4.TabIndex = 29;
            this.label4.Text = "For Entity Orders From:";
            // 
            // tb_currentPrinter
            // 
            this.tb_currentPrinter.Location = new System.Drawing.Point(720, 37);
            this.tb_currentPrinter.Name = "tb_currentPrinter";
            this.tb_currentPrinter.Size = new System.Drawing.Size(284, 20);
            this.tb_currentPrinter.TabIndex = 30;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(572, 40);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(126, 13);
            this.label5.TabIndex = 31;
            this.label5.Text = "Currently Selected Printer";
            // 
            // gb_DatesAndBy
            // 
            this.gb_DatesAndBy.Controls.Add(this.lcb_Oloc);
            this.gb_DatesAndBy.Controls.Add(this.label9);
            this.gb_DatesAndBy.Controls.Add(this.btn_DateByCancel);
            this.gb_DatesAndBy.Controls.Add(this.btn_Accept);
            this.gb_DatesAndBy.Controls.Add(this.fg_ConCollect);
            this.gb_DatesAndBy.Controls.Add(this.mcb_Received);
            this.gb_DatesAndBy.Controls.Add(this.mcb_Ordered);
            this.gb_DatesAndBy.Controls.Add(this.mcb_Collected);
            this.gb_DatesAndBy.Controls.Add(this.lbl_CollectedAndBy);
            this.gb_DatesAndBy.Controls.Add(this.label8);
            this.gb_DatesAndBy.Controls.Add(this.label7);
            this.gb_DatesAndBy.Controls.Add(this.dt_Received);
            this.gb_DatesAndBy.Controls.Add(this.dt_Ordered);
            this.gb_DatesAndBy.Controls.Add(this.label6);
            this.gb_DatesAndBy.Controls.Add(this.dt_Collected);
            this.gb_DatesAndBy.Location = new System.Drawing.Point(16, 453);
            this.gb_DatesAndBy.Name = "gb_DatesAndBy";
            this.gb_DatesAndBy.Size = new System.Drawing.Size(655, 240);
            this.gb_DatesAndBy.TabIndex = 32;
            this.gb_DatesAndBy.TabStop = false;
            this.gb_DatesAndBy.Text = "Collection Information";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(273, 157);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(48, 13);
            this.label9.TabIndex = 19;
            this.label9.Text = "Location";
            // 
            // btn_DateByCancel
            // 
            this.btn_DateByCancel.Location = new System.Drawing.Point(6, 214);
            this.btn_DateByCancel.Name = "btn_DateByCancel";
            this.btn_DateByCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_DateByCancel.TabIndex = 18;
            this.btn_DateByCancel.Text = "Cancel";
            this.btn_DateByCancel.UseVisualStyleBackColor = true;
            this.btn_DateByCancel.Click += new System.EventHandler(this.btn_DateByCancel_Click);
            // 
            // btn_Accept
            // 
            this.btn_Accept.Location = new System.Drawing.Point(460, 214);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(75, 23);
            this.btn_Accept.TabIndex = 8;
            this.btn_Accept.Text = "Accept";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // fg_ConCollect
            // 
            this.fg_ConCollect.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_ConCollect.Location = new System.Drawing.Point(27, 47);
            this.fg_ConCollect.Name = "fg_ConCollect";
            this.fg_ConCollect.Rows.DefaultSize = 19;
            this.fg_ConCollect.Size = new System.Drawing.Size(231, 142);
            this.fg_ConCollect.TabIndex = 0;
            // 
            // lbl_CollectedAndBy
            // 
            this.lbl_CollectedAndBy.AutoSize = true;
            this.lbl_CollectedAndBy.Location = new System.Drawing.Point(10, 21);
            this.lbl_CollectedAndBy.Name = "lbl_CollectedAndBy";
            this.lbl_CollectedAndBy.Size = new System.Drawing.Size(35, 13);
            this.lbl_CollectedAndBy.TabIndex = 12;
            this.lbl_CollectedAndBy.Text = "label9";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(267, 120);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(53, 13);
            this.label8.TabIndex = 8;
            this.label8.Text = "Received";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(274, 94);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 13);
            this.label7.TabIndex = 7;
            this.label7.Text = "Ordered";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(269, 67);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(51, 13);
            this.label6.TabIndex = 2;
            this.label6.Text = "Collected";
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // lbl_HostSampleNotFound
            // 
            this.lbl_HostSampleNotFound.AutoSize = true;
            this.lbl_HostSampleNotFound.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_HostSampleNotFound.ForeColor = System.Drawing.Color.Red;
            this.lbl_HostSampleNotFound.Location = new System.Drawing.Point(296, 65);
            this.lbl_HostSampleNotFound.Name = "lbl_HostSampleNotFound";
            this.lbl_HostSampleNotFound.Size = new System.Drawing.Size(197, 17);
            this.lbl_HostSampleNotFound.TabIndex = 33;
            this.lbl_HostSampleNotFound.Text = "Host Sample ID not found!";
            this.lbl_HostSampleNotFound.Visible = false;
            // 
            // ckb_AutoAccept
            // 
            this.ckb_AutoAccept.AutoSize = true;
            this.ckb_AutoAccept.Location = new System.Drawing.Point(509, 66);
            this.ckb_AutoAccept.Name = "ckb_AutoAccept";
            this.ckb_AutoAccept.Size = new System.Drawing.Size(264, 17);
            this.ckb_AutoAccept.TabIndex = 34;
            this.ckb_AutoAccept.Text = "Automatically Accept all Containers for matched ID";
            this.ckb_AutoAccept.UseVisualStyleBackColor = true;
            // 
            // lcb_Oloc
            // 
            this.lcb_Oloc.CodeWidth = 0;
            this.lcb_Oloc.DisplayMember = "Text";
            this.lcb_Oloc.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.lcb_Oloc.FormattingEnabled = true;
            this.lcb_Oloc.ItemHeight = 14;
            this.lcb_Oloc.Location = new System.Drawing.Point(327, 150);
            this.lcb_Oloc.Name = "lcb_Oloc";
            this.lcb_Oloc.NameWidth = 0;
            this.lcb_Oloc.SelectedRow = null;
            this.lcb_Oloc.Size = new System.Drawing.Size(281, 20);
            this.lcb_Oloc.Style = DevComponents.DotNetBar.eDotNetBarStyle.Windows7;
            this.lcb_Oloc.TabIndex = 7;
            // 
            // mcb_Received
            // 
            this.mcb_Received.AutoComplete = false;
            this.mcb_Received.AutoDropdown = false;
            this.mcb_Received.BackColorEven = System.Drawing.Color.White;
            this.mcb_Received.BackColorOdd = System.Drawing.Color.White;
            this.mcb_Received.ColumnNames = "";
            this.mcb_Received.ColumnWidthDefault = 75;
            this.mcb_Received.ColumnWidths = "";
            this.mcb_Received.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_Received.FormattingEnabled = true;
            this.mcb_Received.LinkedColumnIndex = 0;
            this.mcb_Received.LinkedTextBox = null;
            this.mcb_Received.Location = new System.Drawing.Point(500, 116);
            this.mcb_Received.Name = "mcb_Received";
            this.mcb_Received.Size = new System.Drawing.Size(103, 21);
            this.mcb_Received.TabIndex = 6;
            // 
            // mcb_Ordered
            // 
            this.mcb_Ordered.AutoComplete = false;
            this.mcb_Ordered.AutoDropdown = false;
            this.mcb_Ordered.BackColorEven = System.Drawing.Color.White;
            this.mcb_Ordered.BackColorOdd = System.Drawing.Color.White;
            this.mcb_Ordered.ColumnNames = "";
            this.mcb_Ordered.ColumnWidthDefault = 75;
            this.mcb_Ordered.ColumnWidths = "";
            this.mcb_Ordered.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_Ordered.FormattingEnabled = true;
            this.mcb_Ordered.LinkedColumnIndex = 0;
            this.mcb_Ordered.LinkedTextBox = null;
            this.mcb_Ordered.Location = new System.Drawing.Point(500, 91);
            this.mcb_Ordered.Name = "mcb_Ordered";
            this.mcb_Ordered.Size = new System.Drawing.Size(103, 21);
            this.mcb_Ordered.TabIndex = 4;
            // 
            // mcb_Collected
            // 
            this.mcb_Collected.AutoComplete = false;
            this.mcb_Collected.AutoDropdown = false;
            this.mcb_Collected.BackColorEven = System.Drawing.Color.White;
            this.mcb_Collected.BackColorOdd = System.Drawing.Color.White;
            this.mcb_Collected.ColumnNames = "";
            this.mcb_Collected.ColumnWidthDefault = 75;
            this.mcb_Collected.ColumnWidths = "";
            this.mcb_Collected.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.mcb_Collected.FormattingEnabled = true;
            this.mcb_Collected.LinkedColumnIndex = 0;
            this.mcb_Collected.LinkedTextBox = null;
            this.mcb_Collected.Location = new System.Drawing.Point(500, 64);
            this.mcb_Collected.Name = "mcb_Collected";
            this.mcb_Collected.Size = new System.Drawing.Size(103, 21);
            this.mcb_Collected.TabIndex = 2;
            // 
            // dt_Received
            // 
            this.dt_Received.AllowEmptyDate = false;
            this.dt_Received.AllowEmptyTime = false;
            this.dt_Received.AllowFuture = false;
            this.dt_Received.Datetime = new System.DateTime(((long)(0)));
            this.dt_Received.DateTimeFormat = null;
            this.dt_Received.FormatInfo = null;
            this.dt_Received.Location = new System.Drawing.Point(326, 117);
            this.dt_Received.Mask = "00/00/0000 00:00";
            this.dt_Received.MaxYears = 0;
            this.dt_Received.Name = "dt_Received";
            this.dt_Received.Size = new System.Drawing.Size(151, 20);
            this.dt_Received.TabIndex = 5;
            this.dt_Received.ValidationError = "";
            // 
            // dt_Ordered
            // 
            this.dt_Ordered.AllowEmptyDate = false;
            this.dt_Ordered.AllowEmptyTime = false;
            this.dt_Ordered.AllowFuture = false;
            this.dt_Ordered.Datetime = new System.DateTime(((long)(0)));
            this.dt_Ordered.DateTimeFormat = null;
            this.dt_Ordered.FormatInfo = null;
            this.dt_Ordered.Location = new System.Drawing.Point(326, 91);
            this.dt_Ordered.Mask = "00/00/0000 00:00";
            this.dt_Ordered.MaxYears = 0;
            this.dt_Ordered.Name = "dt_Ordered";
            this.dt_Ordered.Size = new System.Drawing.Size(151, 20);
            this.dt_Ordered.TabIndex = 3;
            this.dt_Ordered.ValidationError = "";
            // 
            // dt_Collected
            // 
            this.dt_Collected.AllowEmptyDate = false;
            this.dt_Collected.AllowEmptyTime = false;
            this.dt_Collected.AllowFuture = false;
            this.dt_Collected.Datetime = new System.DateTime(((long)(0)));
            this.dt_Collected.DateTimeFormat = null;
            this.dt_Collected.FormatInfo = null;
            this.dt_Collected.Location = new System.Drawing.Point(326, 64);
            this.dt_Collected.Mask = "00/00/0000 00:00";
            this.dt_Collected.MaxYears = 0;
            this.dt_Collected.Name = "dt_Collected";
            this.dt_Collected.Size = new System.Drawing.Size(151, 20);
            this.dt_Collected.TabIndex = 1;
            this.dt_Collected.ValidationError = "";
            // 
            // cReceiveSamples
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ckb_AutoAccept);
            this.Controls.Add(this.lbl_HostSampleNotFound);
            this.Controls.Add(this.gb_DatesAndBy);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tb_currentPrinter);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tb_TotalContainers);
            this.Controls.Add(this.tb_ContainersFor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.btn_Refresh);
            this.Controls.Add(this.tb_SiteID);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.cb_xClients);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fg_ContainerList);
            this.Controls.Add(this.fg_Collect);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cReceiveSamples";
            this.Size = new System.Drawing.Size(1024, 710);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Collect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ContainerList)).EndInit();
            this.gb_DatesAndBy.ResumeLayout(false);
            this.gb_DatesAndBy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ConCollect)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem selectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem deselectAllToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PrintToolStripMenuItem1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Collect;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ContainerList;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cb_xClients;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_SiteID;
        private System.Windows.Forms.Button btn_Refresh;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_ContainersFor;
        private System.Windows.Forms.TextBox tb_TotalContainers;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_currentPrinter;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.GroupBox gb_DatesAndBy;
        private System.Windows.Forms.Label lbl_CollectedAndBy;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label7;
        private xWidgets.DateTimeTextBox dt_Received;
        private xWidgets.DateTimeTextBox dt_Ordered;
        private System.Windows.Forms.Label label6;
        private xWidgets.DateTimeTextBox dt_Collected;
        private xWidgets.MultiColumnComboBox mcb_Received;
        private xWidgets.MultiColumnComboBox mcb_Ordered;
        private xWidgets.MultiColumnComboBox mcb_Collected;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ConCollect;
        private System.Windows.Forms.Button btn_Accept;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.Button btn_DateByCancel;
        private System.Windows.Forms.Label lbl_HostSampleNotFound;
        private xWidgets.LocationComboBoxEx lcb_Oloc;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.CheckBox ckb_AutoAccept;
    }
}
