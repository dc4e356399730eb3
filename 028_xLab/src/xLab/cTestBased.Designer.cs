namespace xLab
{
    partial class cTestBased
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(cTestBased));
            this.tb_currentContainer = new System.Windows.Forms.TextBox();
            this.btn_Next = new System.Windows.Forms.Button();
            this.btn_Previous = new System.Windows.Forms.Button();
            this.btn_Back = new System.Windows.Forms.Button();
            this.lb_Tests = new System.Windows.Forms.ListBox();
            this.lb_SampleType = new System.Windows.Forms.ListBox();
            this.lb_rescomposit = new System.Windows.Forms.ListBox();
            this.fg_Results = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_SampleList = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            this.lookUpF3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_ValidateAll = new System.Windows.Forms.Button();
            this.btn_SaveCupResults = new System.Windows.Forms.Button();
            this.lbl_WorklistInfo = new System.Windows.Forms.Label();
            this.tab_Control = new System.Windows.Forms.TabControl();
            this.Tab_Patient = new System.Windows.Forms.TabPage();
            this.gb_Medications = new System.Windows.Forms.GroupBox();
            this.lbl_NoMeds = new System.Windows.Forms.Label();
            this.fg_Medications = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Screens = new System.Windows.Forms.GroupBox();
            this.lbl_NoScreen = new System.Windows.Forms.Label();
            this.fg_Screens = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_ReRun = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Doctors = new System.Windows.Forms.GroupBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.tb_oPhone = new System.Windows.Forms.TextBox();
            this.tb_oDoctor = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tb_pPhone = new System.Windows.Forms.TextBox();
            this.tb_pDoctor = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.gb_ResultCmt = new System.Windows.Forms.GroupBox();
            this.rtb_ResultCmt = new System.Windows.Forms.RichTextBox();
            this.gb_PDF = new System.Windows.Forms.GroupBox();
            this.gb_Image = new System.Windows.Forms.GroupBox();
            this.gb_Textural = new System.Windows.Forms.GroupBox();
            this.rtb_Textural = new System.Windows.Forms.RichTextBox();
            this.gb_Alpha = new System.Windows.Forms.GroupBox();
            this.fg_Alpha = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_QC = new System.Windows.Forms.TabPage();
            this.gb_qcComment = new System.Windows.Forms.GroupBox();
            this.rtb_qcComment = new System.Windows.Forms.RichTextBox();
            this.gb_currentControl = new System.Windows.Forms.GroupBox();
            this.lbl_QCRError = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.lbl_QCMExp = new System.Windows.Forms.Label();
            this.lbl_QCMLot = new System.Windows.Forms.Label();
            this.lbl_QCMName = new System.Windows.Forms.Label();
            this.fg_QCResults = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_QCCups = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_AddControl = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_CurrentPatient = new System.Windows.Forms.TextBox();
            this.btn_SelectReRun = new System.Windows.Forms.Button();
            this.btn_ChangeOutput = new System.Windows.Forms.Button();
            this.label16 = new System.Windows.Forms.Label();
            this.tb_currentPrinter = new System.Windows.Forms.TextBox();
            this.btn_Match = new System.Windows.Forms.Button();
            this.btn_DeleteCup = new System.Windows.Forms.Button();
            this.tb_Downloading = new System.Windows.Forms.TextBox();
            this.ckb_ShowMedications = new System.Windows.Forms.CheckBox();
            this.ckb_SHowScreenResults = new System.Windows.Forms.CheckBox();
            this.lb_SelectStatus = new DevComponents.DotNetBar.ListBoxAdv();
            this.btn_BatchVerify = new System.Windows.Forms.Button();
            this.gb_BatchProgress = new System.Windows.Forms.GroupBox();
            this.rtb_BatchProgress = new System.Windows.Forms.RichTextBox();
            this.btn_BatchOk = new System.Windows.Forms.Button();
            this.tb_Container = new System.Windows.Forms.TextBox();
            this.btn_CallCriticals = new System.Windows.Forms.Button();
            this.ckb_Preliminary = new System.Windows.Forms.CheckBox();
            this.gb_Tests = new System.Windows.Forms.GroupBox();
            this.fg_Tests = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SampleList)).BeginInit();
            this.menuStrip1.SuspendLayout();
            this.tab_Control.SuspendLayout();
            this.Tab_Patient.SuspendLayout();
            this.gb_Medications.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Medications)).BeginInit();
            this.gb_Screens.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Screens)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReRun)).BeginInit();
            this.gb_Doctors.SuspendLayout();
            this.gb_ResultCmt.SuspendLayout();
            this.gb_Textural.SuspendLayout();
            this.gb_Alpha.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Alpha)).BeginInit();
            this.tab_QC.SuspendLayout();
            this.gb_qcComment.SuspendLayout();
            this.gb_currentControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_QCResults)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_QCCups)).BeginInit();
            this.SuspendLayout();
            // 
            // tb_currentContainer
            // 
            this.tb_currentContainer.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_currentContainer.Location = new System.Drawing.Point(20, 117);
            this.tb_currentContainer.Name = "tb_currentContainer";
            this.tb_currentContainer.Size = new System.Drawing.Size(804, 23);
            this.tb_currentContainer.TabIndex = 28;
            // 
            // btn_Next
            // 
            this.btn_Next.Location = new System.Drawing.Point(653, 83);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Next.TabIndex = 27;
            this.btn_Next.Text = "Next";
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new System.EventHandler(this.Next_Click);
            // 
            // btn_Previous
            // 
            this.btn_Previous.Location = new System.Drawing.Point(561, 83);
            this.btn_Previous.Name = "btn_Previous";
            this.btn_Previous.Size = new System.Drawing.Size(75, 23);
            this.btn_Previous.TabIndex = 26;
            this.btn_Previous.Text = "Previous";
            this.btn_Previous.UseVisualStyleBackColor = true;
            this.btn_Previous.Click += new System.EventHandler(this.Previous_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.Location = new System.Drawing.Point(465, 83);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(75, 23);
            this.btn_Back.TabIndex = 25;
            this.btn_Back.Text = "Back";
            this.btn_Back.UseVisualStyleBackColor = true;
            this.btn_Back.Click += new System.EventHandler(this.Back_Click);
            // 
            // lb_Tests
            // 
            this.lb_Tests.FormattingEnabled = true;
            this.lb_Tests.Location = new System.Drawing.Point(830, 72);
            this.lb_Tests.Name = "lb_Tests";
            this.lb_Tests.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lb_Tests.Size = new System.Drawing.Size(167, 95);
            this.lb_Tests.TabIndex = 24;
            this.lb_Tests.SelectedIndexChanged += new System.EventHandler(this.lb_Tests_SelectedIndexChanged);
            // 
            // lb_SampleType
            // 
            this.lb_SampleType.FormattingEnabled = true;
            this.lb_SampleType.Location = new System.Drawing.Point(887, 54);
            this.lb_SampleType.Name = "lb_SampleType";
            this.lb_SampleType.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lb_SampleType.Size = new System.Drawing.Size(86, 17);
            this.lb_SampleType.TabIndex = 21;
            this.lb_SampleType.Visible = false;
            this.lb_SampleType.SelectedIndexChanged += new System.EventHandler(this.lb_SampleType_changed);
            // 
            // lb_rescomposit
            // 
            this.lb_rescomposit.FormattingEnabled = true;
            this.lb_rescomposit.Location = new System.Drawing.Point(832, 53);
            this.lb_rescomposit.Name = "lb_rescomposit";
            this.lb_rescomposit.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lb_rescomposit.Size = new System.Drawing.Size(49, 17);
            this.lb_rescomposit.TabIndex = 20;
            this.lb_rescomposit.Visible = false;
            this.lb_rescomposit.SelectedIndexChanged += new System.EventHandler(this.ResComposit_Changed);
            // 
            // fg_Results
            // 
            this.fg_Results.BackColor = System.Drawing.Color.White;
            this.fg_Results.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Results.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.fg_Results.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Results.Location = new System.Drawing.Point(6, 23);
            this.fg_Results.Name = "fg_Results";
            this.fg_Results.Rows.DefaultSize = 19;
            this.fg_Results.Size = new System.Drawing.Size(129, 464);
            this.fg_Results.StyleInfo = resources.GetString("fg_Results.StyleInfo");
            this.fg_Results.TabIndex = 19;
            this.fg_Results.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fg_Results_KeyDown);
            // 
            // fg_SampleList
            // 
            this.fg_SampleList.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t9{Style:\"TextAlign:GeneralCenter;\";}\t";
            this.fg_SampleList.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_SampleList.Location = new System.Drawing.Point(6, 6);
            this.fg_SampleList.Name = "fg_SampleList";
            this.fg_SampleList.Rows.DefaultSize = 19;
            this.fg_SampleList.Size = new System.Drawing.Size(81, 437);
            this.fg_SampleList.TabIndex = 18;
            this.fg_SampleList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_SampleList_MouseUp);
            this.fg_SampleList.AfterSort += new C1.Win.C1FlexGrid.SortColEventHandler(this.fg_SampleList_AfterSort);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.printToolStripMenuItem,
            this.helpF1ToolStripMenuItem1,
            this.lookUpF3ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(2, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(301, 24);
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
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SaveResults_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            this.printToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.printToolStripMenuItem.Text = "Print (F2)";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // helpF1ToolStripMenuItem1
            // 
            this.helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            this.helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            this.helpF1ToolStripMenuItem1.Text = "Help (F1)";
            this.helpF1ToolStripMenuItem1.Click += new System.EventHandler(this.helpF1ToolStripMenuItem_Click);
            // 
            // lookUpF3ToolStripMenuItem
            // 
            this.lookUpF3ToolStripMenuItem.Name = "lookUpF3ToolStripMenuItem";
            this.lookUpF3ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            this.lookUpF3ToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            this.lookUpF3ToolStripMenuItem.Text = "LookUp (F3)";
            this.lookUpF3ToolStripMenuItem.Click += new System.EventHandler(this.lookupF3ToolStripMenuItem_Click);
            // 
            // btn_ValidateAll
            // 
            this.btn_ValidateAll.Location = new System.Drawing.Point(749, 83);
            this.btn_ValidateAll.Name = "btn_ValidateAll";
            this.btn_ValidateAll.Size = new System.Drawing.Size(75, 23);
            this.btn_ValidateAll.TabIndex = 29;
            this.btn_ValidateAll.Text = "Validate All";
            this.btn_ValidateAll.UseVisualStyleBackColor = true;
            this.btn_ValidateAll.Click += new System.EventHandler(this.ValidateAll_Click);
            // 
            // btn_SaveCupResults
            // 
            this.btn_SaveCupResults.Location = new System.Drawing.Point(22, 52);
            this.btn_SaveCupResults.Name = "btn_SaveCupResults";
            this.btn_SaveCupResults.Size = new System.Drawing.Size(111, 23);
            this.btn_SaveCupResults.TabIndex = 30;
            this.btn_SaveCupResults.Text = "Save Results";
            this.btn_SaveCupResults.UseVisualStyleBackColor = true;
            this.btn_SaveCupResults.Visible = false;
            this.btn_SaveCupResults.Click += new System.EventHandler(this.SaveResults_Click);
            // 
            // lbl_WorklistInfo
            // 
            this.lbl_WorklistInfo.AutoSize = true;
            this.lbl_WorklistInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_WorklistInfo.Location = new System.Drawing.Point(151, 32);
            this.lbl_WorklistInfo.Name = "lbl_WorklistInfo";
            this.lbl_WorklistInfo.Size = new System.Drawing.Size(52, 17);
            this.lbl_WorklistInfo.TabIndex = 31;
            this.lbl_WorklistInfo.Text = "label1";
            // 
            // tab_Control
            // 
            this.tab_Control.Controls.Add(this.Tab_Patient);
            this.tab_Control.Controls.Add(this.tab_QC);
            this.tab_Control.Location = new System.Drawing.Point(37, 175);
            this.tab_Control.Name = "tab_Control";
            this.tab_Control.SelectedIndex = 0;
            this.tab_Control.Size = new System.Drawing.Size(942, 519);
            this.tab_Control.TabIndex = 32;
            this.tab_Control.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tab_Control_Selecting);
            // 
            // Tab_Patient
            // 
            this.Tab_Patient.Controls.Add(this.gb_BatchProgress);
            this.Tab_Patient.Controls.Add(this.gb_Tests);
            this.Tab_Patient.Controls.Add(this.gb_Medications);
            this.Tab_Patient.Controls.Add(this.gb_Screens);
            this.Tab_Patient.Controls.Add(this.fg_ReRun);
            this.Tab_Patient.Controls.Add(this.gb_Doctors);
            this.Tab_Patient.Controls.Add(this.gb_ResultCmt);
            this.Tab_Patient.Controls.Add(this.gb_PDF);
            this.Tab_Patient.Controls.Add(this.gb_Image);
            this.Tab_Patient.Controls.Add(this.gb_Textural);
            this.Tab_Patient.Controls.Add(this.gb_Alpha);
            this.Tab_Patient.Controls.Add(this.fg_SampleList);
            this.Tab_Patient.Controls.Add(this.fg_Results);
            this.Tab_Patient.Location = new System.Drawing.Point(4, 22);
            this.Tab_Patient.Name = "Tab_Patient";
            this.Tab_Patient.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_Patient.Size = new System.Drawing.Size(934, 493);
            this.Tab_Patient.TabIndex = 0;
            this.Tab_Patient.Text = "Patient Review";
            this.Tab_Patient.UseVisualStyleBackColor = true;
            // 
            // gb_Medications
            // 
            this.gb_Medications.Controls.Add(this.lbl_NoMeds);
            this.gb_Medications.Controls.Add(this.fg_Medications);
            this.gb_Medications.Location = new System.Drawing.Point(691, 102);
            this.gb_Medications.Name = "gb_Medications";
            this.gb_Medications.Size = new System.Drawing.Size(237, 162);
            this.gb_Medications.TabIndex = 29;
            this.gb_Medications.TabStop = false;
            this.gb_Medications.Text = "Medications";
            this.gb_Medications.Visible = false;
            // 
            // lbl_NoMeds
            // 
            this.lbl_NoMeds.AutoSize = true;
            this.lbl_NoMeds.Location = new System.Drawing.Point(6, 16);
            this.lbl_NoMeds.Name = "lbl_NoMeds";
            this.lbl_NoMeds.Size = new System.Drawing.Size(136, 13);
            this.lbl_NoMeds.TabIndex = 1;
            this.lbl_NoMeds.Text = "No Medications this sample";
            // 
            // fg_Medications
            // 
            this.fg_Medications.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t1{Caption:\"Medication\";}\t2{Caption:\"Last" +
    " Taken\";}\t";
            this.fg_Medications.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_Medications.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Medications.Location = new System.Drawing.Point(7, 16);
            this.fg_Medications.Name = "fg_Medications";
            this.fg_Medications.Rows.DefaultSize = 19;
            this.fg_Medications.Size = new System.Drawing.Size(220, 137);
            this.fg_Medications.TabIndex = 0;
            // 
            // gb_Screens
            // 
            this.gb_Screens.Controls.Add(this.lbl_NoScreen);
            this.gb_Screens.Controls.Add(this.fg_Screens);
            this.gb_Screens.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Screens.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.gb_Screens.Location = new System.Drawing.Point(691, 270);
            this.gb_Screens.Name = "gb_Screens";
            this.gb_Screens.Size = new System.Drawing.Size(237, 217);
            this.gb_Screens.TabIndex = 28;
            this.gb_Screens.TabStop = false;
            this.gb_Screens.Text = "Screens";
            this.gb_Screens.Visible = false;
            this.gb_Screens.Enter += new System.EventHandler(this.ckb_SHowScreenResults_CheckedChanged);
            // 
            // lbl_NoScreen
            // 
            this.lbl_NoScreen.AutoSize = true;
            this.lbl_NoScreen.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NoScreen.Location = new System.Drawing.Point(4, 16);
            this.lbl_NoScreen.Name = "lbl_NoScreen";
            this.lbl_NoScreen.Size = new System.Drawing.Size(189, 13);
            this.lbl_NoScreen.TabIndex = 1;
            this.lbl_NoScreen.Text = "No Verified Screen Results this sample";
            // 
            // fg_Screens
            // 
            this.fg_Screens.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t1{Caption:\"Name\";}\t2{Caption:\"Value\";}\t3" +
    "{Caption:\"Status\";}\t";
            this.fg_Screens.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
            this.fg_Screens.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Screens.Location = new System.Drawing.Point(6, 16);
            this.fg_Screens.Name = "fg_Screens";
            this.fg_Screens.Rows.DefaultSize = 19;
            this.fg_Screens.Size = new System.Drawing.Size(224, 195);
            this.fg_Screens.TabIndex = 0;
            // 
            // fg_ReRun
            // 
            this.fg_ReRun.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_ReRun.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_ReRun.Location = new System.Drawing.Point(141, 6);
            this.fg_ReRun.Name = "fg_ReRun";
            this.fg_ReRun.Rows.DefaultSize = 19;
            this.fg_ReRun.Size = new System.Drawing.Size(99, 269);
            this.fg_ReRun.TabIndex = 27;
            // 
            // gb_Doctors
            // 
            this.gb_Doctors.Controls.Add(this.label8);
            this.gb_Doctors.Controls.Add(this.label7);
            this.gb_Doctors.Controls.Add(this.tb_oPhone);
            this.gb_Doctors.Controls.Add(this.tb_oDoctor);
            this.gb_Doctors.Controls.Add(this.label6);
            this.gb_Doctors.Controls.Add(this.tb_pPhone);
            this.gb_Doctors.Controls.Add(this.tb_pDoctor);
            this.gb_Doctors.Controls.Add(this.label5);
            this.gb_Doctors.Location = new System.Drawing.Point(396, 378);
            this.gb_Doctors.Name = "gb_Doctors";
            this.gb_Doctors.Size = new System.Drawing.Size(240, 28);
            this.gb_Doctors.TabIndex = 26;
            this.gb_Doctors.TabStop = false;
            this.gb_Doctors.Text = "Patient Physicians";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(16, 151);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(45, 13);
            this.label8.TabIndex = 7;
            this.label8.Text = "Phone#";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(16, 76);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(45, 13);
            this.label7.TabIndex = 6;
            this.label7.Text = "Phone#";
            // 
            // tb_oPhone
            // 
            this.tb_oPhone.Location = new System.Drawing.Point(72, 148);
            this.tb_oPhone.Name = "tb_oPhone";
            this.tb_oPhone.Size = new System.Drawing.Size(158, 20);
            this.tb_oPhone.TabIndex = 5;
            // 
            // tb_oDoctor
            // 
            this.tb_oDoctor.Location = new System.Drawing.Point(19, 122);
            this.tb_oDoctor.Name = "tb_oDoctor";
            this.tb_oDoctor.Size = new System.Drawing.Size(211, 20);
            this.tb_oDoctor.TabIndex = 4;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.Location = new System.Drawing.Point(13, 103);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(71, 16);
            this.label6.TabIndex = 3;
            this.label6.Text = "Ordering";
            // 
            // tb_pPhone
            // 
            this.tb_pPhone.Location = new System.Drawing.Point(72, 73);
            this.tb_pPhone.Name = "tb_pPhone";
            this.tb_pPhone.Size = new System.Drawing.Size(158, 20);
            this.tb_pPhone.TabIndex = 2;
            // 
            // tb_pDoctor
            // 
            this.tb_pDoctor.Location = new System.Drawing.Point(19, 47);
            this.tb_pDoctor.Name = "tb_pDoctor";
            this.tb_pDoctor.Size = new System.Drawing.Size(211, 20);
            this.tb_pDoctor.TabIndex = 1;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(13, 23);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 16);
            this.label5.TabIndex = 0;
            this.label5.Text = "Primary";
            // 
            // gb_ResultCmt
            // 
            this.gb_ResultCmt.Controls.Add(this.rtb_ResultCmt);
            this.gb_ResultCmt.Location = new System.Drawing.Point(432, 102);
            this.gb_ResultCmt.Name = "gb_ResultCmt";
            this.gb_ResultCmt.Size = new System.Drawing.Size(237, 162);
            this.gb_ResultCmt.TabIndex = 25;
            this.gb_ResultCmt.TabStop = false;
            this.gb_ResultCmt.Text = "Enter Result Comment";
            // 
            // rtb_ResultCmt
            // 
            this.rtb_ResultCmt.Location = new System.Drawing.Point(7, 13);
            this.rtb_ResultCmt.MaxLength = 4096;
            this.rtb_ResultCmt.Name = "rtb_ResultCmt";
            this.rtb_ResultCmt.Size = new System.Drawing.Size(224, 140);
            this.rtb_ResultCmt.TabIndex = 24;
            this.rtb_ResultCmt.Text = "";
            this.rtb_ResultCmt.WordWrap = false;
            this.rtb_ResultCmt.Leave += new System.EventHandler(this.rtb_ResultCmt_Leave);
            // 
            // gb_PDF
            // 
            this.gb_PDF.Location = new System.Drawing.Point(183, 457);
            this.gb_PDF.Name = "gb_PDF";
            this.gb_PDF.Size = new System.Drawing.Size(212, 26);
            this.gb_PDF.TabIndex = 23;
            this.gb_PDF.TabStop = false;
            this.gb_PDF.Text = "Select PDF File";
            // 
            // gb_Image
            // 
            this.gb_Image.Location = new System.Drawing.Point(266, 332);
            this.gb_Image.Name = "gb_Image";
            this.gb_Image.Size = new System.Drawing.Size(209, 23);
            this.gb_Image.TabIndex = 22;
            this.gb_Image.TabStop = false;
            this.gb_Image.Text = "Select Image File";
            // 
            // gb_Textural
            // 
            this.gb_Textural.Controls.Add(this.rtb_Textural);
            this.gb_Textural.Location = new System.Drawing.Point(259, 424);
            this.gb_Textural.Name = "gb_Textural";
            this.gb_Textural.Size = new System.Drawing.Size(240, 19);
            this.gb_Textural.TabIndex = 21;
            this.gb_Textural.TabStop = false;
            this.gb_Textural.Text = "Enter Test Result";
            // 
            // rtb_Textural
            // 
            this.rtb_Textural.Location = new System.Drawing.Point(7, 19);
            this.rtb_Textural.Name = "rtb_Textural";
            this.rtb_Textural.Size = new System.Drawing.Size(227, 81);
            this.rtb_Textural.TabIndex = 0;
            this.rtb_Textural.Text = "";
            // 
            // gb_Alpha
            // 
            this.gb_Alpha.Controls.Add(this.fg_Alpha);
            this.gb_Alpha.Location = new System.Drawing.Point(688, 6);
            this.gb_Alpha.Name = "gb_Alpha";
            this.gb_Alpha.Size = new System.Drawing.Size(240, 90);
            this.gb_Alpha.TabIndex = 20;
            this.gb_Alpha.TabStop = false;
            this.gb_Alpha.Text = "Alpha Results";
            this.gb_Alpha.Visible = false;
            // 
            // fg_Alpha
            // 
            this.fg_Alpha.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Alpha.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Alpha.Location = new System.Drawing.Point(7, 19);
            this.fg_Alpha.Name = "fg_Alpha";
            this.fg_Alpha.Rows.DefaultSize = 19;
            this.fg_Alpha.Size = new System.Drawing.Size(227, 65);
            this.fg_Alpha.TabIndex = 0;
            this.fg_Alpha.EnterCell += new System.EventHandler(this.fg_Alpha_EnterCell);
            this.fg_Alpha.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Alpha_MouseUp);
            // 
            // tab_QC
            // 
            this.tab_QC.Controls.Add(this.gb_qcComment);
            this.tab_QC.Controls.Add(this.gb_currentControl);
            this.tab_QC.Controls.Add(this.fg_QCResults);
            this.tab_QC.Controls.Add(this.fg_QCCups);
            this.tab_QC.Location = new System.Drawing.Point(4, 22);
            this.tab_QC.Name = "tab_QC";
            this.tab_QC.Padding = new System.Windows.Forms.Padding(3);
            this.tab_QC.Size = new System.Drawing.Size(934, 493);
            this.tab_QC.TabIndex = 1;
            this.tab_QC.Text = "QC Review";
            this.tab_QC.UseVisualStyleBackColor = true;
            // 
            // gb_qcComment
            // 
            this.gb_qcComment.Controls.Add(this.rtb_qcComment);
            this.gb_qcComment.Location = new System.Drawing.Point(623, 29);
            this.gb_qcComment.Name = "gb_qcComment";
            this.gb_qcComment.Size = new System.Drawing.Size(240, 105);
            this.gb_qcComment.TabIndex = 26;
            this.gb_qcComment.TabStop = false;
            this.gb_qcComment.Text = "Enter Result Comment";
            // 
            // rtb_qcComment
            // 
            this.rtb_qcComment.Location = new System.Drawing.Point(7, 13);
            this.rtb_qcComment.MaxLength = 4096;
            this.rtb_qcComment.Name = "rtb_qcComment";
            this.rtb_qcComment.Size = new System.Drawing.Size(202, 71);
            this.rtb_qcComment.TabIndex = 24;
            this.rtb_qcComment.Text = "";
            this.rtb_qcComment.WordWrap = false;
            this.rtb_qcComment.Leave += new System.EventHandler(this.rtb_qcComment_Leave);
            // 
            // gb_currentControl
            // 
            this.gb_currentControl.Controls.Add(this.lbl_QCRError);
            this.gb_currentControl.Controls.Add(this.label3);
            this.gb_currentControl.Controls.Add(this.label2);
            this.gb_currentControl.Controls.Add(this.label1);
            this.gb_currentControl.Controls.Add(this.lbl_QCMExp);
            this.gb_currentControl.Controls.Add(this.lbl_QCMLot);
            this.gb_currentControl.Controls.Add(this.lbl_QCMName);
            this.gb_currentControl.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_currentControl.Location = new System.Drawing.Point(614, 243);
            this.gb_currentControl.Name = "gb_currentControl";
            this.gb_currentControl.Size = new System.Drawing.Size(313, 123);
            this.gb_currentControl.TabIndex = 8;
            this.gb_currentControl.TabStop = false;
            this.gb_currentControl.Text = "Current Control";
            // 
            // lbl_QCRError
            // 
            this.lbl_QCRError.AutoSize = true;
            this.lbl_QCRError.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_QCRError.Location = new System.Drawing.Point(-3, -16);
            this.lbl_QCRError.Name = "lbl_QCRError";
            this.lbl_QCRError.Size = new System.Drawing.Size(41, 13);
            this.lbl_QCRError.TabIndex = 9;
            this.lbl_QCRError.Text = "label4";
            this.lbl_QCRError.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 71);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(82, 13);
            this.label3.TabIndex = 7;
            this.label3.Text = "Expiration Date:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(53, 46);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(35, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "Lot #:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(45, 23);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "Control:";
            // 
            // lbl_QCMExp
            // 
            this.lbl_QCMExp.AutoSize = true;
            this.lbl_QCMExp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_QCMExp.Location = new System.Drawing.Point(94, 71);
            this.lbl_QCMExp.Name = "lbl_QCMExp";
            this.lbl_QCMExp.Size = new System.Drawing.Size(41, 13);
            this.lbl_QCMExp.TabIndex = 4;
            this.lbl_QCMExp.Text = "label1";
            // 
            // lbl_QCMLot
            // 
            this.lbl_QCMLot.AutoSize = true;
            this.lbl_QCMLot.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_QCMLot.Location = new System.Drawing.Point(94, 46);
            this.lbl_QCMLot.Name = "lbl_QCMLot";
            this.lbl_QCMLot.Size = new System.Drawing.Size(41, 13);
            this.lbl_QCMLot.TabIndex = 3;
            this.lbl_QCMLot.Text = "label1";
            // 
            // lbl_QCMName
            // 
            this.lbl_QCMName.AutoSize = true;
            this.lbl_QCMName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_QCMName.Location = new System.Drawing.Point(94, 23);
            this.lbl_QCMName.Name = "lbl_QCMName";
            this.lbl_QCMName.Size = new System.Drawing.Size(41, 13);
            this.lbl_QCMName.TabIndex = 2;
            this.lbl_QCMName.Text = "label1";
            // 
            // fg_QCResults
            // 
            this.fg_QCResults.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_QCResults.Location = new System.Drawing.Point(21, 29);
            this.fg_QCResults.Name = "fg_QCResults";
            this.fg_QCResults.Rows.DefaultSize = 19;
            this.fg_QCResults.Size = new System.Drawing.Size(587, 384);
            this.fg_QCResults.TabIndex = 1;
            // 
            // fg_QCCups
            // 
            this.fg_QCCups.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_QCCups.Location = new System.Drawing.Point(6, 6);
            this.fg_QCCups.Name = "fg_QCCups";
            this.fg_QCCups.Rows.DefaultSize = 19;
            this.fg_QCCups.Size = new System.Drawing.Size(552, 481);
            this.fg_QCCups.TabIndex = 0;
            // 
            // btn_AddControl
            // 
            this.btn_AddControl.Location = new System.Drawing.Point(778, 171);
            this.btn_AddControl.Name = "btn_AddControl";
            this.btn_AddControl.Size = new System.Drawing.Size(112, 23);
            this.btn_AddControl.TabIndex = 33;
            this.btn_AddControl.Text = "Add Control";
            this.btn_AddControl.UseVisualStyleBackColor = true;
            this.btn_AddControl.Visible = false;
            this.btn_AddControl.Click += new System.EventHandler(this.AddControl_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
            this.label4.Location = new System.Drawing.Point(25, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(123, 16);
            this.label4.TabIndex = 35;
            this.label4.Text = "Worklist Review";
            // 
            // tb_CurrentPatient
            // 
            this.tb_CurrentPatient.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tb_CurrentPatient.Location = new System.Drawing.Point(20, 146);
            this.tb_CurrentPatient.Name = "tb_CurrentPatient";
            this.tb_CurrentPatient.Size = new System.Drawing.Size(804, 23);
            this.tb_CurrentPatient.TabIndex = 36;
            // 
            // btn_SelectReRun
            // 
            this.btn_SelectReRun.Location = new System.Drawing.Point(451, 170);
            this.btn_SelectReRun.Name = "btn_SelectReRun";
            this.btn_SelectReRun.Size = new System.Drawing.Size(191, 23);
            this.btn_SelectReRun.TabIndex = 37;
            this.btn_SelectReRun.Text = "Use This Run";
            this.btn_SelectReRun.UseVisualStyleBackColor = true;
            this.btn_SelectReRun.Click += new System.EventHandler(this.btn_SelectReRun_Click);
            // 
            // btn_ChangeOutput
            // 
            this.btn_ChangeOutput.Location = new System.Drawing.Point(732, 52);
            this.btn_ChangeOutput.Name = "btn_ChangeOutput";
            this.btn_ChangeOutput.Size = new System.Drawing.Size(94, 23);
            this.btn_ChangeOutput.TabIndex = 58;
            this.btn_ChangeOutput.Text = "Change Output";
            this.btn_ChangeOutput.UseVisualStyleBackColor = true;
            this.btn_ChangeOutput.Click += new System.EventHandler(this.btn_ChangeOutput_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new System.Drawing.Point(381, 57);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(128, 13);
            this.label16.TabIndex = 57;
            this.label16.Text = "Currently Selected Output";
            // 
            // tb_currentPrinter
            // 
            this.tb_currentPrinter.Location = new System.Drawing.Point(515, 54);
            this.tb_currentPrinter.Name = "tb_currentPrinter";
            this.tb_currentPrinter.Size = new System.Drawing.Size(198, 20);
            this.tb_currentPrinter.TabIndex = 56;
            // 
            // btn_Match
            // 
            this.btn_Match.Location = new System.Drawing.Point(212, 171);
            this.btn_Match.Name = "btn_Match";
            this.btn_Match.Size = new System.Drawing.Size(138, 23);
            this.btn_Match.TabIndex = 59;
            this.btn_Match.Text = "Match/create patient";
            this.btn_Match.UseVisualStyleBackColor = true;
            this.btn_Match.Visible = false;
            this.btn_Match.Click += new System.EventHandler(this.btn_Match_Click);
            // 
            // btn_DeleteCup
            // 
            this.btn_DeleteCup.Location = new System.Drawing.Point(361, 171);
            this.btn_DeleteCup.Name = "btn_DeleteCup";
            this.btn_DeleteCup.Size = new System.Drawing.Size(75, 23);
            this.btn_DeleteCup.TabIndex = 60;
            this.btn_DeleteCup.Text = "Delete Cup";
            this.btn_DeleteCup.UseVisualStyleBackColor = true;
            this.btn_DeleteCup.Click += new System.EventHandler(this.btn_DeleteCup_Click);
            // 
            // tb_Downloading
            // 
            this.tb_Downloading.Location = new System.Drawing.Point(515, 28);
            this.tb_Downloading.Name = "tb_Downloading";
            this.tb_Downloading.Size = new System.Drawing.Size(162, 20);
            this.tb_Downloading.TabIndex = 61;
            this.tb_Downloading.Visible = false;
            // 
            // ckb_ShowMedications
            // 
            this.ckb_ShowMedications.AutoSize = true;
            this.ckb_ShowMedications.Location = new System.Drawing.Point(168, 56);
            this.ckb_ShowMedications.Name = "ckb_ShowMedications";
            this.ckb_ShowMedications.Size = new System.Drawing.Size(113, 17);
            this.ckb_ShowMedications.TabIndex = 62;
            this.ckb_ShowMedications.Text = "Show Medications";
            this.ckb_ShowMedications.UseVisualStyleBackColor = true;
            this.ckb_ShowMedications.CheckedChanged += new System.EventHandler(this.ckb_ShowMedications_CheckedChanged);
            // 
            // ckb_SHowScreenResults
            // 
            this.ckb_SHowScreenResults.AutoSize = true;
            this.ckb_SHowScreenResults.Location = new System.Drawing.Point(168, 72);
            this.ckb_SHowScreenResults.Name = "ckb_SHowScreenResults";
            this.ckb_SHowScreenResults.Size = new System.Drawing.Size(128, 17);
            this.ckb_SHowScreenResults.TabIndex = 63;
            this.ckb_SHowScreenResults.Text = "Show Screen Results";
            this.ckb_SHowScreenResults.UseVisualStyleBackColor = true;
            this.ckb_SHowScreenResults.CheckedChanged += new System.EventHandler(this.ckb_SHowScreenResults_CheckedChanged);
            // 
            // lb_SelectStatus
            // 
            this.lb_SelectStatus.Location = new System.Drawing.Point(348, 74);
            this.lb_SelectStatus.Name = "lb_SelectStatus";
            this.lb_SelectStatus.SelectionMode = DevComponents.DotNetBar.eSelectionMode.MultiSimple;
            this.lb_SelectStatus.Size = new System.Drawing.Size(200, 117);
            this.lb_SelectStatus.TabIndex = 64;
            this.lb_SelectStatus.Visible = false;
            this.lb_SelectStatus.ItemClick += new System.EventHandler(this.lb_SelectStatus_ItemClick);
            // 
            // btn_BatchVerify
            // 
            this.btn_BatchVerify.Location = new System.Drawing.Point(749, 112);
            this.btn_BatchVerify.Name = "btn_BatchVerify";
            this.btn_BatchVerify.Size = new System.Drawing.Size(75, 23);
            this.btn_BatchVerify.TabIndex = 65;
            this.btn_BatchVerify.Text = "Batch Verify";
            this.btn_BatchVerify.UseVisualStyleBackColor = true;
            this.btn_BatchVerify.Visible = false;
            this.btn_BatchVerify.Click += new System.EventHandler(this.btn_BatchVerify_Click);
            // 
            // gb_BatchProgress
            // 
            this.gb_BatchProgress.Controls.Add(this.btn_BatchOk);
            this.gb_BatchProgress.Controls.Add(this.rtb_BatchProgress);
            this.gb_BatchProgress.Location = new System.Drawing.Point(141, 6);
            this.gb_BatchProgress.Name = "gb_BatchProgress";
            this.gb_BatchProgress.Size = new System.Drawing.Size(526, 292);
            this.gb_BatchProgress.TabIndex = 66;
            this.gb_BatchProgress.TabStop = false;
            this.gb_BatchProgress.Text = "Batch Verify";
            this.gb_BatchProgress.Visible = false;
            // 
            // rtb_BatchProgress
            // 
            this.rtb_BatchProgress.Location = new System.Drawing.Point(6, 19);
            this.rtb_BatchProgress.Name = "rtb_BatchProgress";
            this.rtb_BatchProgress.ReadOnly = true;
            this.rtb_BatchProgress.Size = new System.Drawing.Size(514, 238);
            this.rtb_BatchProgress.TabIndex = 0;
            this.rtb_BatchProgress.Text = "";
            // 
            // btn_BatchOk
            // 
            this.btn_BatchOk.Location = new System.Drawing.Point(445, 263);
            this.btn_BatchOk.Name = "btn_BatchOk";
            this.btn_BatchOk.Size = new System.Drawing.Size(75, 23);
            this.btn_BatchOk.TabIndex = 1;
            this.btn_BatchOk.Text = "OK";
            this.btn_BatchOk.UseVisualStyleBackColor = true;
            this.btn_BatchOk.Click += new System.EventHandler(this.btn_BatchOk_Click);
            // 
            // tb_Container
            // 
            this.tb_Container.Location = new System.Drawing.Point(22, 83);
            this.tb_Container.Name = "tb_Container";
            this.tb_Container.Size = new System.Drawing.Size(120, 20);
            this.tb_Container.TabIndex = 67;
            this.tb_Container.Enter += new System.EventHandler(this.tb_Container_Enter);
            this.tb_Container.Leave += new System.EventHandler(this.tb_Container_Leave);
            this.tb_Container.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tb_Container_KeyDown);
            // 
            // btn_CallCriticals
            // 
            this.btn_CallCriticals.Location = new System.Drawing.Point(646, 171);
            this.btn_CallCriticals.Name = "btn_CallCriticals";
            this.btn_CallCriticals.Size = new System.Drawing.Size(113, 23);
            this.btn_CallCriticals.TabIndex = 68;
            this.btn_CallCriticals.Text = "Call Criticals";
            this.btn_CallCriticals.UseVisualStyleBackColor = true;
            this.btn_CallCriticals.Click += new System.EventHandler(this.btn_CallCriticals_Click);
            // 
            // ckb_Preliminary
            // 
            this.ckb_Preliminary.AutoSize = true;
            this.ckb_Preliminary.Location = new System.Drawing.Point(465, 114);
            this.ckb_Preliminary.Name = "ckb_Preliminary";
            this.ckb_Preliminary.Size = new System.Drawing.Size(80, 17);
            this.ckb_Preliminary.TabIndex = 69;
            this.ckb_Preliminary.Text = "Preliminary";
            this.ckb_Preliminary.UseVisualStyleBackColor = true;
            // 
            // gb_Tests
            // 
            this.gb_Tests.Controls.Add(this.fg_Tests);
            this.gb_Tests.Location = new System.Drawing.Point(688, 6);
            this.gb_Tests.Name = "gb_Tests";
            this.gb_Tests.Size = new System.Drawing.Size(237, 206);
            this.gb_Tests.TabIndex = 70;
            this.gb_Tests.TabStop = false;
            this.gb_Tests.Text = "Tests";
            this.gb_Tests.Visible = false;
            // 
            // fg_Tests
            // 
            this.fg_Tests.Dock = System.Windows.Forms.DockStyle.Fill;
            this.fg_Tests.Name = "fg_Tests";
            this.fg_Tests.TabIndex = 0;
            // 
            // cTestBased
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lb_SelectStatus);
            this.Controls.Add(this.btn_BatchVerify);
            this.Controls.Add(this.tb_Container);
            this.Controls.Add(this.btn_CallCriticals);
            this.Controls.Add(this.ckb_Preliminary);
            this.Controls.Add(this.ckb_SHowScreenResults);
            this.Controls.Add(this.ckb_ShowMedications);
            this.Controls.Add(this.tb_Downloading);
            this.Controls.Add(this.btn_DeleteCup);
            this.Controls.Add(this.btn_Match);
            this.Controls.Add(this.btn_ChangeOutput);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.tb_currentPrinter);
            this.Controls.Add(this.btn_SelectReRun);
            this.Controls.Add(this.tb_CurrentPatient);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.btn_AddControl);
            this.Controls.Add(this.tab_Control);
            this.Controls.Add(this.lbl_WorklistInfo);
            this.Controls.Add(this.btn_SaveCupResults);
            this.Controls.Add(this.btn_ValidateAll);
            this.Controls.Add(this.tb_currentContainer);
            this.Controls.Add(this.btn_Next);
            this.Controls.Add(this.btn_Previous);
            this.Controls.Add(this.btn_Back);
            this.Controls.Add(this.lb_Tests);
            this.Controls.Add(this.lb_SampleType);
            this.Controls.Add(this.lb_rescomposit);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cTestBased";
            this.Size = new System.Drawing.Size(1024, 710);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Results)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_SampleList)).EndInit();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.tab_Control.ResumeLayout(false);
            this.Tab_Patient.ResumeLayout(false);
            this.gb_Medications.ResumeLayout(false);
            this.gb_Medications.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Medications)).EndInit();
            this.gb_Screens.ResumeLayout(false);
            this.gb_Screens.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Screens)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReRun)).EndInit();
            this.gb_Doctors.ResumeLayout(false);
            this.gb_Doctors.PerformLayout();
            this.gb_ResultCmt.ResumeLayout(false);
            this.gb_Textural.ResumeLayout(false);
            this.gb_Alpha.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Alpha)).EndInit();
            this.tab_QC.ResumeLayout(false);
            this.gb_qcComment.ResumeLayout(false);
            this.gb_currentControl.ResumeLayout(false);
            this.gb_currentControl.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_QCResults)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_QCCups)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
