using CommonControls;
using xWidgets;

namespace xLab
{
    partial class cSysMaint
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.cb_time = new System.Windows.Forms.ComboBox();
            this.cb_date = new System.Windows.Forms.ComboBox();
            this.cb_printers = new System.Windows.Forms.ComboBox();
            this.lbl_Feedback = new System.Windows.Forms.Label();
            this.tab_Control = new System.Windows.Forms.TabControl();
            this.tab_Parms = new System.Windows.Forms.TabPage();
            this.ckb_PromptResReq = new System.Windows.Forms.CheckBox();
            this.groupBox45 = new System.Windows.Forms.GroupBox();
            this.rb_TransArchive = new System.Windows.Forms.RadioButton();
            this.rb_TransCompress = new System.Windows.Forms.RadioButton();
            this.ntb_TransSize = new xWidgets.numericTextBox();
            this.label80 = new System.Windows.Forms.Label();
            this.groupBox44 = new System.Windows.Forms.GroupBox();
            this.rb_FaxArchive = new System.Windows.Forms.RadioButton();
            this.rb_FaxCompress = new System.Windows.Forms.RadioButton();
            this.ntb_FaxQueSize = new xWidgets.numericTextBox();
            this.label79 = new System.Windows.Forms.Label();
            this.groupBox43 = new System.Windows.Forms.GroupBox();
            this.rb_PhyByName = new System.Windows.Forms.RadioButton();
            this.rb_PhyByCode = new System.Windows.Forms.RadioButton();
            this.groupBox42 = new System.Windows.Forms.GroupBox();
            this.rb_LocationByName = new System.Windows.Forms.RadioButton();
            this.rb_LocationByCode = new System.Windows.Forms.RadioButton();
            this.ckb_ReportReview = new System.Windows.Forms.CheckBox();
            this.ckb_MedCarryForward = new System.Windows.Forms.CheckBox();
            this.ckb_PainManagement = new System.Windows.Forms.CheckBox();
            this.ckb_Visit = new System.Windows.Forms.CheckBox();
            this.tb_BackUpDays = new System.Windows.Forms.TextBox();
            this.rb_CollectByContainer = new System.Windows.Forms.RadioButton();
            this.rb_CollectBySample = new System.Windows.Forms.RadioButton();
            this.cb_DefaultPO = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ckb_Update = new System.Windows.Forms.CheckBox();
            this.tab_flags = new System.Windows.Forms.TabPage();
            this.ckb_UseRefForCritical = new System.Windows.Forms.CheckBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.btn_Selected_ForegroundColor = new System.Windows.Forms.Button();
            this.tb_Selected = new System.Windows.Forms.TextBox();
            this.btn_Selected_BackgroundColor = new System.Windows.Forms.Button();
            this.btn_Req_ForegroundColor = new System.Windows.Forms.Button();
            this.tb_RequireColor = new System.Windows.Forms.TextBox();
            this.btn_req_BackgroundColor = new System.Windows.Forms.Button();
            this.fg_Flags = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.Tab_Workstations = new System.Windows.Forms.TabPage();
            this.gb_Workstation = new System.Windows.Forms.GroupBox();
            this.Lbl_updateWarning = new System.Windows.Forms.Label();
            this.btn_WSUpdate = new System.Windows.Forms.Button();
            this.cb_ReportPrinters = new System.Windows.Forms.ComboBox();
            this.cb_LabelPrinters = new System.Windows.Forms.ComboBox();
            this.label12 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.fg_Clients = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.tab_ReportOptions = new System.Windows.Forms.TabPage();
            this.tabControlReport = new System.Windows.Forms.TabControl();
            this.ntb_DrugScreen = new System.Windows.Forms.TabPage();
            this.gb_PainManagement = new System.Windows.Forms.GroupBox();
            this.groupBox54 = new System.Windows.Forms.GroupBox();
            this.label95 = new System.Windows.Forms.Label();
            this.rb_NoTrend = new System.Windows.Forms.RadioButton();
            this.rb_Last7 = new System.Windows.Forms.RadioButton();
            this.rb_Last5 = new System.Windows.Forms.RadioButton();
            this.label92 = new System.Windows.Forms.Label();
            this.ntb_PatientCumulative = new numericTextBox.numericTextBox();
            this.gb_PMcum = new System.Windows.Forms.GroupBox();
            this.label94 = new System.Windows.Forms.Label();
            this.rb_NoCumulative = new System.Windows.Forms.RadioButton();
            this.rb_CumLast7 = new System.Windows.Forms.RadioButton();
            this.rb_CumLast5 = new System.Windows.Forms.RadioButton();
            this.ckb_IncludeSpecimenValidity = new System.Windows.Forms.CheckBox();
            this.ckb_IncludeScreens = new System.Windows.Forms.CheckBox();
            this.ckb_InconcistantOnly = new System.Windows.Forms.CheckBox();
            this.label78 = new System.Windows.Forms.Label();
            this.ntb_DrugCumulative = new numericTextBox.numericTextBox();
            this.gb_PMsummary = new System.Windows.Forms.GroupBox();
            this.label72 = new System.Windows.Forms.Label();
            this.groupBox37 = new System.Windows.Forms.GroupBox();
            this.radioButton21 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Summary_Signature_Footer = new System.Windows.Forms.RadioButton();
            this.label73 = new System.Windows.Forms.Label();
            this.groupBox38 = new System.Windows.Forms.GroupBox();
            this.radioButton24 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Summary_Screen_Footer = new System.Windows.Forms.RadioButton();
            this.label74 = new System.Windows.Forms.Label();
            this.groupBox39 = new System.Windows.Forms.GroupBox();
            this.radioButton27 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Summary_Base_Footer = new System.Windows.Forms.RadioButton();
            this.label75 = new System.Windows.Forms.Label();
            this.lbl_PM_MillenniumView = new System.Windows.Forms.Label();
            this.rb_PM_Millennium = new System.Windows.Forms.RadioButton();
            this.rb_NoSummary = new System.Windows.Forms.RadioButton();
            this.lbl_PM_SummaryView = new System.Windows.Forms.Label();
            this.label23 = new System.Windows.Forms.Label();
            this.rb_PM_Summary = new System.Windows.Forms.RadioButton();
            this.ntb_PM_Summary = new numericTextBox.numericTextBox();
            this.groupBox13 = new System.Windows.Forms.GroupBox();
            this.rb_Screen_None = new System.Windows.Forms.RadioButton();
            this.lbl_PM_ScreenViewWConc = new System.Windows.Forms.Label();
            this.rb_PM_ScreenWCon = new System.Windows.Forms.RadioButton();
            this.label35 = new System.Windows.Forms.Label();
            this.groupBox14 = new System.Windows.Forms.GroupBox();
            this.radioButton20 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Screen_Signature_Footer = new System.Windows.Forms.RadioButton();
            this.rb_PM_Screen_Signature_Header = new System.Windows.Forms.RadioButton();
            this.label36 = new System.Windows.Forms.Label();
            this.groupBox15 = new System.Windows.Forms.GroupBox();
            this.radioButton19 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Screen_Screen_Footer = new System.Windows.Forms.RadioButton();
            this.rb_PM_Screen_Screen_Header = new System.Windows.Forms.RadioButton();
            this.label37 = new System.Windows.Forms.Label();
            this.groupBox16 = new System.Windows.Forms.GroupBox();
            this.radioButton18 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Screen_Base_Footer = new System.Windows.Forms.RadioButton();
            this.rb_PM_Screen_Base_Header = new System.Windows.Forms.RadioButton();
            this.label38 = new System.Windows.Forms.Label();
            this.lbl_PM_ScreenView = new System.Windows.Forms.Label();
            this.label41 = new System.Windows.Forms.Label();
            this.rb_PM_Screen = new System.Windows.Forms.RadioButton();
            this.ntb_Screen = new numericTextBox.numericTextBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.rb_Sample_None = new System.Windows.Forms.RadioButton();
            this.label34 = new System.Windows.Forms.Label();
            this.groupBox12 = new System.Windows.Forms.GroupBox();
            this.radioButton17 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Sample_Signature_Footer = new System.Windows.Forms.RadioButton();
            this.rb_PM_Sample_Signature_Header = new System.Windows.Forms.RadioButton();
            this.label33 = new System.Windows.Forms.Label();
            this.groupBox11 = new System.Windows.Forms.GroupBox();
            this.radioButton16 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Sample_Screen_Footer = new System.Windows.Forms.RadioButton();
            this.rb_PM_Sample_Screen_Header = new System.Windows.Forms.RadioButton();
            this.label32 = new System.Windows.Forms.Label();
            this.groupBox10 = new System.Windows.Forms.GroupBox();
            this.radioButton15 = new System.Windows.Forms.RadioButton();
            this.rb_PM_Sample_Base_Footer = new System.Windows.Forms.RadioButton();
            this.rb_PM_Sample_Base_Header = new System.Windows.Forms.RadioButton();
            this.label31 = new System.Windows.Forms.Label();
            this.lbl_PM_SampleView = new System.Windows.Forms.Label();
            this.label25 = new System.Windows.Forms.Label();
            this.rb_PM_sample = new System.Windows.Forms.RadioButton();
            this.ntb_Sample = new numericTextBox.numericTextBox();
            this.rb_PM_LegacySample = new System.Windows.Forms.RadioButton();
            this.lbl_PM_LegacyView = new System.Windows.Forms.Label();
            this.rb_PM_LegacyScreen = new System.Windows.Forms.RadioButton();
            this.lbl_PM_LegacyScreenView = new System.Windows.Forms.Label();
            this.tab_Header = new System.Windows.Forms.TabPage();
            this.groupBox17 = new System.Windows.Forms.GroupBox();
            this.cb_PracticeInfoFont = new System.Windows.Forms.ComboBox();
            this.cb_PracticeInfoFontSize = new System.Windows.Forms.ComboBox();
            this.label101 = new System.Windows.Forms.Label();
            this.label96 = new System.Windows.Forms.Label();
            this.cb_SampleInfoFont = new System.Windows.Forms.ComboBox();
            this.cb_ResuestorInfoFont = new System.Windows.Forms.ComboBox();
            this.cb_PatientInfoFont = new System.Windows.Forms.ComboBox();
            this.label97 = new System.Windows.Forms.Label();
            this.label98 = new System.Windows.Forms.Label();
            this.cb_SampleInfoFontSize = new System.Windows.Forms.ComboBox();
            this.label99 = new System.Windows.Forms.Label();
            this.label100 = new System.Windows.Forms.Label();
            this.cb_RequesterInfoFontSize = new System.Windows.Forms.ComboBox();
            this.cb_PatientInfoFontSize = new System.Windows.Forms.ComboBox();
            this.gb_Practice = new System.Windows.Forms.GroupBox();
            this.ckb_IncludeCopyTo = new System.Windows.Forms.CheckBox();
            this.ckb_IncludePracticeAddr = new System.Windows.Forms.CheckBox();
            this.ckb_IncludePracticeName = new System.Windows.Forms.CheckBox();
            this.rb_LocAddr = new System.Windows.Forms.RadioButton();
            this.rb_PhyAddr = new System.Windows.Forms.RadioButton();
            this.gb_SampleHeader = new System.Windows.Forms.GroupBox();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.tb_SampleComment = new System.Windows.Forms.TextBox();
            this.gp_Patient = new System.Windows.Forms.GroupBox();
            this.label14 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.tb_PatientComments = new System.Windows.Forms.TextBox();
            this.rb_FirstLast = new System.Windows.Forms.RadioButton();
            this.rb_LastFirst = new System.Windows.Forms.RadioButton();
            this.gb_ReportHeader = new System.Windows.Forms.GroupBox();
            this.pb_logo = new System.Windows.Forms.PictureBox();
            this.gb_HeaderPos = new System.Windows.Forms.GroupBox();
            this.rb_HeaderUpperRight = new System.Windows.Forms.RadioButton();
            this.rb_HeaderCenter = new System.Windows.Forms.RadioButton();
            this.rb_HeaderUpperLeft = new System.Windows.Forms.RadioButton();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rb_LogoUpperRight = new System.Windows.Forms.RadioButton();
            this.rb_LogoUpperLeft = new System.Windows.Forms.RadioButton();
            this.label17 = new System.Windows.Forms.Label();
            this.tb_LogoImport = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.ckb_UseLogo = new System.Windows.Forms.CheckBox();
            this.tab_Results = new System.Windows.Forms.TabPage();
            this.groupBox47 = new System.Windows.Forms.GroupBox();
            this.groupBox51 = new System.Windows.Forms.GroupBox();
            this.rb_CriticalHighGE = new System.Windows.Forms.RadioButton();
            this.rb_CriticalHighGT = new System.Windows.Forms.RadioButton();
            this.groupBox50 = new System.Windows.Forms.GroupBox();
            this.rb_HighGE = new System.Windows.Forms.RadioButton();
            this.rb_HighGT = new System.Windows.Forms.RadioButton();
            this.groupBox49 = new System.Windows.Forms.GroupBox();
            this.rb_LowLE = new System.Windows.Forms.RadioButton();
            this.rb_LowLT = new System.Windows.Forms.RadioButton();
            this.groupBox48 = new System.Windows.Forms.GroupBox();
            this.rb_CriticalLowLE = new System.Windows.Forms.RadioButton();
            this.rb_CriticalLowLT = new System.Windows.Forms.RadioButton();
            this.groupBox46 = new System.Windows.Forms.GroupBox();
            this.label85 = new System.Windows.Forms.Label();
            this.cb_CommentFont = new System.Windows.Forms.ComboBox();
            this.cb_ResultFont = new System.Windows.Forms.ComboBox();
            this.cb_TestFont = new System.Windows.Forms.ComboBox();
            this.label84 = new System.Windows.Forms.Label();
            this.label83 = new System.Windows.Forms.Label();
            this.cb_CommentFontSize = new System.Windows.Forms.ComboBox();
            this.label82 = new System.Windows.Forms.Label();
            this.label81 = new System.Windows.Forms.Label();
            this.cb_ResultFontSize = new System.Windows.Forms.ComboBox();
            this.cb_TestFontSize = new System.Windows.Forms.ComboBox();
            this.gb_Results = new System.Windows.Forms.GroupBox();
            this.groupBox9 = new System.Windows.Forms.GroupBox();
            this.ckb_ScreenBold = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.ckb_ScreenRed = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.rb_AbnormalNoColor = new System.Windows.Forms.RadioButton();
            this.rb_AbnormalYellow = new System.Windows.Forms.RadioButton();
            this.rb_AbnormalRed = new System.Windows.Forms.RadioButton();
            this.groupBox8 = new System.Windows.Forms.GroupBox();
            this.rb_AbnormalBoth = new System.Windows.Forms.RadioButton();
            this.rb_AbnormalResultOnly = new System.Windows.Forms.RadioButton();
            this.rb_AbnormalFlagOnly = new System.Windows.Forms.RadioButton();
            this.ckb_AbnormalItalic = new System.Windows.Forms.CheckBox();
            this.ckb_AbnormalBold = new System.Windows.Forms.CheckBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.rb_CriticalNoColor = new System.Windows.Forms.RadioButton();
            this.rb_CriticalYellow = new System.Windows.Forms.RadioButton();
            this.rb_CriticalRed = new System.Windows.Forms.RadioButton();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.rb_CriticalBoth = new System.Windows.Forms.RadioButton();
            this.rb_CriticalResultOnly = new System.Windows.Forms.RadioButton();
            this.rb_CriticalFlagOnly = new System.Windows.Forms.RadioButton();
            this.ckb_CriticalItalic = new System.Windows.Forms.CheckBox();
            this.ckb_CriticalBold = new System.Windows.Forms.CheckBox();
            this.ckb_TestSampleType = new System.Windows.Forms.CheckBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.rb_intcomResultValue = new System.Windows.Forms.RadioButton();
            this.rb_intcomResult = new System.Windows.Forms.RadioButton();
            this.rb_intcomTest = new System.Windows.Forms.RadioButton();
            this.ckb_Shading = new System.Windows.Forms.CheckBox();
            this.ckb_VerifiedDT = new System.Windows.Forms.CheckBox();
            this.rb_None = new System.Windows.Forms.RadioButton();
            this.rb_Test = new System.Windows.Forms.RadioButton();
            this.rb_All = new System.Windows.Forms.RadioButton();
            this.tab_Footers = new System.Windows.Forms.TabPage();
            this.gb_SignatureFooter = new System.Windows.Forms.GroupBox();
            this.label106 = new System.Windows.Forms.Label();
            this.cb_HF3Font = new System.Windows.Forms.ComboBox();
            this.label107 = new System.Windows.Forms.Label();
            this.cb_HF3FontSize = new System.Windows.Forms.ComboBox();
            this.tb_SignatureFooter = new System.Windows.Forms.TextBox();
            this.gb_ThresholdFooter = new System.Windows.Forms.GroupBox();
            this.label104 = new System.Windows.Forms.Label();
            this.cb_HF2Font = new System.Windows.Forms.ComboBox();
            this.label105 = new System.Windows.Forms.Label();
            this.cb_HF2FontSize = new System.Windows.Forms.ComboBox();
            this.tb_ThresholdFooter = new System.Windows.Forms.TextBox();
            this.gb_BaseFooter = new System.Windows.Forms.GroupBox();
            this.label103 = new System.Windows.Forms.Label();
            this.cb_HF1Font = new System.Windows.Forms.ComboBox();
            this.label102 = new System.Windows.Forms.Label();
            this.cb_HF1FontSize = new System.Windows.Forms.ComboBox();
            this.tb_BaseFooter = new System.Windows.Forms.TextBox();
            this.tab_PMSummary = new System.Windows.Forms.TabPage();
            this.gb_SpecimenValidity = new System.Windows.Forms.GroupBox();
            this.label50 = new System.Windows.Forms.Label();
            this.btn_SpecimenValidityForeground = new System.Windows.Forms.Button();
            this.btn_SpecimenValidityBackground = new System.Windows.Forms.Button();
            this.tb_SpecimenValidity = new System.Windows.Forms.TextBox();
            this.label55 = new System.Windows.Forms.Label();
            this.gb_Header = new System.Windows.Forms.GroupBox();
            this.label48 = new System.Windows.Forms.Label();
            this.label47 = new System.Windows.Forms.Label();
            this.tb_SampleInformation = new System.Windows.Forms.TextBox();
            this.tb_RequesterInformation = new System.Windows.Forms.TextBox();
            this.tb_PatientInformation = new System.Windows.Forms.TextBox();
            this.label42 = new System.Windows.Forms.Label();
            this.label40 = new System.Windows.Forms.Label();
            this.btn_HeaderForeground = new System.Windows.Forms.Button();
            this.btn_HeaderBackground = new System.Windows.Forms.Button();
            this.gb_NotReported = new System.Windows.Forms.GroupBox();
            this.label30 = new System.Windows.Forms.Label();
            this.btn_NotReportedForeground = new System.Windows.Forms.Button();
            this.btn_NotReportedBackground = new System.Windows.Forms.Button();
            this.tb_NotReorted = new System.Windows.Forms.TextBox();
            this.label39 = new System.Windows.Forms.Label();
            this.gb_Present = new System.Windows.Forms.GroupBox();
            this.label26 = new System.Windows.Forms.Label();
            this.btn_PresentForeground = new System.Windows.Forms.Button();
            this.btn_PresentBackground = new System.Windows.Forms.Button();
            this.tb_Present = new System.Windows.Forms.TextBox();
            this.label29 = new System.Windows.Forms.Label();
            this.gb_NotConsistent = new System.Windows.Forms.GroupBox();
            this.label20 = new System.Windows.Forms.Label();
            this.btn_NotConsistentForeground = new System.Windows.Forms.Button();
            this.btn_NotConsistentBackground = new System.Windows.Forms.Button();
            this.tb_NotConsistent = new System.Windows.Forms.TextBox();
            this.label21 = new System.Windows.Forms.Label();
            this.gb_Consistent = new System.Windows.Forms.GroupBox();
            this.label22 = new System.Windows.Forms.Label();
            this.btn_ConsistentForeground = new System.Windows.Forms.Button();
            this.btn_ConsistentBackground = new System.Windows.Forms.Button();
            this.tb_Consistent = new System.Windows.Forms.TextBox();
            this.label24 = new System.Windows.Forms.Label();
            this.gb_Prescribed = new System.Windows.Forms.GroupBox();
            this.label18 = new System.Windows.Forms.Label();
            this.btn_PrescribedForeground = new System.Windows.Forms.Button();
            this.btn_PrescribedBackground = new System.Windows.Forms.Button();
            this.tb_Prescribed = new System.Windows.Forms.TextBox();
            this.label19 = new System.Windows.Forms.Label();
            this.tab_PMScreen = new System.Windows.Forms.TabPage();
            this.groupBox40 = new System.Windows.Forms.GroupBox();
            this.tb_ConfirmationType = new System.Windows.Forms.TextBox();
            this.label77 = new System.Windows.Forms.Label();
            this.tb_ScreenType = new System.Windows.Forms.TextBox();
            this.label76 = new System.Windows.Forms.Label();
            this.groupBox36 = new System.Windows.Forms.GroupBox();
            this.label70 = new System.Windows.Forms.Label();
            this.btn_ScreenSpecimenValidtyForeground = new System.Windows.Forms.Button();
            this.btn_ScreenSpecimenValidtyBackground = new System.Windows.Forms.Button();
            this.tb_ScreenSpecimenValidity = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.groupBox35 = new System.Windows.Forms.GroupBox();
            this.label68 = new System.Windows.Forms.Label();
            this.btb_ScreenPrescribedForeground = new System.Windows.Forms.Button();
            this.btn_ScreenPrescribedBackground = new System.Windows.Forms.Button();
            this.tb_ScreenPrescribedText = new System.Windows.Forms.TextBox();
            this.label69 = new System.Windows.Forms.Label();
            this.groupBox34 = new System.Windows.Forms.GroupBox();
            this.label56 = new System.Windows.Forms.Label();
            this.label59 = new System.Windows.Forms.Label();
            this.tb_ScreenSampleText = new System.Windows.Forms.TextBox();
            this.tb_ScreenRequstorText = new System.Windows.Forms.TextBox();
            this.tb_ScreenPatientText = new System.Windows.Forms.TextBox();
            this.label60 = new System.Windows.Forms.Label();
            this.label62 = new System.Windows.Forms.Label();
            this.btn_ScreenHeaderForeground = new System.Windows.Forms.Button();
            this.btn_ScreenHeaderBackground = new System.Windows.Forms.Button();
            this.tab_Sample = new System.Windows.Forms.TabPage();
            this.groupBox53 = new System.Windows.Forms.GroupBox();
            this.ckb_SampleIncluePrescribed = new System.Windows.Forms.CheckBox();
            this.label90 = new System.Windows.Forms.Label();
            this.btb_SsamplePrescribedForeground = new System.Windows.Forms.Button();
            this.btn_SamplePrescribedBackground = new System.Windows.Forms.Button();
            this.tb_SamplePrescribedText = new System.Windows.Forms.TextBox();
            this.label91 = new System.Windows.Forms.Label();
            this.groupBox52 = new System.Windows.Forms.GroupBox();
            this.label86 = new System.Windows.Forms.Label();
            this.label87 = new System.Windows.Forms.Label();
            this.tb_SampleSampleText = new System.Windows.Forms.TextBox();
            this.tb_SampleRequstorText = new System.Windows.Forms.TextBox();
            this.tb_SamplePatientText = new System.Windows.Forms.TextBox();
            this.label88 = new System.Windows.Forms.Label();
            this.label89 = new System.Windows.Forms.Label();
            this.btn_SampleHeaderForeground = new System.Windows.Forms.Button();
            this.btn_SampleHeaderBackground = new System.Windows.Forms.Button();
            this.gb_ReportType = new System.Windows.Forms.GroupBox();
            this.groupBox26 = new System.Windows.Forms.GroupBox();
            this.radioButton1 = new System.Windows.Forms.RadioButton();
            this.label6 = new System.Windows.Forms.Label();
            this.groupBox27 = new System.Windows.Forms.GroupBox();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.rb_XL_Sample_Signature_Footer = new System.Windows.Forms.RadioButton();
            this.rb_XL_Sample_Signature_Header = new System.Windows.Forms.RadioButton();
            this.label27 = new System.Windows.Forms.Label();
            this.groupBox28 = new System.Windows.Forms.GroupBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.rb_XL_Sample_Screen_Footer = new System.Windows.Forms.RadioButton();
            this.rb_XL_Sample_Screen_Header = new System.Windows.Forms.RadioButton();
            this.label28 = new System.Windows.Forms.Label();
            this.groupBox29 = new System.Windows.Forms.GroupBox();
            this.radioButton2 = new System.Windows.Forms.RadioButton();
            this.rb_XL_Sample_Base_Footer = new System.Windows.Forms.RadioButton();
            this.rb_XL_Sample_Base_Header = new System.Windows.Forms.RadioButton();
            this.label58 = new System.Windows.Forms.Label();
            this.lbl_XL_SampleView = new System.Windows.Forms.Label();
            this.lbl_XL_SampleLegacyView = new System.Windows.Forms.Label();
            this.label61 = new System.Windows.Forms.Label();
            this.rb_XL_Sample = new System.Windows.Forms.RadioButton();
            this.rb_XL_Sample_Legacy = new System.Windows.Forms.RadioButton();
            this.ntb_XL_Sample = new numericTextBox.numericTextBox();
            this.groupBox30 = new System.Windows.Forms.GroupBox();
            this.rb_XL_Screen_None = new System.Windows.Forms.RadioButton();
            this.lbl_XL_ScreenView = new System.Windows.Forms.Label();
            this.label67 = new System.Windows.Forms.Label();
            this.rb_XL_Screen_Screen = new System.Windows.Forms.RadioButton();
            this.label63 = new System.Windows.Forms.Label();
            this.ntb_DrugScreenOrder = new numericTextBox.numericTextBox();
            this.groupBox31 = new System.Windows.Forms.GroupBox();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.rb_XL_Screen_Signature_Footer = new System.Windows.Forms.RadioButton();
            this.rb_XL_Screen_Signature_Header = new System.Windows.Forms.RadioButton();
            this.label64 = new System.Windows.Forms.Label();
            this.groupBox32 = new System.Windows.Forms.GroupBox();
            this.radioButton6 = new System.Windows.Forms.RadioButton();
            this.rb_XL_Screen_Screen_Footer = new System.Windows.Forms.RadioButton();
            this.rb_XL_Screen_Screen_Header = new System.Windows.Forms.RadioButton();
            this.label65 = new System.Windows.Forms.Label();
            this.groupBox33 = new System.Windows.Forms.GroupBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.rb_XL_Screen_Base_Footer = new System.Windows.Forms.RadioButton();
            this.rb_XL_Screen_Base_Header = new System.Windows.Forms.RadioButton();
            this.label66 = new System.Windows.Forms.Label();
            this.lbl_XL_ScreenLegacyView = new System.Windows.Forms.Label();
            this.rb_XL_Screen_Legacy = new System.Windows.Forms.RadioButton();
            this.label7 = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.ckb_ScreenConsistency = new System.Windows.Forms.CheckBox();
            this.ckb_MedRequired = new System.Windows.Forms.CheckBox();
            this.ckb_SummaryAlways = new System.Windows.Forms.CheckBox();
            this.menuStrip1.SuspendLayout();
            this.tab_Control.SuspendLayout();
            this.tab_Parms.SuspendLayout();
            this.groupBox45.SuspendLayout();
            this.groupBox44.SuspendLayout();
            this.groupBox43.SuspendLayout();
            this.groupBox42.SuspendLayout();
            this.tab_flags.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Flags)).BeginInit();
            this.Tab_Workstations.SuspendLayout();
            this.gb_Workstation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Clients)).BeginInit();
            this.tab_ReportOptions.SuspendLayout();
            this.tabControlReport.SuspendLayout();
            this.ntb_DrugScreen.SuspendLayout();
            this.gb_PainManagement.SuspendLayout();
            this.groupBox54.SuspendLayout();
            this.gb_PMcum.SuspendLayout();
            this.gb_PMsummary.SuspendLayout();
            this.groupBox37.SuspendLayout();
            this.groupBox38.SuspendLayout();
            this.groupBox39.SuspendLayout();
            this.groupBox13.SuspendLayout();
            this.groupBox14.SuspendLayout();
            this.groupBox15.SuspendLayout();
            this.groupBox16.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox12.SuspendLayout();
            this.groupBox11.SuspendLayout();
            this.groupBox10.SuspendLayout();
            this.tab_Header.SuspendLayout();
            this.groupBox17.SuspendLayout();
            this.gb_Practice.SuspendLayout();
            this.gb_SampleHeader.SuspendLayout();
            this.gp_Patient.SuspendLayout();
            this.gb_ReportHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pb_logo)).BeginInit();
            this.gb_HeaderPos.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.tab_Results.SuspendLayout();
            this.groupBox47.SuspendLayout();
            this.groupBox51.SuspendLayout();
            this.groupBox50.SuspendLayout();
            this.groupBox49.SuspendLayout();
            this.groupBox48.SuspendLayout();
            this.groupBox46.SuspendLayout();
            this.gb_Results.SuspendLayout();
            this.groupBox9.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox8.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.tab_Footers.SuspendLayout();
            this.gb_SignatureFooter.SuspendLayout();
            this.gb_ThresholdFooter.SuspendLayout();
            this.gb_BaseFooter.SuspendLayout();
            this.tab_PMSummary.SuspendLayout();
            this.gb_SpecimenValidity.SuspendLayout();
            this.gb_Header.SuspendLayout();
            this.gb_NotReported.SuspendLayout();
            this.gb_Present.SuspendLayout();
            this.gb_NotConsistent.SuspendLayout();
            this.gb_Consistent.SuspendLayout();
            this.gb_Prescribed.SuspendLayout();
            this.tab_PMScreen.SuspendLayout();
            this.groupBox40.SuspendLayout();
            this.groupBox36.SuspendLayout();
            this.groupBox35.SuspendLayout();
            this.groupBox34.SuspendLayout();
            this.tab_Sample.SuspendLayout();
            this.groupBox53.SuspendLayout();
            this.groupBox52.SuspendLayout();
            this.gb_ReportType.SuspendLayout();
            this.groupBox26.SuspendLayout();
            this.groupBox27.SuspendLayout();
            this.groupBox28.SuspendLayout();
            this.groupBox29.SuspendLayout();
            this.groupBox30.SuspendLayout();
            this.groupBox31.SuspendLayout();
            this.groupBox32.SuspendLayout();
            this.groupBox33.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(151, 24);
            this.menuStrip1.TabIndex = 53;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.SysSave_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(59, 104);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(80, 13);
            this.label5.TabIndex = 59;
            this.label5.Text = "Time Format:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(59, 77);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(80, 13);
            this.label4.TabIndex = 58;
            this.label4.Text = "Date Format:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(49, 50);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(90, 13);
            this.label3.TabIndex = 57;
            this.label3.Text = "Report Printer:";
            this.label3.Visible = false;
            // 
            // cb_time
            // 
            this.cb_time.FormattingEnabled = true;
            this.cb_time.Location = new System.Drawing.Point(151, 96);
            this.cb_time.Name = "cb_time";
            this.cb_time.Size = new System.Drawing.Size(98, 21);
            this.cb_time.TabIndex = 56;
            this.cb_time.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // cb_date
            // 
            this.cb_date.FormattingEnabled = true;
            this.cb_date.Location = new System.Drawing.Point(151, 69);
            this.cb_date.Name = "cb_date";
            this.cb_date.Size = new System.Drawing.Size(217, 21);
            this.cb_date.TabIndex = 55;
            this.cb_date.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // cb_printers
            // 
            this.cb_printers.FormattingEnabled = true;
            this.cb_printers.Location = new System.Drawing.Point(151, 42);
            this.cb_printers.Name = "cb_printers";
            this.cb_printers.Size = new System.Drawing.Size(261, 21);
            this.cb_printers.TabIndex = 54;
            this.cb_printers.Visible = false;
            this.cb_printers.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // lbl_Feedback
            // 
            this.lbl_Feedback.AutoSize = true;
            this.lbl_Feedback.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_Feedback.Location = new System.Drawing.Point(277, 43);
            this.lbl_Feedback.Name = "lbl_Feedback";
            this.lbl_Feedback.Size = new System.Drawing.Size(52, 17);
            this.lbl_Feedback.TabIndex = 63;
            this.lbl_Feedback.Text = "label1";
            this.lbl_Feedback.UseWaitCursor = true;
            this.lbl_Feedback.Visible = false;
            // 
            // tab_Control
            // 
            this.tab_Control.Controls.Add(this.tab_Parms);
            this.tab_Control.Controls.Add(this.tab_flags);
            this.tab_Control.Controls.Add(this.Tab_Workstations);
            this.tab_Control.Controls.Add(this.tab_ReportOptions);
            this.tab_Control.Location = new System.Drawing.Point(19, 82);
            this.tab_Control.Name = "tab_Control";
            this.tab_Control.SelectedIndex = 0;
            this.tab_Control.Size = new System.Drawing.Size(983, 602);
            this.tab_Control.TabIndex = 64;
            this.tab_Control.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControl1_Selecting);
            // 
            // tab_Parms
            // 
            this.tab_Parms.Controls.Add(this.ckb_SummaryAlways);
            this.tab_Parms.Controls.Add(this.ckb_MedRequired);
            this.tab_Parms.Controls.Add(this.ckb_ScreenConsistency);
            this.tab_Parms.Controls.Add(this.ckb_PromptResReq);
            this.tab_Parms.Controls.Add(this.groupBox45);
            this.tab_Parms.Controls.Add(this.groupBox44);
            this.tab_Parms.Controls.Add(this.groupBox43);
            this.tab_Parms.Controls.Add(this.groupBox42);
            this.tab_Parms.Controls.Add(this.ckb_ReportReview);
            this.tab_Parms.Controls.Add(this.ckb_MedCarryForward);
            this.tab_Parms.Controls.Add(this.ckb_PainManagement);
            this.tab_Parms.Controls.Add(this.ckb_Visit);
            this.tab_Parms.Controls.Add(this.tb_BackUpDays);
            this.tab_Parms.Controls.Add(this.rb_CollectByContainer);
            this.tab_Parms.Controls.Add(this.rb_CollectBySample);
            this.tab_Parms.Controls.Add(this.cb_DefaultPO);
            this.tab_Parms.Controls.Add(this.label8);
            this.tab_Parms.Controls.Add(this.label2);
            this.tab_Parms.Controls.Add(this.label1);
            this.tab_Parms.Controls.Add(this.ckb_Update);
            this.tab_Parms.Controls.Add(this.cb_printers);
            this.tab_Parms.Controls.Add(this.cb_date);
            this.tab_Parms.Controls.Add(this.cb_time);
            this.tab_Parms.Controls.Add(this.label3);
            this.tab_Parms.Controls.Add(this.label4);
            this.tab_Parms.Controls.Add(this.label5);
            this.tab_Parms.Location = new System.Drawing.Point(4, 22);
            this.tab_Parms.Name = "tab_Parms";
            this.tab_Parms.Padding = new System.Windows.Forms.Padding(3);
            this.tab_Parms.Size = new System.Drawing.Size(975, 576);
            this.tab_Parms.TabIndex = 1;
            this.tab_Parms.Text = "System Parameters";
            this.tab_Parms.UseVisualStyleBackColor = true;
            // 
            // ckb_PromptResReq
            // 
            this.ckb_PromptResReq.AutoSize = true;
            this.ckb_PromptResReq.Checked = true;
            this.ckb_PromptResReq.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_PromptResReq.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_PromptResReq.Location = new System.Drawing.Point(501, 69);
            this.ckb_PromptResReq.Name = "ckb_PromptResReq";
            this.ckb_PromptResReq.Size = new System.Drawing.Size(280, 17);
            this.ckb_PromptResReq.TabIndex = 81;
            this.ckb_PromptResReq.Text = "Prompt before validating non-required results";
            this.ckb_PromptResReq.UseVisualStyleBackColor = true;
            // 
            // groupBox45
            // 
            this.groupBox45.Controls.Add(this.rb_TransArchive);
            this.groupBox45.Controls.Add(this.rb_TransCompress);
            this.groupBox45.Controls.Add(this.ntb_TransSize);
            this.groupBox45.Controls.Add(this.label80);
            this.groupBox45.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox45.Location = new System.Drawing.Point(501, 418);
            this.groupBox45.Name = "groupBox45";
            this.groupBox45.Size = new System.Drawing.Size(468, 57);
            this.groupBox45.TabIndex = 80;
            this.groupBox45.TabStop = false;
            this.groupBox45.Text = "Transaction Log";
            // 
            // rb_TransArchive
            // 
            this.rb_TransArchive.AutoSize = true;
            this.rb_TransArchive.Location = new System.Drawing.Point(313, 28);
            this.rb_TransArchive.Name = "rb_TransArchive";
            this.rb_TransArchive.Size = new System.Drawing.Size(68, 17);
            this.rb_TransArchive.TabIndex = 7;
            this.rb_TransArchive.TabStop = true;
            this.rb_TransArchive.Text = "Archive";
            this.rb_TransArchive.UseVisualStyleBackColor = true;
            // 
            // rb_TransCompress
            // 
            this.rb_TransCompress.AutoSize = true;
            this.rb_TransCompress.Location = new System.Drawing.Point(228, 28);
            this.rb_TransCompress.Name = "rb_TransCompress";
            this.rb_TransCompress.Size = new System.Drawing.Size(79, 17);
            this.rb_TransCompress.TabIndex = 6;
            this.rb_TransCompress.TabStop = true;
            this.rb_TransCompress.Text = "Compress";
            this.rb_TransCompress.UseVisualStyleBackColor = true;
            // 
            // ntb_TransSize
            // 
            this.ntb_TransSize.Location = new System.Drawing.Point(144, 25);
            this.ntb_TransSize.Maximum = 0;
            this.ntb_TransSize.MaxLength = 4;
            this.ntb_TransSize.Name = "ntb_TransSize";
            this.ntb_TransSize.Size = new System.Drawing.Size(70, 20);
            this.ntb_TransSize.TabIndex = 5;
            this.ntb_TransSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // label80
            // 
            this.label80.AutoSize = true;
            this.label80.Location = new System.Drawing.Point(27, 28);
            this.label80.Name = "label80";
            this.label80.Size = new System.Drawing.Size(111, 13);
            this.label80.TabIndex = 4;
            this.label80.Text = "Maximum Que size";
            // 
            // groupBox44
            // 
            this.groupBox44.Controls.Add(this.rb_FaxArchive);
            this.groupBox44.Controls.Add(this.rb_FaxCompress);
            this.groupBox44.Controls.Add(this.ntb_FaxQueSize);
            this.groupBox44.Controls.Add(this.label79);
            this.groupBox44.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox44.Location = new System.Drawing.Point(501, 349);
            this.groupBox44.Name = "groupBox44";
            this.groupBox44.Size = new System.Drawing.Size(468, 59);
            this.groupBox44.TabIndex = 79;
            this.groupBox44.TabStop = false;
            this.groupBox44.Text = "Fax Queue";
            // 
            // rb_FaxArchive
            // 
            this.rb_FaxArchive.AutoSize = true;
            this.rb_FaxArchive.Location = new System.Drawing.Point(313, 24);
            this.rb_FaxArchive.Name = "rb_FaxArchive";
            this.rb_FaxArchive.Size = new System.Drawing.Size(68, 17);
            this.rb_FaxArchive.TabIndex = 3;
            this.rb_FaxArchive.TabStop = true;
            this.rb_FaxArchive.Text = "Archive";
            this.rb_FaxArchive.UseVisualStyleBackColor = true;
            // 
            // rb_FaxCompress
            // 
            this.rb_FaxCompress.AutoSize = true;
            this.rb_FaxCompress.Location = new System.Drawing.Point(228, 24);
            this.rb_FaxCompress.Name = "rb_FaxCompress";
            this.rb_FaxCompress.Size = new System.Drawing.Size(79, 17);
            this.rb_FaxCompress.TabIndex = 2;
            this.rb_FaxCompress.TabStop = true;
            this.rb_FaxCompress.Text = "Compress";
            this.rb_FaxCompress.UseVisualStyleBackColor = true;
            // 
            // ntb_FaxQueSize
            // 
            this.ntb_FaxQueSize.Location = new System.Drawing.Point(144, 21);
            this.ntb_FaxQueSize.Maximum = 0;
            this.ntb_FaxQueSize.MaxLength = 4;
            this.ntb_FaxQueSize.Name = "ntb_FaxQueSize";
            this.ntb_FaxQueSize.Size = new System.Drawing.Size(70, 20);
            this.ntb_FaxQueSize.TabIndex = 1;
            this.ntb_FaxQueSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // label79
            // 
            this.label79.AutoSize = true;
            this.label79.Location = new System.Drawing.Point(27, 26);
            this.label79.Name = "label79";
            this.label79.Size = new System.Drawing.Size(111, 13);
            this.label79.TabIndex = 0;
            this.label79.Text = "Maximum Que size";
            // 
            // groupBox43
            // 
            this.groupBox43.Controls.Add(this.rb_PhyByName);
            this.groupBox43.Controls.Add(this.rb_PhyByCode);
            this.groupBox43.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox43.Location = new System.Drawing.Point(703, 247);
            this.groupBox43.Name = "groupBox43";
            this.groupBox43.Size = new System.Drawing.Size(177, 96);
            this.groupBox43.TabIndex = 78;
            this.groupBox43.TabStop = false;
            this.groupBox43.Text = "Physician Look Up";
            // 
            // rb_PhyByName
            // 
            this.rb_PhyByName.AutoSize = true;
            this.rb_PhyByName.Location = new System.Drawing.Point(31, 52);
            this.rb_PhyByName.Name = "rb_PhyByName";
            this.rb_PhyByName.Size = new System.Drawing.Size(139, 17);
            this.rb_PhyByName.TabIndex = 1;
            this.rb_PhyByName.TabStop = true;
            this.rb_PhyByName.Text = "By Name Last Name";
            this.rb_PhyByName.UseVisualStyleBackColor = true;
            // 
            // rb_PhyByCode
            // 
            this.rb_PhyByCode.AutoSize = true;
            this.rb_PhyByCode.Location = new System.Drawing.Point(31, 29);
            this.rb_PhyByCode.Name = "rb_PhyByCode";
            this.rb_PhyByCode.Size = new System.Drawing.Size(72, 17);
            this.rb_PhyByCode.TabIndex = 0;
            this.rb_PhyByCode.TabStop = true;
            this.rb_PhyByCode.Text = "By Code";
            this.rb_PhyByCode.UseVisualStyleBackColor = true;
            // 
            // groupBox42
            // 
            this.groupBox42.Controls.Add(this.rb_LocationByName);
            this.groupBox42.Controls.Add(this.rb_LocationByCode);
            this.groupBox42.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.groupBox42.Location = new System.Drawing.Point(501, 248);
            this.groupBox42.Name = "groupBox42";
            this.groupBox42.Size = new System.Drawing.Size(180, 95);
            this.groupBox42.TabIndex = 77;
            this.groupBox42.TabStop = false;
            this.groupBox42.Text = "Location Look up";
            // 
            // rb_LocationByName
            // 
            this.rb_LocationByName.AutoSize = true;
            this.rb_LocationByName.Location = new System.Drawing.Point(33, 58);
            this.rb_LocationByName.Name = "rb_LocationByName";
            this.rb_LocationByName.Size = new System.Drawing.Size(75, 17);
            this.rb_LocationByName.TabIndex = 1;
            this.rb_LocationByName.TabStop = true;
            this.rb_LocationByName.Text = "By Name";
            this.rb_LocationByName.UseVisualStyleBackColor = true;
            // 
            // rb_LocationByCode
            // 
            this.rb_LocationByCode.AutoSize = true;
            this.rb_LocationByCode.Location = new System.Drawing.Point(33, 35);
            this.rb_LocationByCode.Name = "rb_LocationByCode";
            this.rb_LocationByCode.Size = new System.Drawing.Size(72, 17);
            this.rb_LocationByCode.TabIndex = 0;
            this.rb_LocationByCode.TabStop = true;
            this.rb_LocationByCode.Text = "By Code";
            this.rb_LocationByCode.UseVisualStyleBackColor = true;
            // 
            // ckb_ReportReview
            // 
            this.ckb_ReportReview.AutoSize = true;
            this.ckb_ReportReview.Checked = true;
            this.ckb_ReportReview.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ckb_ReportReview.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_ReportReview.Location = new System.Drawing.Point(501, 46);
            this.ckb_ReportReview.Name = "ckb_ReportReview";
            this.ckb_ReportReview.Size = new System.Drawing.Size(165, 17);
            this.ckb_ReportReview.TabIndex = 76;
            this.ckb_ReportReview.Text = "Required Report Review";
            this.ckb_ReportReview.UseVisualStyleBackColor = true;
            // 
            // ckb_MedCarryForward
            // 
            this.ckb_MedCarryForward.AutoSize = true;
            this.ckb_MedCarryForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_MedCarryForward.Location = new System.Drawing.Point(501, 147);
            this.ckb_MedCarryForward.Name = "ckb_MedCarryForward";
            this.ckb_MedCarryForward.Size = new System.Drawing.Size(402, 17);
            this.ckb_MedCarryForward.TabIndex = 75;
            this.ckb_MedCarryForward.Text = "If available, carry forward medication from previous patient sample";
            this.ckb_MedCarryForward.UseVisualStyleBackColor = true;
            // 
            // ckb_PainManagement
            // 
            this.ckb_PainManagement.AutoSize = true;
            this.ckb_PainManagement.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_PainManagement.Location = new System.Drawing.Point(501, 124);
            this.ckb_PainManagement.Name = "ckb_PainManagement";
            this.ckb_PainManagement.Size = new System.Drawing.Size(224, 17);
            this.ckb_PainManagement.TabIndex = 74;
            this.ckb_PainManagement.Text = "Enable Medications at Order Entry.";
            this.ckb_PainManagement.UseVisualStyleBackColor = true;
            // 
            // ckb_Visit
            // 
            this.ckb_Visit.AutoSize = true;
            this.ckb_Visit.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_Visit.Location = new System.Drawing.Point(95, 349);
            this.ckb_Visit.Name = "ckb_Visit";
            this.ckb_Visit.Size = new System.Drawing.Size(111, 17);
            this.ckb_Visit.TabIndex = 73;
            this.ckb_Visit.Text = "Use Visit Layer";
            this.ckb_Visit.UseVisualStyleBackColor = true;
            // 
            // tb_BackUpDays
            // 
            this.tb_BackUpDays.Location = new System.Drawing.Point(176, 216);
            this.tb_BackUpDays.MaxLength = 2;
            this.tb_BackUpDays.Name = "tb_BackUpDays";
            this.tb_BackUpDays.Size = new System.Drawing.Size(30, 20);
            this.tb_BackUpDays.TabIndex = 72;
            this.tb_BackUpDays.TextChanged += new System.EventHandler(this.tb_BackUpDays_TextChanged);
            // 
            // rb_CollectByContainer
            // 
            this.rb_CollectByContainer.AutoSize = true;
            this.rb_CollectByContainer.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_CollectByContainer.Location = new System.Drawing.Point(91, 441);
            this.rb_CollectByContainer.Name = "rb_CollectByContainer";
            this.rb_CollectByContainer.Size = new System.Drawing.Size(140, 17);
            this.rb_CollectByContainer.TabIndex = 71;
            this.rb_CollectByContainer.TabStop = true;
            this.rb_CollectByContainer.Text = "Collect By Container";
            this.rb_CollectByContainer.UseVisualStyleBackColor = true;
            this.rb_CollectByContainer.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // rb_CollectBySample
            // 
            this.rb_CollectBySample.AutoSize = true;
            this.rb_CollectBySample.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rb_CollectBySample.Location = new System.Drawing.Point(91, 418);
            this.rb_CollectBySample.Name = "rb_CollectBySample";
            this.rb_CollectBySample.Size = new System.Drawing.Size(126, 17);
            this.rb_CollectBySample.TabIndex = 70;
            this.rb_CollectBySample.TabStop = true;
            this.rb_CollectBySample.Text = "Collect by Sample";
            this.rb_CollectBySample.UseVisualStyleBackColor = true;
            this.rb_CollectBySample.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // cb_DefaultPO
            // 
            this.cb_DefaultPO.FormattingEnabled = true;
            this.cb_DefaultPO.Location = new System.Drawing.Point(151, 152);
            this.cb_DefaultPO.Name = "cb_DefaultPO";
            this.cb_DefaultPO.Size = new System.Drawing.Size(145, 21);
            this.cb_DefaultPO.TabIndex = 69;
            this.cb_DefaultPO.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.Location = new System.Drawing.Point(22, 155);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(117, 13);
            this.label8.TabIndex = 68;
            this.label8.Text = "Default Print Order:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(212, 219);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(234, 13);
            this.label2.TabIndex = 67;
            this.label2.Text = "Days (Set to 0 for no automatic backup)";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(23, 219);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(147, 13);
            this.label1.TabIndex = 65;
            this.label1.Text = "Prompt for Backup every";
            // 
            // ckb_Update
            // 
            this.ckb_Update.AutoSize = true;
            this.ckb_Update.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ckb_Update.Location = new System.Drawing.Point(95, 375);
            this.ckb_Update.Name = "ckb_Update";
            this.ckb_Update.Size = new System.Drawing.Size(193, 17);
            this.ckb_Update.TabIndex = 64;
            this.ckb_Update.Text = "Check for Updates on startup";
            this.ckb_Update.UseVisualStyleBackColor = true;
            this.ckb_Update.CheckedChanged += new System.EventHandler(this._CheckedChanged);
            // 
            // tab_flags
            // 
            this.tab_flags.Controls.Add(this.ckb_UseRefForCritical);
            this.tab_flags.Controls.Add(this.label10);
            this.tab_flags.Controls.Add(this.label9);
            this.tab_flags.Controls.Add(this.btn_Selected_ForegroundColor);
            this.tab_flags.Controls.Add(this.tb_Selected);
            this.tab_flags.Controls.Add(this.btn_Selected_BackgroundColor);
            this.tab_flags.Controls.Add(this.btn_Req_ForegroundColor);
            this.tab_flags.Controls.Add(this.tb_RequireColor);
            this.tab_flags.Controls.Add(this.btn_req_BackgroundColor);
            this.tab_flags.Controls.Add(this.fg_Flags);
            this.tab_flags.Location = new System.Drawing.Point(4, 22);
            this.tab_flags.Name = "tab_flags";
            this.tab_flags.Padding = new System.Windows.Forms.Padding(3);
            this.tab_flags.Size = new System.Drawing.Size(975, 576);
            this.tab_flags.TabIndex = 2;
            this.tab_flags.Text = "Display Flags and Parameters";
            this.tab_flags.UseVisualStyleBackColor = true;
            // 
            // ckb_UseRefForCritical
            // 
            this.ckb_UseRefForCritical.AutoSize = true;
            this.ckb_UseRefForCritical.Location = new System.Drawing.Point(75, 460);
            this.ckb_UseRefForCritical.Name = "ckb_UseRefForCritical";
            this.ckb_UseRefForCritical.Size = new System.Drawing.Size(181, 17);
            this.ckb_UseRefForCritical.TabIndex = 14;
            this.ckb_UseRefForCritical.Text = "Use reference Ranges for Critials";
            this.ckb_UseRefForCritical.UseVisualStyleBackColor = true;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(594, 85);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(113, 13);
            this.label10.TabIndex = 13;
            this.label10.Text = "Order Entry field colors";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(25, 43);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(67, 13);
            this.label9.TabIndex = 12;
            this.label9.Text = "Range Flags";
            // 
            // btn_Selected_ForegroundColor
            // 
            this.btn_Selected_ForegroundColor.Location = new System.Drawing.Point(752, 175);
            this.btn_Selected_ForegroundColor.Name = "btn_Selected_ForegroundColor";
            this.btn_Selected_ForegroundColor.Size = new System.Drawing.Size(105, 23);
            this.btn_Selected_ForegroundColor.TabIndex = 11;
            this.btn_Selected_ForegroundColor.Text = "Foreground Color";
            this.btn_Selected_ForegroundColor.UseVisualStyleBackColor = true;
            this.btn_Selected_ForegroundColor.Click += new System.EventHandler(this.btn_Selected_ForegroundColor_Click);
            // 
            // tb_Selected
            // 
            this.tb_Selected.Location = new System.Drawing.Point(631, 178);
            this.tb_Selected.Name = "tb_Selected";
            this.tb_Selected.Size = new System.Drawing.Size(100, 20);
            this.tb_Selected.TabIndex = 10;
            this.tb_Selected.Text = "Field Selected";
            // 
            // btn_Selected_BackgroundColor
            // 
            this.btn_Selected_BackgroundColor.Location = new System.Drawing.Point(500, 176);
            this.btn_Selected_BackgroundColor.Name = "btn_Selected_BackgroundColor";
            this.btn_Selected_BackgroundColor.Size = new System.Drawing.Size(112, 23);
            this.btn_Selected_BackgroundColor.TabIndex = 9;
            this.btn_Selected_BackgroundColor.Text = "Background Color";
            this.btn_Selected_BackgroundColor.UseVisualStyleBackColor = true;
            this.btn_Selected_BackgroundColor.Click += new System.EventHandler(this.btn_Selected_BackgroundColor_Click);
            // 
            // btn_Req_ForegroundColor
            // 
            this.btn_Req_ForegroundColor.Location = new System.Drawing.Point(752, 132);
            this.btn_Req_ForegroundColor.Name = "btn_Req_ForegroundColor";
            this.btn_Req_ForegroundColor.Size = new System.Drawing.Size(105, 23);
            this.btn_Req_ForegroundColor.TabIndex = 8;
            this.btn_Req_ForegroundColor.Text = "Foreground Color";
            this.btn_Req_ForegroundColor.UseVisualStyleBackColor = true;
            this.btn_Req_ForegroundColor.Click += new System.EventHandler(this.btn_Req_ForegroundColor_Click);
            // 
            // tb_RequireColor
            // 
            this.tb_RequireColor.Location = new System.Drawing.Point(631, 134);
            this.tb_RequireColor.Name = "tb_RequireColor";
            this.tb_RequireColor.Size = new System.Drawing.Size(100, 20);
            this.tb_RequireColor.TabIndex = 7;
            this.tb_RequireColor.Text = "Requred Field";
            // 
            // btn_req_BackgroundColor
            // 
            this.btn_req_BackgroundColor.Location = new System.Drawing.Point(500, 132);
            this.btn_req_BackgroundColor.Name = "btn_req_BackgroundColor";
            this.btn_req_BackgroundColor.Size = new System.Drawing.Size(112, 23);
            this.btn_req_BackgroundColor.TabIndex = 6;
            this.btn_req_BackgroundColor.Text = "Background Color";
            this.btn_req_BackgroundColor.UseVisualStyleBackColor = true;
            this.btn_req_BackgroundColor.Click += new System.EventHandler(this.btn_req_BackgroundColor_Click);
            // 
            // fg_Flags
            // 
            this.fg_Flags.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            this.fg_Flags.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Flags.Location = new System.Drawing.Point(28, 69);
            this.fg_Flags.Name = "fg_Flags";
            this.fg_Flags.Rows.DefaultSize = 19;
            this.fg_Flags.Size = new System.Drawing.Size(206, 367);
            this.fg_Flags.TabIndex = 0;
            // 
            // Tab_Workstations
            // 
            this.Tab_Workstations.Controls.Add(this.gb_Workstation);
            this.Tab_Workstations.Controls.Add(this.fg_Clients);
            this.Tab_Workstations.Location = new System.Drawing.Point(4, 22);
            this.Tab_Workstations.Name = "Tab_Workstations";
            this.Tab_Workstations.Padding = new System.Windows.Forms.Padding(3);
            this.Tab_Workstations.Size = new System.Drawing.Size(975, 576);
            this.Tab_Workstations.TabIndex = 3;
            this.Tab_Workstations.Text = "Workstations";
            this.Tab_Workstations.UseVisualStyleBackColor = true;
            // 
            // gb_Workstation
            // 
            this.gb_Workstation.Controls.Add(this.Lbl_updateWarning);
            this.gb_Workstation.Controls.Add(this.btn_WSUpdate);
            this.gb_Workstation.Controls.Add(this.cb_ReportPrinters);
            this.gb_Workstation.Controls.Add(this.cb_LabelPrinters);
            this.gb_Workstation.Controls.Add(this.label12);
            this.gb_Workstation.Controls.Add(this.label11);
            this.gb_Workstation.Location = new System.Drawing.Point(526, 67);
            this.gb_Workstation.Name = "gb_Workstation";
            this.gb_Workstation.Size = new System.Drawing.Size(398, 395);
            this.gb_Workstation.TabIndex = 1;
            this.gb_Workstation.TabStop = false;
            // 
            // Lbl_updateWarning
            // 
            this.Lbl_updateWarning.AutoSize = true;
            this.Lbl_updateWarning.Location = new System.Drawing.Point(29, 176);
            this.Lbl_updateWarning.Name = "Lbl_updateWarning";
            this.Lbl_updateWarning.Size = new System.Drawing.Size(240, 26);
            this.Lbl_updateWarning.TabIndex = 5;
            this.Lbl_updateWarning.Text = "Changes will not take effect until Workstation has\r\nbeen shut down and restarted." +
    "";
            this.Lbl_updateWarning.Visible = false;
            // 
            // btn_WSUpdate
            // 
            this.btn_WSUpdate.Location = new System.Drawing.Point(287, 126);
            this.btn_WSUpdate.Name = "btn_WSUpdate";
            this.btn_WSUpdate.Size = new System.Drawing.Size(75, 23);
            this.btn_WSUpdate.TabIndex = 4;
            this.btn_WSUpdate.Text = "Update";
            this.btn_WSUpdate.UseVisualStyleBackColor = true;
            this.btn_WSUpdate.Click += new System.EventHandler(this.btn_WSUpdate_Click);
            // 
            // cb_ReportPrinters
            // 
            this.cb_ReportPrinters.FormattingEnabled = true;
            this.cb_ReportPrinters.Location = new System.Drawing.Point(128, 67);
            this.cb_ReportPrinters.Name = "cb_ReportPrinters";
            this.cb_ReportPrinters.Size = new System.Drawing.Size(234, 21);
            this.cb_ReportPrinters.TabIndex = 3;
            // 
            // cb_LabelPrinters
            // 
            this.cb_LabelPrinters.FormattingEnabled = true;
            this.cb_LabelPrinters.Location = new System.Drawing.Point(128, 30);
            this.cb_LabelPrinters.Name = "cb_LabelPrinters";
            this.cb_LabelPrinters.Size = new System.Drawing.Size(234, 21);
            this.cb_LabelPrinters.TabIndex = 2;
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.Location = new System.Drawing.Point(13, 70);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(109, 13);
            this.label12.TabIndex = 1;
            this.label12.Text = "Default Report Printer";
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Location = new System.Drawing.Point(19, 33);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(103, 13);
            this.label11.TabIndex = 0;
            this.label11.Text = "Default Label Printer";
            // 
            // fg_Clients
            // 
            this.fg_Clients.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Clients.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            InitializeComponentPart2();
            InitializeComponentPart3();
            InitializeComponentPart4();
        }

        #endregion

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cb_time;
        private System.Windows.Forms.ComboBox cb_date;
        private System.Windows.Forms.ComboBox cb_printers;
        private System.Windows.Forms.Label lbl_Feedback;
        private System.Windows.Forms.TabControl tab_Control;
        private System.Windows.Forms.TabPage tab_Parms;
        private System.Windows.Forms.CheckBox ckb_PromptResReq;
        private System.Windows.Forms.GroupBox groupBox45;
        private System.Windows.Forms.RadioButton rb_TransArchive;
        private System.Windows.Forms.RadioButton rb_TransCompress;
        private xWidgets.numericTextBox ntb_TransSize;
        private System.Windows.Forms.Label label80;
        private System.Windows.Forms.GroupBox groupBox44;
        private System.Windows.Forms.RadioButton rb_FaxArchive;
        private System.Windows.Forms.RadioButton rb_FaxCompress;
        private xWidgets.numericTextBox ntb_FaxQueSize;
        private System.Windows.Forms.Label label79;
        private System.Windows.Forms.GroupBox groupBox43;
        private System.Windows.Forms.RadioButton rb_PhyByName;
        private System.Windows.Forms.RadioButton rb_PhyByCode;
        private System.Windows.Forms.GroupBox groupBox42;
        private System.Windows.Forms.RadioButton rb_LocationByName;
        private System.Windows.Forms.RadioButton rb_LocationByCode;
        private System.Windows.Forms.CheckBox ckb_ReportReview;
        private System.Windows.Forms.CheckBox ckb_MedCarryForward;
        private System.Windows.Forms.CheckBox ckb_PainManagement;
        private System.Windows.Forms.CheckBox ckb_Visit;
        private System.Windows.Forms.TextBox tb_BackUpDays;
        private System.Windows.Forms.RadioButton rb_CollectByContainer;
        private System.Windows.Forms.RadioButton rb_CollectBySample;
        private System.Windows.Forms.ComboBox cb_DefaultPO;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox ckb_Update;
        private System.Windows.Forms.TabPage tab_flags;
        private System.Windows.Forms.CheckBox ckb_UseRefForCritical;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Button btn_Selected_ForegroundColor;
        private System.Windows.Forms.TextBox tb_Selected;
        private System.Windows.Forms.Button btn_Selected_BackgroundColor;
        private System.Windows.Forms.Button btn_Req_ForegroundColor;
        private System.Windows.Forms.TextBox tb_RequireColor;
        private System.Windows.Forms.Button btn_req_BackgroundColor;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Flags;
        private System.Windows.Forms.TabPage Tab_Workstations;
        private System.Windows.Forms.GroupBox gb_Workstation;
        private System.Windows.Forms.Label Lbl_updateWarning;
        private System.Windows.Forms.Button btn_WSUpdate;
        private System.Windows.Forms.ComboBox cb_ReportPrinters;
        private System.Windows.Forms.ComboBox cb_LabelPrinters;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label11;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Clients;
        private System.Windows.Forms.TabPage tab_ReportOptions;
        private System.Windows.Forms.TabControl tabControlReport;
        private System.Windows.Forms.TabPage ntb_DrugScreen;
        private System.Windows.Forms.GroupBox gb_PainManagement;
        private System.Windows.Forms.GroupBox groupBox54;
        private System.Windows.Forms.Label label95;
        private System.Windows.Forms.RadioButton rb_NoTrend;
        private System.Windows.Forms.RadioButton rb_Last7;
        private System.Windows.Forms.RadioButton rb_Last5;
        private System.Windows.Forms.Label label92;
        private numericTextBox.numericTextBox ntb_PatientCumulative;
        private System.Windows.Forms.GroupBox gb_PMcum;
        private System.Windows.Forms.Label label94;
        private System.Windows.Forms.RadioButton rb_NoCumulative;
        private System.Windows.Forms.RadioButton rb_CumLast7;
        private System.Windows.Forms.RadioButton rb_CumLast5;
        private System.Windows.Forms.CheckBox ckb_IncludeSpecimenValidity;
        private System.Windows.Forms.CheckBox ckb_IncludeScreens;
        private System.Windows.Forms.CheckBox ckb_InconcistantOnly;
        private System.Windows.Forms.Label label78;
        private numericTextBox.numericTextBox ntb_DrugCumulative;
        private System.Windows.Forms.GroupBox gb_PMsummary;
        private System.Windows.Forms.Label label72;
        private System.Windows.Forms.GroupBox groupBox37;
        private System.Windows.Forms.RadioButton radioButton21;
        private System.Windows.Forms.RadioButton rb_PM_Summary_Signature_Footer;
        private System.Windows.Forms.Label label73;
        private System.Windows.Forms.GroupBox groupBox38;
        private System.Windows.Forms.RadioButton radioButton24;
        private System.Windows.Forms.RadioButton rb_PM_Summary_Screen_Footer;
        private System.Windows.Forms.Label label74;
        private System.Windows.Forms.GroupBox groupBox39;
        private System.Windows.Forms.RadioButton radioButton27;
        private System.Windows.Forms.RadioButton rb_PM_Summary_Base_Footer;
        private System.Windows.Forms.Label label75;
        private System.Windows.Forms.Label lbl_PM_MillenniumView;
        private System.Windows.Forms.RadioButton rb_PM_Millennium;
        private System.Windows.Forms.RadioButton rb_NoSummary;
        private System.Windows.Forms.Label lbl_PM_SummaryView;
        private System.Windows.Forms.Label label23;
        private System.Windows.Forms.RadioButton rb_PM_Summary;
        private numericTextBox.numericTextBox ntb_PM_Summary;
        private System.Windows.Forms.GroupBox groupBox13;
        private System.Windows.Forms.RadioButton rb_Screen_None;
        private System.Windows.Forms.Label lbl_PM_ScreenViewWConc;
        private System.Windows.Forms.RadioButton rb_PM_ScreenWCon;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.GroupBox groupBox14;
        private System.Windows.Forms.RadioButton radioButton20;
        private System.Windows.Forms.RadioButton rb_PM_Screen_Signature_Footer;
        private System.Windows.Forms.RadioButton rb_PM_Screen_Signature_Header;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.GroupBox groupBox15;
        private System.Windows.Forms.RadioButton radioButton19;
        private System.Windows.Forms.RadioButton rb_PM_Screen_Screen_Footer;
        private System.Windows.Forms.RadioButton rb_PM_Screen_Screen_Header;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.GroupBox groupBox16;
        private System.Windows.Forms.RadioButton radioButton18;
        private System.Windows.Forms.RadioButton rb_PM_Screen_Base_Footer;
        private System.Windows.Forms.RadioButton rb_PM_Screen_Base_Header;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label lbl_PM_ScreenView;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.RadioButton rb_PM_Screen;
        private numericTextBox.numericTextBox ntb_Screen;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.RadioButton rb_Sample_None;
        private System.Windows.Forms.Label label34;
        private System.Windows.Forms.GroupBox groupBox12;
        private System.Windows.Forms.RadioButton radioButton17;
        private System.Windows.Forms.RadioButton rb_PM_Sample_Signature_Footer;
        private System.Windows.Forms.RadioButton rb_PM_Sample_Signature_Header;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.GroupBox groupBox11;
        private System.Windows.Forms.RadioButton radioButton16;
        private System.Windows.Forms.RadioButton rb_PM_Sample_Screen_Footer;
        private System.Windows.Forms.RadioButton rb_PM_Sample_Screen_Header;
        private System.Windows.Forms.Label label32;
        private System.Windows.Forms.GroupBox groupBox10;
        private System.Windows.Forms.RadioButton radioButton15;
        private System.Windows.Forms.RadioButton rb_PM_Sample_Base_Footer;
        private System.Windows.Forms.RadioButton rb_PM_Sample_Base_Header;
        private System.Windows.Forms.Label label31;
        private System.Windows.Forms.Label lbl_PM_SampleView;
        private System.Windows.Forms.Label label25;
        private System.Windows.Forms.RadioButton rb_PM_sample;
        private numericTextBox.numericTextBox ntb_Sample;
        private System.Windows.Forms.RadioButton rb_PM_LegacySample;
        private System.Windows.Forms.Label lbl_PM_LegacyView;
        private System.Windows.Forms.RadioButton rb_PM_LegacyScreen;
        private System.Windows.Forms.Label lbl_PM_LegacyScreenView;
        private System.Windows.Forms.TabPage tab_Header;
        private System.Windows.Forms.GroupBox groupBox17;
        private System.Windows.Forms.ComboBox cb_PracticeInfoFont;
        private System.Windows.Forms.ComboBox cb_PracticeInfoFontSize;
        private System.Windows.Forms.Label label101;
        private System.Windows.Forms.Label label96;
        private System.Windows.Forms.ComboBox cb_SampleInfoFont;
        private System.Windows.Forms.ComboBox cb_ResuestorInfoFont;
        private System.Windows.Forms.ComboBox cb_PatientInfoFont;
        private System.Windows.Forms.Label label97;
        private System.Windows.Forms.Label label98;
        private System.Windows.Forms.ComboBox cb_SampleInfoFontSize;
        private System.Windows.Forms.Label label99;
        private System.Windows.Forms.Label label100;
        private System.Windows.Forms.ComboBox cb_RequesterInfoFontSize;
        private System.Windows.Forms.ComboBox cb_PatientInfoFontSize;
        private System.Windows.Forms.GroupBox gb_Practice;
        private System.Windows.Forms.CheckBox ckb_IncludeCopyTo;
        private System.Windows.Forms.CheckBox ckb_IncludePracticeAddr;
        private System.Windows.Forms.CheckBox ckb_IncludePracticeName;
        private System.Windows.Forms.RadioButton rb_LocAddr;
        private System.Windows.Forms.RadioButton rb_PhyAddr;
        private System.Windows.Forms.GroupBox gb_SampleHeader;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.Label label16;
        private System.Windows.Forms.TextBox tb_SampleComment;
        private System.Windows.Forms.GroupBox gp_Patient;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.TextBox tb_PatientComments;
        private System.Windows.Forms.RadioButton rb_FirstLast;
        private System.Windows.Forms.RadioButton rb_LastFirst;
        private System.Windows.Forms.GroupBox gb_ReportHeader;
        private System.Windows.Forms.PictureBox pb_logo;
        private System.Windows.Forms.GroupBox gb_HeaderPos;
        private System.Windows.Forms.RadioButton rb_HeaderUpperRight;
        private System.Windows.Forms.RadioButton rb_HeaderCenter;
        private System.Windows.Forms.RadioButton rb_HeaderUpperLeft;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rb_LogoUpperRight;
        private System.Windows.Forms.RadioButton rb_LogoUpperLeft;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.TextBox tb_LogoImport;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.CheckBox ckb_UseLogo;
        private System.Windows.Forms.TabPage tab_Results;
        private System.Windows.Forms.GroupBox groupBox47;
        private System.Windows.Forms.GroupBox groupBox51;
        private System.Windows.Forms.RadioButton rb_CriticalHighGE;
        private System.Windows.Forms.RadioButton rb_CriticalHighGT;
        private System.Windows.Forms.GroupBox groupBox50;
        private System.Windows.Forms.RadioButton rb_HighGE;
        private System.Windows.Forms.RadioButton rb_HighGT;
        private System.Windows.Forms.GroupBox groupBox49;
        private System.Windows.Forms.RadioButton rb_LowLE;
        private System.Windows.Forms.RadioButton rb_LowLT;
        private System.Windows.Forms.GroupBox groupBox48;
        private System.Windows.Forms.RadioButton rb_CriticalLowLE;
        private System.Windows.Forms.RadioButton rb_CriticalLowLT;
        private System.Windows.Forms.GroupBox groupBox46;
        private System.Windows.Forms.Label label85;
        private System.Windows.Forms.ComboBox cb_CommentFont;
        private System.Windows.Forms.ComboBox cb_ResultFont;
        private System.Windows.Forms.ComboBox cb_TestFont;
        private System.Windows.Forms.Label label84;
        private System.Windows.Forms.Label label83;
        private System.Windows.Forms.ComboBox cb_CommentFontSize;
        private System.Windows.Forms.Label label82;
        private System.Windows.Forms.Label label81;
        private System.Windows.Forms.ComboBox cb_ResultFontSize;
        private System.Windows.Forms.ComboBox cb_TestFontSize;
        private System.Windows.Forms.GroupBox gb_Results;
        private System.Windows.Forms.GroupBox groupBox9;
        private System.Windows.Forms.CheckBox ckb_ScreenBold;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.CheckBox ckb_ScreenRed;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.RadioButton rb_AbnormalNoColor;
        private System.Windows.Forms.RadioButton rb_AbnormalYellow;
        private System.Windows.Forms.RadioButton rb_AbnormalRed;
        private System.Windows.Forms.GroupBox groupBox8;
        private System.Windows.Forms.RadioButton rb_AbnormalBoth;
        private System.Windows.Forms.RadioButton rb_AbnormalResultOnly;
        private System.Windows.Forms.RadioButton rb_AbnormalFlagOnly;
        private System.Windows.Forms.CheckBox ckb_AbnormalItalic;
        private System.Windows.Forms.CheckBox ckb_AbnormalBold;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.RadioButton rb_CriticalNoColor;
        private System.Windows.Forms.RadioButton rb_CriticalYellow;
        private System.Windows.Forms.RadioButton rb_CriticalRed;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.RadioButton rb_CriticalBoth;
        private System.Windows.Forms.RadioButton rb_CriticalResultOnly;
        private System.Windows.Forms.RadioButton rb_CriticalFlagOnly;
        private System.Windows.Forms.CheckBox ckb_CriticalItalic;
        private System.Windows.Forms.CheckBox ckb_CriticalBold;
        private System.Windows.Forms.CheckBox ckb_TestSampleType;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton rb_intcomResultValue;
        private System.Windows.Forms.RadioButton rb_intcomResult;
        private System.Windows.Forms.RadioButton rb_intcomTest;
        private System.Windows.Forms.CheckBox ckb_Shading;
        private System.Windows.Forms.CheckBox ckb_VerifiedDT;
        private System.Windows.Forms.RadioButton rb_None;
        private System.Windows.Forms.RadioButton rb_Test;
        private System.Windows.Forms.RadioButton rb_All;
        private System.Windows.Forms.TabPage tab_Footers;
        private System.Windows.Forms.GroupBox gb_SignatureFooter;
        private System.Windows.Forms.Label label106;
        private System.Windows.Forms.ComboBox cb_HF3Font;
        private System.Windows.Forms.Label label107;
        private System.Windows.Forms.ComboBox cb_HF3FontSize;
        private System.Windows.Forms.TextBox tb_SignatureFooter;
        private System.Windows.Forms.GroupBox gb_ThresholdFooter;
        private System.Windows.Forms.Label label104;
        private System.Windows.Forms.ComboBox cb_HF2Font;
        private System.Windows.Forms.Label label105;
        private System.Windows.Forms.ComboBox cb_HF2FontSize;
        private System.Windows.Forms.TextBox tb_ThresholdFooter;
        private System.Windows.Forms.GroupBox gb_BaseFooter;
        private System.Windows.Forms.Label label103;
        private System.Windows.Forms.ComboBox cb_HF1Font;
        private System.Windows.Forms.Label label102;
        private System.Windows.Forms.ComboBox cb_HF1FontSize;
        private System.Windows.Forms.TextBox tb_BaseFooter;
        private System.Windows.Forms.TabPage tab_PMSummary;
        private System.Windows.Forms.GroupBox gb_SpecimenValidity;
        private System.Windows.Forms.Label label50;
        private System.Windows.Forms.Button btn_SpecimenValidityForeground;
        private System.Windows.Forms.Button btn_SpecimenValidityBackground;
        private System.Windows.Forms.TextBox tb_SpecimenValidity;
        private System.Windows.Forms.Label label55;
        private System.Windows.Forms.GroupBox gb_Header;
        private System.Windows.Forms.Label label48;
        private System.Windows.Forms.Label label47;
        private System.Windows.Forms.TextBox tb_SampleInformation;
        private System.Windows.Forms.TextBox tb_RequesterInformation;
        private System.Windows.Forms.TextBox tb_PatientInformation;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.Button btn_HeaderForeground;
        private System.Windows.Forms.Button btn_HeaderBackground;
        private System.Windows.Forms.GroupBox gb_NotReported;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.Button btn_NotReportedForeground;
        private System.Windows.Forms.Button btn_NotReportedBackground;
        private System.Windows.Forms.TextBox tb_NotReorted;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.GroupBox gb_Present;
        private System.Windows.Forms.Label label26;
        private System.Windows.Forms.Button btn_PresentForeground;
        private System.Windows.Forms.Button btn_PresentBackground;
        private System.Windows.Forms.TextBox tb_Present;
        private System.Windows.Forms.Label label29;
        private System.Windows.Forms.GroupBox gb_NotConsistent;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Button btn_NotConsistentForeground;
        private System.Windows.Forms.Button btn_NotConsistentBackground;
        private System.Windows.Forms.TextBox tb_NotConsistent;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.GroupBox gb_Consistent;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Button btn_ConsistentForeground;
        private System.Windows.Forms.Button btn_ConsistentBackground;
        private System.Windows.Forms.TextBox tb_Consistent;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.GroupBox gb_Prescribed;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Button btn_PrescribedForeground;
        private System.Windows.Forms.Button btn_PrescribedBackground;
        private System.Windows.Forms.TextBox tb_Prescribed;
        private System.Windows.Forms.Label label19;
        private System.Windows.Forms.TabPage tab_PMScreen;
        private System.Windows.Forms.GroupBox groupBox40;
        private System.Windows.Forms.TextBox tb_ConfirmationType;
        private System.Windows.Forms.Label label77;
        private System.Windows.Forms.TextBox tb_ScreenType;
        private System.Windows.Forms.Label label76;
        private System.Windows.Forms.GroupBox groupBox36;
        private System.Windows.Forms.Label label70;
        private System.Windows.Forms.Button btn_ScreenSpecimenValidtyForeground;
        private System.Windows.Forms.Button btn_ScreenSpecimenValidtyBackground;
        private System.Windows.Forms.TextBox tb_ScreenSpecimenValidity;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.GroupBox groupBox35;
        private System.Windows.Forms.Label label68;
        private System.Windows.Forms.Button btb_ScreenPrescribedForeground;
        private System.Windows.Forms.Button btn_ScreenPrescribedBackground;
        private System.Windows.Forms.TextBox tb_ScreenPrescribedText;
        private System.Windows.Forms.Label label69;
        private System.Windows.Forms.GroupBox groupBox34;
        private System.Windows.Forms.Label label56;
        private System.Windows.Forms.Label label59;
        private System.Windows.Forms.TextBox tb_ScreenSampleText;
        private System.Windows.Forms.TextBox tb_ScreenRequstorText;
        private System.Windows.Forms.TextBox tb_ScreenPatientText;
        private System.Windows.Forms.Label label60;
        private System.Windows.Forms.Label label62;
        private System.Windows.Forms.Button btn_ScreenHeaderForeground;
        private System.Windows.Forms.Button btn_ScreenHeaderBackground;
        private System.Windows.Forms.TabPage tab_Sample;
        private System.Windows.Forms.GroupBox groupBox53;
        private System.Windows.Forms.CheckBox ckb_SampleIncluePrescribed;
        private System.Windows.Forms.Label label90;
        private System.Windows.Forms.Button btb_SsamplePrescribedForeground;
        private System.Windows.Forms.Button btn_SamplePrescribedBackground;
        private System.Windows.Forms.TextBox tb_SamplePrescribedText;
        private System.Windows.Forms.Label label91;
        private System.Windows.Forms.GroupBox groupBox52;
        private System.Windows.Forms.Label label86;
        private System.Windows.Forms.Label label87;
        private System.Windows.Forms.TextBox tb_SampleSampleText;
        private System.Windows.Forms.TextBox tb_SampleRequstorText;
        private System.Windows.Forms.TextBox tb_SamplePatientText;
        private System.Windows.Forms.Label label88;
        private System.Windows.Forms.Label label89;
        private System.Windows.Forms.Button btn_SampleHeaderForeground;
        private System.Windows.Forms.Button btn_SampleHeaderBackground;
        private System.Windows.Forms.GroupBox gb_ReportType;
        private System.Windows.Forms.GroupBox groupBox26;
        private System.Windows.Forms.RadioButton radioButton1;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox27;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.RadioButton rb_XL_Sample_Signature_Footer;
        private System.Windows.Forms.RadioButton rb_XL_Sample_Signature_Header;
        private System.Windows.Forms.Label label27;
        private System.Windows.Forms.GroupBox groupBox28;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.RadioButton rb_XL_Sample_Screen_Footer;
        private System.Windows.Forms.RadioButton rb_XL_Sample_Screen_Header;
        private System.Windows.Forms.Label label28;
        private System.Windows.Forms.GroupBox groupBox29;
        private System.Windows.Forms.RadioButton radioButton2;
        private System.Windows.Forms.RadioButton rb_XL_Sample_Base_Footer;
        private System.Windows.Forms.RadioButton rb_XL_Sample_Base_Header;
        private System.Windows.Forms.Label label58;
        private System.Windows.Forms.Label lbl_XL_SampleView;
        private System.Windows.Forms.Label lbl_XL_SampleLegacyView;
        private System.Windows.Forms.Label label61;
        private System.Windows.Forms.RadioButton rb_XL_Sample;
        private System.Windows.Forms.RadioButton rb_XL_Sample_Legacy;
        private numericTextBox.numericTextBox ntb_XL_Sample;
        private System.Windows.Forms.GroupBox groupBox30;
        private System.Windows.Forms.RadioButton rb_XL_Screen_None;
        private System.Windows.Forms.Label lbl_XL_ScreenView;
        private System.Windows.Forms.Label label67;
        private System.Windows.Forms.RadioButton rb_XL_Screen_Screen;
        private System.Windows.Forms.Label label63;
        private numericTextBox.numericTextBox ntb_DrugScreenOrder;
        private System.Windows.Forms.GroupBox groupBox31;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.RadioButton rb_XL_Screen_Signature_Footer;
        private System.Windows.Forms.RadioButton rb_XL_Screen_Signature_Header;
        private System.Windows.Forms.Label label64;
        private System.Windows.Forms.GroupBox groupBox32;
        private System.Windows.Forms.RadioButton radioButton6;
        private System.Windows.Forms.RadioButton rb_XL_Screen_Screen_Footer;
        private System.Windows.Forms.RadioButton rb_XL_Screen_Screen_Header;
        private System.Windows.Forms.Label label65;
        private System.Windows.Forms.GroupBox groupBox33;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.RadioButton rb_XL_Screen_Base_Footer;
        private System.Windows.Forms.RadioButton rb_XL_Screen_Base_Header;
        private System.Windows.Forms.Label label66;
        private System.Windows.Forms.Label lbl_XL_ScreenLegacyView;
        private System.Windows.Forms.RadioButton rb_XL_Screen_Legacy;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.CheckBox ckb_ScreenConsistency;
        private System.Windows.Forms.CheckBox ckb_MedRequired;
        private System.Windows.Forms.CheckBox ckb_SummaryAlways;
    }
}
