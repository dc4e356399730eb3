using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;
using xLab.Common.Models;

namespace xLab;
public partial class MicroDictionary
    {
    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose ( bool disposing )
        {
        if ( disposing && ( components != null ) )
            {
            components.Dispose ();
            }
        base.Dispose ( disposing );
        }

    #region Component Designer generated code

    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent ( )
        {
        components = new System.ComponentModel.Container ();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager ( typeof ( MicroDictionary ) );
        Tab_Control = new DevComponents.DotNetBar.SuperTabControl ();
        stcp_Organism = new DevComponents.DotNetBar.SuperTabControlPanel ();
        cpc_ProgressOrganism = new DevComponents.DotNetBar.Controls.CircularProgress ();
        btn_OrganismNew = new Button ();
        gb_Organism = new GroupBox ();
        btn_OrganismSave = new Button ();
        gcb_OrgClass = new xWidgets.GenericComboBoxEx ();
        tb_OrganismName = new TextBox ();
        tb_OrganismCode = new TextBox ();
        label10 = new Label ();
        label9 = new Label ();
        label8 = new Label ();
        fg_Organisms = new C1.Win.C1FlexGrid.C1FlexGrid ();
        Tab_Organisms = new DevComponents.DotNetBar.SuperTabItem ();
        stcp_Source = new DevComponents.DotNetBar.SuperTabControlPanel ();
        cpc_ProgressSource = new DevComponents.DotNetBar.Controls.CircularProgress ();
        btn_NewSource = new Button ();
        gb_Source = new GroupBox ();
        btn_SourceSave = new Button ();
        cb_SampleType = new ComboBox ();
        tb_SourceName = new TextBox ();
        tb_SourceCode = new TextBox ();
        label3 = new Label ();
        label2 = new Label ();
        label1 = new Label ();
        fg_Sources = new C1.Win.C1FlexGrid.C1FlexGrid ();
        Tab_Sources = new DevComponents.DotNetBar.SuperTabItem ();
        stcp_Media = new DevComponents.DotNetBar.SuperTabControlPanel ();
        cpc_Media = new DevComponents.DotNetBar.Controls.CircularProgress ();
        btn_NewMedia = new Button ();
        gb_Media = new GroupBox ();
        btn_MediaSave = new Button ();
        tb_MediaName = new TextBox ();
        tb_MediaCode = new TextBox ();
        label12 = new Label ();
        label11 = new Label ();
        fg_Media = new C1.Win.C1FlexGrid.C1FlexGrid ();
        Tab_Media = new DevComponents.DotNetBar.SuperTabItem ();
        stcp_Smears = new DevComponents.DotNetBar.SuperTabControlPanel ();
        cpc_Smear = new DevComponents.DotNetBar.Controls.CircularProgress ();
        btn_SmearNew = new Button ();
        gb_Smear = new GroupBox ();
        btn_SmearSave = new Button ();
        gcb_SmearClass = new xWidgets.GenericComboBoxEx ();
        tb_SmearName = new TextBox ();
        tb_SmearCode = new TextBox ();
        label22 = new Label ();
        label21 = new Label ();
        label20 = new Label ();
        fg_Smear = new C1.Win.C1FlexGrid.C1FlexGrid ();
        Tab_Smears = new DevComponents.DotNetBar.SuperTabItem ();
        stcp_MicSense = new DevComponents.DotNetBar.SuperTabControlPanel ();
        cpc_MicSense = new DevComponents.DotNetBar.Controls.CircularProgress ();
        btn_NewMicSens = new Button ();
        gb_MicSense = new GroupBox ();
        lbl_MicSenseError = new Label ();
        btn_MicSensSave = new Button ();
        tb_MicValue = new TextBox ();
        gcb_MicCode = new xWidgets.GenericComboBoxEx ();
        gcb_MicAntibiotic = new xWidgets.GenericComboBoxEx ();
        gcb_MicClass = new xWidgets.GenericComboBoxEx ();
        label19 = new Label ();
        label18 = new Label ();
        label17 = new Label ();
        label16 = new Label ();
        fg_MicSense = new C1.Win.C1FlexGrid.C1FlexGrid ();
        Tab_MicSensitivy = new DevComponents.DotNetBar.SuperTabItem ();
        stcp_MicCodes = new DevComponents.DotNetBar.SuperTabControlPanel ();
        cbc_ProgressMicCodes = new DevComponents.DotNetBar.Controls.CircularProgress ();
        btn_AddNewMicCode = new Button ();
        gb_MicCode = new GroupBox ();
        btn_MicCodeSave = new Button ();
        ntb_MicOrder = new xWidgets.numericTextBox ();
        tb_MicName = new TextBox ();
        tb_MicCode = new TextBox ();
        label15 = new Label ();
        label14 = new Label ();
        label13 = new Label ();
        fg_MicCodes = new C1.Win.C1FlexGrid.C1FlexGrid ();
        Tab_MicCodes = new DevComponents.DotNetBar.SuperTabItem ();
        stcp_Antibiotics = new DevComponents.DotNetBar.SuperTabControlPanel ();
        cpc_Antibiotic = new DevComponents.DotNetBar.Controls.CircularProgress ();
        gb_Antibiotic = new GroupBox ();
        btn_AntibioticSave = new Button ();
        tb_AntiBioticName = new TextBox ();
        tb_AntibioticCode = new TextBox ();
        label5 = new Label ();
        label4 = new Label ();
        btn_NewAntibiotic = new Button ();
        fg_Antibiotics = new C1.Win.C1FlexGrid.C1FlexGrid ();
        Tab_Antibiotics = new DevComponents.DotNetBar.SuperTabItem ();
        stcp_OrgClass = new DevComponents.DotNetBar.SuperTabControlPanel ();
        cpc_ProgressOrgClass = new DevComponents.DotNetBar.Controls.CircularProgress ();
        btn_ClassNew = new Button ();
        gb_OrgClass = new GroupBox ();
        btn_ClassSave = new Button ();
        ckb_ClassReportable = new CheckBox ();
        tb_ClassName = new TextBox ();
        tb_ClassCode = new TextBox ();
        label7 = new Label ();
        label6 = new Label ();
        fg_Class = new C1.Win.C1FlexGrid.C1FlexGrid ();
        Tab_OrganismClass = new DevComponents.DotNetBar.SuperTabItem ();
        stcp_SmearOrgQuant = new DevComponents.DotNetBar.SuperTabControlPanel ();
        Tab_SmearOrganismQuant = new DevComponents.DotNetBar.SuperTabItem ();
        menuStrip1 = new MenuStrip ();
        saveToolStripMenuItem = new ToolStripMenuItem ();
        clearToolStripMenuItem = new ToolStripMenuItem ();
        helpF1ToolStripMenuItem = new ToolStripMenuItem ();
        err = new ErrorProvider ( components );
        ( ( System.ComponentModel.ISupportInitialize ) Tab_Control ).BeginInit ();
        Tab_Control.SuspendLayout ();
        stcp_Organism.SuspendLayout ();
        gb_Organism.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Organisms ).BeginInit ();
        stcp_Source.SuspendLayout ();
        gb_Source.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Sources ).BeginInit ();
        stcp_Media.SuspendLayout ();
        gb_Media.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Media ).BeginInit ();
        stcp_Smears.SuspendLayout ();
        gb_Smear.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Smear ).BeginInit ();
        stcp_MicSense.SuspendLayout ();
        gb_MicSense.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_MicSense ).BeginInit ();
        stcp_MicCodes.SuspendLayout ();
        gb_MicCode.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_MicCodes ).BeginInit ();
        stcp_Antibiotics.SuspendLayout ();
        gb_Antibiotic.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Antibiotics ).BeginInit ();
        stcp_OrgClass.SuspendLayout ();
        gb_OrgClass.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Class ).BeginInit ();
        menuStrip1.SuspendLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) err ).BeginInit ();
        SuspendLayout ();
        // 
        // Tab_Control
        // 
        // 
        // Tab_Control.ControlBox
        // 
        Tab_Control.ControlBox.CloseBox.Name = "";
        // 
        // 
        // 
        Tab_Control.ControlBox.MenuBox.Name = "";
        Tab_Control.ControlBox.Name = "";
        Tab_Control.ControlBox.SubItems.AddRange ( new DevComponents.DotNetBar.BaseItem[] { Tab_Control.ControlBox.MenuBox, Tab_Control.ControlBox.CloseBox } );
        Tab_Control.Controls.Add ( stcp_Organism );
        Tab_Control.Controls.Add ( stcp_Source );
        Tab_Control.Controls.Add ( stcp_Media );
        Tab_Control.Controls.Add ( stcp_Smears );
        Tab_Control.Controls.Add ( stcp_MicSense );
        Tab_Control.Controls.Add ( stcp_MicCodes );
        Tab_Control.Controls.Add ( stcp_Antibiotics );
        Tab_Control.Controls.Add ( stcp_OrgClass );
        Tab_Control.Controls.Add ( stcp_SmearOrgQuant );
        Tab_Control.Location = new Point ( 12 , 80 );
        Tab_Control.Name = "Tab_Control";
        Tab_Control.ReorderTabsEnabled = true;
        Tab_Control.SelectedTabFont = new Font ( "Microsoft Sans Serif" , 8.25F , FontStyle.Bold );
        Tab_Control.SelectedTabIndex = 0;
        Tab_Control.Size = new Size ( 984 , 589 );
        Tab_Control.TabFont = new Font ( "Microsoft Sans Serif" , 8.25F , FontStyle.Regular , GraphicsUnit.Point , 0 );
        Tab_Control.TabIndex = 0;
        Tab_Control.Tabs.AddRange ( new DevComponents.DotNetBar.BaseItem[] { Tab_Sources, Tab_OrganismClass, Tab_Organisms, Tab_Antibiotics, Tab_MicCodes, Tab_MicSensitivy, Tab_Smears, Tab_SmearOrganismQuant, Tab_Media } );
        Tab_Control.TabStyle = DevComponents.DotNetBar.eSuperTabStyle.Office2010BackstageBlue;
        Tab_Control.SelectedTabChanged += Tab_Control_SelectedTabChanged;
        // 
        // stcp_Organism
        // 
        stcp_Organism.Controls.Add ( cpc_ProgressOrganism );
        stcp_Organism.Controls.Add ( btn_OrganismNew );
        stcp_Organism.Controls.Add ( gb_Organism );
        stcp_Organism.Controls.Add ( fg_Organisms );
        stcp_Organism.Dock = DockStyle.Fill;
        stcp_Organism.Location = new Point ( 0 , 23 );
        stcp_Organism.Name = "stcp_Organism";
        stcp_Organism.Size = new Size ( 984 , 566 );
        stcp_Organism.TabIndex = 0;
        stcp_Organism.TabItem = Tab_Organisms;
        stcp_Organism.VisibleChanged += stcp_Organism_VisibleChanged;
        stcp_Organism.Enter += stcp_Organism_Enter;
        stcp_Organism.Validating += stcp_Organism_Validating;
        stcp_Organism.Validated += stcp_Organism_Validated;
        // 
        // cpc_ProgressOrganism
        // 
        // 
        // 
        // 
        cpc_ProgressOrganism.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        cpc_ProgressOrganism.Location = new Point ( 357 , 37 );
        cpc_ProgressOrganism.Name = "cpc_ProgressOrganism";
        cpc_ProgressOrganism.ProgressText = "Progress";
        cpc_ProgressOrganism.ProgressTextVisible = true;
        cpc_ProgressOrganism.Size = new Size ( 119 , 36 );
        cpc_ProgressOrganism.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
        cpc_ProgressOrganism.TabIndex = 96;
        // 
        // btn_OrganismNew
        // 
        btn_OrganismNew.Location = new Point ( 84 , 500 );
        btn_OrganismNew.Name = "btn_OrganismNew";
        btn_OrganismNew.Size = new Size ( 155 , 23 );
        btn_OrganismNew.TabIndex = 2;
        btn_OrganismNew.Text = "New Organism";
        btn_OrganismNew.UseVisualStyleBackColor = true;
        btn_OrganismNew.Click += btn_OrganismNew_Click;
        // 
        // gb_Organism
        // 
        gb_Organism.Controls.Add ( btn_OrganismSave );
        gb_Organism.Controls.Add ( gcb_OrgClass );
        gb_Organism.Controls.Add ( tb_OrganismName );
        gb_Organism.Controls.Add ( tb_OrganismCode );
        gb_Organism.Controls.Add ( label10 );
        gb_Organism.Controls.Add ( label9 );
        gb_Organism.Controls.Add ( label8 );
        gb_Organism.Location = new Point ( 357 , 97 );
        gb_Organism.Name = "gb_Organism";
        gb_Organism.Size = new Size ( 485 , 251 );
        gb_Organism.TabIndex = 1;
        gb_Organism.TabStop = false;
        gb_Organism.Text = "groupBox1";
        gb_Organism.Visible = false;
        // 
        // btn_OrganismSave
        // 
        btn_OrganismSave.Location = new Point ( 375 , 206 );
        btn_OrganismSave.Name = "btn_OrganismSave";
        btn_OrganismSave.Size = new Size ( 75 , 23 );
        btn_OrganismSave.TabIndex = 6;
        btn_OrganismSave.Text = "Save";
        btn_OrganismSave.UseVisualStyleBackColor = true;
        btn_OrganismSave.Click += btn_OrganismSave_Click;
        // 
        // gcb_OrgClass
        // 
        gcb_OrgClass.CodeWidth = 0;
        gcb_OrgClass.DisplayMember = "Text";
        gcb_OrgClass.DrawMode = DrawMode.OwnerDrawFixed;
        gcb_OrgClass.FacilityColumn = null;
        gcb_OrgClass.FacilityId = null;
        gcb_OrgClass.FormattingEnabled = true;
        gcb_OrgClass.ItemHeight = 14;
        gcb_OrgClass.Location = new Point ( 72 , 105 );
        gcb_OrgClass.Name = "gcb_OrgClass";
        gcb_OrgClass.NameWidth = 0;
        gcb_OrgClass.Opts = resources.GetObject ( "gcb_OrgClass.Opts" ) as List<int>;
        gcb_OrgClass.SelectedRow = null;
        gcb_OrgClass.Size = new Size ( 359 , 20 );
        gcb_OrgClass.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        gcb_OrgClass.TabIndex = 5;
        // 
        // tb_OrganismName
        // 
        tb_OrganismName.Location = new Point ( 72 , 67 );
        tb_OrganismName.Name = "tb_OrganismName";
        tb_OrganismName.Size = new Size ( 359 , 20 );
        tb_OrganismName.TabIndex = 4;
        // 
        // tb_OrganismCode
        // 
        tb_OrganismCode.Location = new Point ( 72 , 34 );
        tb_OrganismCode.Name = "tb_OrganismCode";
        tb_OrganismCode.Size = new Size ( 100 , 20 );
        tb_OrganismCode.TabIndex = 3;
        // 
        // label10
        // 
        label10.AutoSize = true;
        label10.Location = new Point ( 19 , 112 );
        label10.Name = "label10";
        label10.Size = new Size ( 32 , 13 );
        label10.TabIndex = 2;
        label10.Text = "Class";
        // 
        // label9
        // 
        label9.AutoSize = true;
        label9.Location = new Point ( 19 , 67 );
        label9.Name = "label9";
        label9.Size = new Size ( 35 , 13 );
        label9.TabIndex = 1;
        label9.Text = "Name";
        // 
        // label8
        // 
        label8.AutoSize = true;
        label8.Location = new Point ( 19 , 37 );
        label8.Name = "label8";
        label8.Size = new Size ( 32 , 13 );
        label8.TabIndex = 0;
        label8.Text = "Code";
        // 
        // fg_Organisms
        // 
        fg_Organisms.ColumnInfo = "10,1,0,0,0,95,Columns:";
        fg_Organisms.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fg_Organisms.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        fg_Organisms.Location = new Point ( 24 , 37 );
        fg_Organisms.Name = "fg_Organisms";
        fg_Organisms.Rows.DefaultSize = 19;
        fg_Organisms.Size = new Size ( 286 , 437 );
        fg_Organisms.TabIndex = 0;
        // 
        // Tab_Organisms
        // 
        Tab_Organisms.AttachedControl = stcp_Organism;
        Tab_Organisms.GlobalItem = false;
        Tab_Organisms.Name = "Tab_Organisms";
        Tab_Organisms.Text = "Organisms";
        // 
        // stcp_Source
        // 
        stcp_Source.Controls.Add ( cpc_ProgressSource );
        stcp_Source.Controls.Add ( btn_NewSource );
        stcp_Source.Controls.Add ( gb_Source );
        stcp_Source.Controls.Add ( fg_Sources );
        stcp_Source.Dock = DockStyle.Fill;
        stcp_Source.Location = new Point ( 0 , 23 );
        stcp_Source.Name = "stcp_Source";
        stcp_Source.Size = new Size ( 984 , 566 );
        stcp_Source.TabIndex = 1;
        stcp_Source.TabItem = Tab_Sources;
        stcp_Source.Enter += stcp_Source_Enter;
        // 
        // cpc_ProgressSource
        // 
        // 
        // 
        // 
        cpc_ProgressSource.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        cpc_ProgressSource.Location = new Point ( 168 , 200 );
        cpc_ProgressSource.Name = "cpc_ProgressSource";
        cpc_ProgressSource.ProgressText = "Progress";
        cpc_ProgressSource.ProgressTextVisible = true;
        cpc_ProgressSource.Size = new Size ( 119 , 36 );
        cpc_ProgressSource.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
        cpc_ProgressSource.TabIndex = 94;
        // 
        // btn_NewSource
        // 
        btn_NewSource.Location = new Point ( 15 , 477 );
        btn_NewSource.Name = "btn_NewSource";
        btn_NewSource.Size = new Size ( 147 , 23 );
        btn_NewSource.TabIndex = 2;
        btn_NewSource.Text = "New Source";
        btn_NewSource.UseVisualStyleBackColor = true;
        btn_NewSource.Click += btn_NewSource_Click;
        // 
        // gb_Source
        // 
        gb_Source.Controls.Add ( btn_SourceSave );
        gb_Source.Controls.Add ( cb_SampleType );
        gb_Source.Controls.Add ( tb_SourceName );
        gb_Source.Controls.Add ( tb_SourceCode );
        gb_Source.Controls.Add ( label3 );
        gb_Source.Controls.Add ( label2 );
        gb_Source.Controls.Add ( label1 );
        gb_Source.Location = new Point ( 475 , 12 );
        gb_Source.Name = "gb_Source";
        gb_Source.Size = new Size ( 441 , 299 );
        gb_Source.TabIndex = 1;
        gb_Source.TabStop = false;
        gb_Source.Visible = false;
        // 
        // btn_SourceSave
        // 
        btn_SourceSave.Location = new Point ( 350 , 244 );
        btn_SourceSave.Name = "btn_SourceSave";
        btn_SourceSave.Size = new Size ( 75 , 23 );
        btn_SourceSave.TabIndex = 6;
        btn_SourceSave.Text = "Save";
        btn_SourceSave.UseVisualStyleBackColor = true;
        btn_SourceSave.Click += btn_SourceSave_Click;
        // 
        // cb_SampleType
        // 
        cb_SampleType.FormattingEnabled = true;
        cb_SampleType.Location = new Point ( 18 , 188 );
        cb_SampleType.Name = "cb_SampleType";
        cb_SampleType.Size = new Size ( 175 , 21 );
        cb_SampleType.TabIndex = 5;
        // 
        // tb_SourceName
        // 
        tb_SourceName.Location = new Point ( 18 , 116 );
        tb_SourceName.Name = "tb_SourceName";
        tb_SourceName.Size = new Size ( 337 , 20 );
        tb_SourceName.TabIndex = 4;
        // 
        // tb_SourceCode
        // 
        tb_SourceCode.Location = new Point ( 18 , 52 );
        tb_SourceCode.Name = "tb_SourceCode";
        tb_SourceCode.Size = new Size ( 100 , 20 );
        tb_SourceCode.TabIndex = 3;
        // 
        // label3
        // 
        label3.AutoSize = true;
        label3.Location = new Point ( 15 , 159 );
        label3.Name = "label3";
        label3.Size = new Size ( 71 , 13 );
        label3.TabIndex = 2;
        label3.Text = "Source Type:";
        // 
        // label2
        // 
        label2.AutoSize = true;
        label2.Location = new Point ( 15 , 91 );
        label2.Name = "label2";
        label2.Size = new Size ( 60 , 13 );
        label2.TabIndex = 1;
        label2.Text = "Description";
        // 
        // label1
        // 
        label1.AutoSize = true;
        label1.Location = new Point ( 15 , 36 );
        label1.Name = "label1";
        label1.Size = new Size ( 35 , 13 );
        label1.TabIndex = 0;
        label1.Text = "Code:";
        // 
        // fg_Sources
        // 
        fg_Sources.ColumnInfo = resources.GetString ( "fg_Sources.ColumnInfo" );
        fg_Sources.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fg_Sources.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        fg_Sources.Location = new Point ( 15 , 12 );
        fg_Sources.Name = "fg_Sources";
        fg_Sources.Rows.DefaultSize = 19;
        fg_Sources.Size = new Size ( 439 , 459 );
        fg_Sources.TabIndex = 0;
        fg_Sources.Visible = false;
        // 
        // Tab_Sources
        // 
        Tab_Sources.AttachedControl = stcp_Source;
        Tab_Sources.GlobalItem = false;
        Tab_Sources.Name = "Tab_Sources";
        Tab_Sources.Text = "Sources";
        // 
        // stcp_Media
        // 
        stcp_Media.Controls.Add ( cpc_Media );
        stcp_Media.Controls.Add ( btn_NewMedia );
        stcp_Media.Controls.Add ( gb_Media );
        stcp_Media.Controls.Add ( fg_Media );
        stcp_Media.Dock = DockStyle.Fill;
        stcp_Media.Location = new Point ( 0 , 23 );
        stcp_Media.Name = "stcp_Media";
        stcp_Media.Size = new Size ( 984 , 566 );
        stcp_Media.TabIndex = 0;
        stcp_Media.TabItem = Tab_Media;
        stcp_Media.Enter += stcp_Media_Enter;
        // 
        // cpc_Media
        // 
        // 
        // 
        // 
        cpc_Media.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        cpc_Media.Location = new Point ( 554 , 34 );
        cpc_Media.Name = "cpc_Media";
        cpc_Media.ProgressText = "Progress";
        cpc_Media.ProgressTextVisible = true;
        cpc_Media.Size = new Size ( 119 , 36 );
        cpc_Media.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
        cpc_Media.TabIndex = 101;
        // 
        // btn_NewMedia
        // 
        btn_NewMedia.Location = new Point ( 37 , 451 );
        btn_NewMedia.Name = "btn_NewMedia";
        btn_NewMedia.Size = new Size ( 75 , 23 );
        btn_NewMedia.TabIndex = 2;
        btn_NewMedia.Text = "New Media";
        btn_NewMedia.UseVisualStyleBackColor = true;
        btn_NewMedia.Click += btn_NewMedia_Click;
        // 
        // gb_Media
        // 
        gb_Media.Controls.Add ( btn_MediaSave );
        gb_Media.Controls.Add ( tb_MediaName );
        gb_Media.Controls.Add ( tb_MediaCode );
        gb_Media.Controls.Add ( label12 );
        gb_Media.Controls.Add ( label11 );
        gb_Media.Location = new Point ( 554 , 114 );
        gb_Media.Name = "gb_Media";
        gb_Media.Size = new Size ( 412 , 207 );
        gb_Media.TabIndex = 1;
        gb_Media.TabStop = false;
        gb_Media.Text = "groupBox1";
        gb_Media.Visible = false;
        // 
        // btn_MediaSave
        // 
        btn_MediaSave.Location = new Point ( 325 , 127 );
        btn_MediaSave.Name = "btn_MediaSave";
        btn_MediaSave.Size = new Size ( 75 , 23 );
        btn_MediaSave.TabIndex = 4;
        btn_MediaSave.Text = "Save";
        btn_MediaSave.UseVisualStyleBackColor = true;
        btn_MediaSave.Click += btn_MediaSave_Click;
        // 
        // tb_MediaName
        // 
        tb_MediaName.Location = new Point ( 65 , 73 );
        tb_MediaName.Name = "tb_MediaName";
        tb_MediaName.Size = new Size ( 335 , 20 );
        tb_MediaName.TabIndex = 3;
        // 
        // tb_MediaCode
        // 
        tb_MediaCode.Location = new Point ( 65 , 33 );
        tb_MediaCode.Name = "tb_MediaCode";
        tb_MediaCode.Size = new Size ( 100 , 20 );
        tb_MediaCode.TabIndex = 2;
        // 
        // label12
        // 
        label12.AutoSize = true;
        label12.Location = new Point ( 24 , 76 );
        label12.Name = "label12";
        label12.Size = new Size ( 35 , 13 );
        label12.TabIndex = 1;
        label12.Text = "Name";
        // 
        // label11
        // 
        label11.AutoSize = true;
        label11.Location = new Point ( 27 , 36 );
        label11.Name = "label11";
        label11.Size = new Size ( 32 , 13 );
        label11.TabIndex = 0;
        label11.Text = "Code";
        // 
        // fg_Media
        // 
        fg_Media.ColumnInfo = "10,1,0,0,0,95,Columns:";
        fg_Media.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fg_Media.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        fg_Media.Location = new Point ( 25 , 25 );
        fg_Media.Name = "fg_Media";
        fg_Media.Rows.DefaultSize = 19;
        fg_Media.Size = new Size ( 486 , 403 );
        fg_Media.TabIndex = 0;
        fg_Media.Visible = false;
        // 
        // Tab_Media
        // 
        Tab_Media.AttachedControl = stcp_Media;
        Tab_Media.GlobalItem = false;
        Tab_Media.Name = "Tab_Media";
        Tab_Media.Text = "Media";
        // 
        // stcp_Smears
        // 
        stcp_Smears.Controls.Add ( cpc_Smear );
        stcp_Smears.Controls.Add ( btn_SmearNew );
        stcp_Smears.Controls.Add ( gb_Smear );
        stcp_Smears.Controls.Add ( fg_Smear );
        stcp_Smears.Dock = DockStyle.Fill;
        stcp_Smears.Location = new Point ( 0 , 23 );
        stcp_Smears.Name = "stcp_Smears";
        stcp_Smears.Size = new Size ( 984 , 566 );
        stcp_Smears.TabIndex = 0;
        stcp_Smears.TabItem = Tab_Smears;
        stcp_Smears.Enter += stcp_Smears_Enter;
        // 
        // cpc_Smear
        // 
        // 
        // 
        // 
        cpc_Smear.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        cpc_Smear.Location = new Point ( 474 , 32 );
        cpc_Smear.Name = "cpc_Smear";
        cpc_Smear.ProgressText = "Progress";
        cpc_Smear.ProgressTextVisible = true;
        cpc_Smear.Size = new Size ( 119 , 36 );
        cpc_Smear.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
        cpc_Smear.TabIndex = 100;
        // 
        // btn_SmearNew
        // 
        btn_SmearNew.Location = new Point ( 18 , 518 );
        btn_SmearNew.Name = "btn_SmearNew";
        btn_SmearNew.Size = new Size ( 240 , 23 );
        btn_SmearNew.TabIndex = 7;
        btn_SmearNew.Text = "Add New Smear";
        btn_SmearNew.UseVisualStyleBackColor = true;
        btn_SmearNew.Click += btn_SmearNew_Click;
        // 
        // gb_Smear
        // 
        gb_Smear.Controls.Add ( btn_SmearSave );
        gb_Smear.Controls.Add ( gcb_SmearClass );
        gb_Smear.Controls.Add ( tb_SmearName );
        gb_Smear.Controls.Add ( tb_SmearCode );
        gb_Smear.Controls.Add ( label22 );
        gb_Smear.Controls.Add ( label21 );
        gb_Smear.Controls.Add ( label20 );
        gb_Smear.Location = new Point ( 474 , 113 );
        gb_Smear.Name = "gb_Smear";
        gb_Smear.Size = new Size ( 497 , 261 );
        gb_Smear.TabIndex = 1;
        gb_Smear.TabStop = false;
        gb_Smear.Text = "groupBox1";
        gb_Smear.Visible = false;
        // 
        // btn_SmearSave
        // 
        btn_SmearSave.Location = new Point ( 354 , 176 );
        btn_SmearSave.Name = "btn_SmearSave";
        btn_SmearSave.Size = new Size ( 75 , 23 );
        btn_SmearSave.TabIndex = 6;
        btn_SmearSave.Text = "Save";
        btn_SmearSave.UseVisualStyleBackColor = true;
        btn_SmearSave.Click += btn_SmearSave_Click;
        // 
        // gcb_SmearClass
        // 
        gcb_SmearClass.CodeWidth = 0;
        gcb_SmearClass.DisplayMember = "Text";
        gcb_SmearClass.DrawMode = DrawMode.OwnerDrawFixed;
        gcb_SmearClass.FacilityColumn = null;
        gcb_SmearClass.FacilityId = null;
        gcb_SmearClass.FormattingEnabled = true;
        gcb_SmearClass.ItemHeight = 14;
        gcb_SmearClass.Location = new Point ( 84 , 127 );
        gcb_SmearClass.Name = "gcb_SmearClass";
        gcb_SmearClass.NameWidth = 0;
        gcb_SmearClass.Opts = resources.GetObject ( "gcb_SmearClass.Opts" ) as List<int>;
        gcb_SmearClass.SelectedRow = null;
        gcb_SmearClass.Size = new Size ( 345 , 20 );
        gcb_SmearClass.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        gcb_SmearClass.TabIndex = 5;
        // 
        // tb_SmearName
        // 
        tb_SmearName.Location = new Point ( 84 , 86 );
        tb_SmearName.Name = "tb_SmearName";
        tb_SmearName.Size = new Size ( 407 , 20 );
        tb_SmearName.TabIndex = 4;
        // 
        // tb_SmearCode
        // 
        tb_SmearCode.Location = new Point ( 84 , 49 );
        tb_SmearCode.Name = "tb_SmearCode";
        tb_SmearCode.Size = new Size ( 100 , 20 );
        tb_SmearCode.TabIndex = 3;
        // 
        // label22
        // 
        label22.AutoSize = true;
        label22.Location = new Point ( 17 , 134 );
        label22.Name = "label22";
        label22.Size = new Size ( 32 , 13 );
        label22.TabIndex = 2;
        label22.Text = "Class";
        // 
        // label21
        // 
        label21.AutoSize = true;
        label21.Location = new Point ( 17 , 93 );
        label21.Name = "label21";
        label21.Size = new Size ( 35 , 13 );
        label21.TabIndex = 1;
        label21.Text = "Name";
        // 
        // label20
        // 
        label20.AutoSize = true;
        label20.Location = new Point ( 17 , 52 );
        label20.Name = "label20";
        label20.Size = new Size ( 32 , 13 );
        label20.TabIndex = 0;
        label20.Text = "Code";
        // 
        // fg_Smear
        // 
        fg_Smear.ColumnInfo = "10,1,0,0,0,95,Columns:";
        fg_Smear.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fg_Smear.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        fg_Smear.Location = new Point ( 18 , 18 );
        fg_Smear.Name = "fg_Smear";
        fg_Smear.Rows.DefaultSize = 19;
        fg_Smear.Size = new Size ( 358 , 479 );
        fg_Smear.TabIndex = 0;
        // 
        // Tab_Smears
        // 
        Tab_Smears.AttachedControl = stcp_Smears;
        Tab_Smears.GlobalItem = false;
        Tab_Smears.Name = "Tab_Smears";
        Tab_Smears.Text = "Smears";
        // 
        // stcp_MicSense
        // 
        stcp_MicSense.Controls.Add ( cpc_MicSense );
        stcp_MicSense.Controls.Add ( btn_NewMicSens );
        stcp_MicSense.Controls.Add ( gb_MicSense );
        stcp_MicSense.Controls.Add ( fg_MicSense );
        stcp_MicSense.Dock = DockStyle.Fill;
        stcp_MicSense.Location = new Point ( 0 , 23 );
        stcp_MicSense.Name = "stcp_MicSense";
        stcp_MicSense.Size = new Size ( 984 , 566 );
        stcp_MicSense.TabIndex = 0;
        stcp_MicSense.TabItem = Tab_MicSensitivy;
        stcp_MicSense.Enter += stcp_MicSense_Enter;
        // 
        // cpc_MicSense
        // 
        // 
        // 
        // 
        cpc_MicSense.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        cpc_MicSense.Location = new Point ( 506 , 25 );
        cpc_MicSense.Name = "cpc_MicSense";
        cpc_MicSense.ProgressText = "Progress";
        cpc_MicSense.ProgressTextVisible = true;
        cpc_MicSense.Size = new Size ( 119 , 36 );
        cpc_MicSense.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
        cpc_MicSense.TabIndex = 99;
        // 
        // btn_NewMicSens
        // 
        btn_NewMicSens.Location = new Point ( 13 , 517 );
        btn_NewMicSens.Name = "btn_NewMicSens";
        btn_NewMicSens.Size = new Size ( 262 , 23 );
        btn_NewMicSens.TabIndex = 9;
        btn_NewMicSens.Text = "Create new Mic Sensitivity";
        btn_NewMicSens.UseVisualStyleBackColor = true;
        btn_NewMicSens.Click += btn_MicSensNew_Click;
        // 
        // gb_MicSense
        // 
        gb_MicSense.Controls.Add ( lbl_MicSenseError );
        gb_MicSense.Controls.Add ( btn_MicSensSave );
        gb_MicSense.Controls.Add ( tb_MicValue );
        gb_MicSense.Controls.Add ( gcb_MicCode );
        gb_MicSense.Controls.Add ( gcb_MicAntibiotic );
        gb_MicSense.Controls.Add ( gcb_MicClass );
        gb_MicSense.Controls.Add ( label19 );
        gb_MicSense.Controls.Add ( label18 );
        gb_MicSense.Controls.Add ( label17 );
        gb_MicSense.Controls.Add ( label16 );
        gb_MicSense.Location = new Point ( 497 , 130 );
        gb_MicSense.Name = "gb_MicSense";
        gb_MicSense.Size = new Size ( 458 , 271 );
        gb_MicSense.TabIndex = 1;
        gb_MicSense.TabStop = false;
        gb_MicSense.Text = "groupBox1";
        gb_MicSense.Visible = false;
        // 
        // lbl_MicSenseError
        // 
        lbl_MicSenseError.AutoSize = true;
        lbl_MicSenseError.Font = new Font ( "Microsoft Sans Serif" , 10.25F , FontStyle.Bold , GraphicsUnit.Point , 0 );
        lbl_MicSenseError.ForeColor = Color.Red;
        lbl_MicSenseError.Location = new Point ( 6 , 29 );
        lbl_MicSenseError.Name = "lbl_MicSenseError";
        lbl_MicSenseError.Size = new Size ( 391 , 34 );
        lbl_MicSenseError.TabIndex = 11;
        lbl_MicSenseError.Text = "There is already a Mic Sensitivity defined with these \r\nparameters. Choose different parameters.";
        lbl_MicSenseError.Visible = false;
        // 
        // btn_MicSensSave
        // 
        btn_MicSensSave.Location = new Point ( 338 , 226 );
        btn_MicSensSave.Name = "btn_MicSensSave";
        btn_MicSensSave.Size = new Size ( 75 , 23 );
        btn_MicSensSave.TabIndex = 8;
        btn_MicSensSave.Text = "Save";
        btn_MicSensSave.UseVisualStyleBackColor = true;
        btn_MicSensSave.Click += btn_MicSenseSave_Click;
        // 
        // tb_MicValue
        // 
        tb_MicValue.Location = new Point ( 134 , 207 );
        tb_MicValue.Name = "tb_MicValue";
        tb_MicValue.Size = new Size ( 100 , 20 );
        tb_MicValue.TabIndex = 7;
        // 
        // gcb_MicCode
        // 
        gcb_MicCode.CodeWidth = 0;
        gcb_MicCode.DisplayMember = "Text";
        gcb_MicCode.DrawMode = DrawMode.OwnerDrawFixed;
        gcb_MicCode.FacilityColumn = null;
        gcb_MicCode.FacilityId = null;
        gcb_MicCode.FormattingEnabled = true;
        gcb_MicCode.ItemHeight = 14;
        gcb_MicCode.Location = new Point ( 134 , 170 );
        gcb_MicCode.Name = "gcb_MicCode";
        gcb_MicCode.NameWidth = 0;
        gcb_MicCode.Opts = resources.GetObject ( "gcb_MicCode.Opts" ) as List<int>;
        gcb_MicCode.SelectedRow = null;
        gcb_MicCode.Size = new Size ( 152 , 20 );
        gcb_MicCode.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        gcb_MicCode.TabIndex = 6;
        // 
        // gcb_MicAntibiotic
        // 
        gcb_MicAntibiotic.CodeWidth = 0;
        gcb_MicAntibiotic.DisplayMember = "Text";
        gcb_MicAntibiotic.DrawMode = DrawMode.OwnerDrawFixed;
        gcb_MicAntibiotic.FacilityColumn = null;
        gcb_MicAntibiotic.FacilityId = null;
        gcb_MicAntibiotic.FormattingEnabled = true;
        gcb_MicAntibiotic.ItemHeight = 14;
        gcb_MicAntibiotic.Location = new Point ( 134 , 136 );
        gcb_MicAntibiotic.Name = "gcb_MicAntibiotic";
        gcb_MicAntibiotic.NameWidth = 0;
        gcb_MicAntibiotic.Opts = resources.GetObject ( "gcb_MicAntibiotic.Opts" ) as List<int>;
        gcb_MicAntibiotic.SelectedRow = null;
        gcb_MicAntibiotic.Size = new Size ( 279 , 20 );
        gcb_MicAntibiotic.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        gcb_MicAntibiotic.TabIndex = 5;
        // 
        // gcb_MicClass
        // 
        gcb_MicClass.CodeWidth = 0;
        gcb_MicClass.DisplayMember = "Text";
        gcb_MicClass.DrawMode = DrawMode.OwnerDrawFixed;
        gcb_MicClass.FacilityColumn = null;
        gcb_MicClass.FacilityId = null;
        gcb_MicClass.FormattingEnabled = true;
        gcb_MicClass.ItemHeight = 14;
        gcb_MicClass.Location = new Point ( 134 , 103 );
        gcb_MicClass.Name = "gcb_MicClass";
        gcb_MicClass.NameWidth = 0;
        gcb_MicClass.Opts = resources.GetObject ( "gcb_MicClass.Opts" ) as List<int>;
        gcb_MicClass.SelectedRow = null;
        gcb_MicClass.Size = new Size ( 279 , 20 );
        gcb_MicClass.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
        gcb_MicClass.TabIndex = 4;
        // 
        // label19
        // 
        label19.AutoSize = true;
        label19.Location = new Point ( 96 , 174 );
        label19.Name = "label19";
        label19.Size = new Size ( 32 , 13 );
        label19.TabIndex = 3;
        label19.Text = "Code";
        // 
        // label18
        // 
        label18.AutoSize = true;
        label18.Location = new Point ( 94 , 210 );
        label18.Name = "label18";
        label18.Size = new Size ( 34 , 13 );
        label18.TabIndex = 2;
        label18.Text = "Value";
        // 
        // label17
        // 
        label17.AutoSize = true;
        label17.Location = new Point ( 78 , 139 );
        label17.Name = "label17";
        label17.Size = new Size ( 50 , 13 );
        label17.TabIndex = 1;
        label17.Text = "Antibiotic";
        // 
        // label16
        // 
        label16.AutoSize = true;
        label16.Location = new Point ( 96 , 107 );
        label16.Name = "label16";
        label16.Size = new Size ( 32 , 13 );
        label16.TabIndex = 0;
        label16.Text = "Class";
        // 
        // fg_MicSense
        // 
        fg_MicSense.ColumnInfo = "10,1,0,0,0,95,Columns:";
        fg_MicSense.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fg_MicSense.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        fg_MicSense.Location = new Point ( 13 , 16 );
        fg_MicSense.Name = "fg_MicSense";
        fg_MicSense.Rows.DefaultSize = 19;
        fg_MicSense.Size = new Size ( 454 , 486 );
        fg_MicSense.TabIndex = 0;
        // 
        // Tab_MicSensitivy
        // 
        Tab_MicSensitivy.AttachedControl = stcp_MicSense;
        Tab_MicSensitivy.GlobalItem = false;
        Tab_MicSensitivy.Name = "Tab_MicSensitivy";
        Tab_MicSensitivy.Text = "MIC Sensitivity";
        // 
        // stcp_MicCodes
        // 
        stcp_MicCodes.Controls.Add ( cbc_ProgressMicCodes );
        stcp_MicCodes.Controls.Add ( btn_AddNewMicCode );
        stcp_MicCodes.Controls.Add ( gb_MicCode );
        stcp_MicCodes.Controls.Add ( fg_MicCodes );
        stcp_MicCodes.Dock = DockStyle.Fill;
        stcp_MicCodes.Location = new Point ( 0 , 23 );
        stcp_MicCodes.Name = "stcp_MicCodes";
        stcp_MicCodes.Size = new Size ( 984 , 566 );
        stcp_MicCodes.TabIndex = 0;
        stcp_MicCodes.TabItem = Tab_MicCodes;
        stcp_MicCodes.Enter += stcp_MicCodes_Enter;
        // 
        // cbc_ProgressMicCodes
        // 
        // 
        // 
        // 
        cbc_ProgressMicCodes.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        cbc_ProgressMicCodes.Location = new Point ( 568 , 19 );
        cbc_ProgressMicCodes.Name = "cbc_ProgressMicCodes";
        cbc_ProgressMicCodes.ProgressText = "Progress";
        cbc_ProgressMicCodes.ProgressTextVisible = true;
        cbc_ProgressMicCodes.Size = new Size ( 119 , 36 );
        cbc_ProgressMicCodes.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
        cbc_ProgressMicCodes.TabIndex = 98;
        // 
        // btn_AddNewMicCode
        // 
        btn_AddNewMicCode.Location = new Point ( 64 , 449 );
        btn_AddNewMicCode.Name = "btn_AddNewMicCode";
        btn_AddNewMicCode.Size = new Size ( 75 , 23 );
        btn_AddNewMicCode.TabIndex = 2;
        btn_AddNewMicCode.Text = "Add New Mic Code";
        btn_AddNewMicCode.UseVisualStyleBackColor = true;
        btn_AddNewMicCode.Click += btn_MicCodesNew_Click;
        // 
        // gb_MicCode
        // 
        gb_MicCode.Controls.Add ( btn_MicCodeSave );
        gb_MicCode.Controls.Add ( ntb_MicOrder );
        gb_MicCode.Controls.Add ( tb_MicName );
        gb_MicCode.Controls.Add ( tb_MicCode );
        gb_MicCode.Controls.Add ( label15 );
        gb_MicCode.Controls.Add ( label14 );
        gb_MicCode.Controls.Add ( label13 );
        gb_MicCode.Location = new Point ( 568 , 109 );
        gb_MicCode.Name = "gb_MicCode";
        gb_MicCode.Size = new Size ( 365 , 199 );
        gb_MicCode.TabIndex = 1;
        gb_MicCode.TabStop = false;
        gb_MicCode.Text = "groupBox1";
        gb_MicCode.Visible = false;
        // 
        // btn_MicCodeSave
        // 
        btn_MicCodeSave.Location = new Point ( 265 , 150 );
        btn_MicCodeSave.Name = "btn_MicCodeSave";
        btn_MicCodeSave.Size = new Size ( 75 , 23 );
        btn_MicCodeSave.TabIndex = 6;
        btn_MicCodeSave.Text = "Save";
        btn_MicCodeSave.UseVisualStyleBackColor = true;
        btn_MicCodeSave.Click += btn_MiccodesSave_Click;
        // 
        // ntb_MicOrder
        // 
        ntb_MicOrder.Location = new Point ( 93 , 110 );
        ntb_MicOrder.Maximum = 0;
        ntb_MicOrder.Name = "ntb_MicOrder";
        ntb_MicOrder.Size = new Size ( 100 , 20 );
        ntb_MicOrder.TabIndex = 5;
        ntb_MicOrder.TextAlign = HorizontalAlignment.Left;
        // 
        // tb_MicName
        // 
        tb_MicName.Location = new Point ( 93 , 73 );
        tb_MicName.Name = "tb_MicName";
        tb_MicName.Size = new Size ( 247 , 20 );
        tb_MicName.TabIndex = 4;
        // 
        // tb_MicCode
        // 
        tb_MicCode.Location = new Point ( 93 , 37 );
        tb_MicCode.Name = "tb_MicCode";
        tb_MicCode.Size = new Size ( 100 , 20 );
        tb_MicCode.TabIndex = 3;
        // 
        // label15
        // 
        label15.AutoSize = true;
        label15.Location = new Point ( 54 , 113 );
        label15.Name = "label15";
        label15.Size = new Size ( 33 , 13 );
        label15.TabIndex = 2;
        label15.Text = "Order";
        // 
        // label14
        // 
        label14.AutoSize = true;
        label14.Location = new Point ( 27 , 76 );
        label14.Name = "label14";
        label14.Size = new Size ( 60 , 13 );
        label14.TabIndex = 1;
        label14.Text = "Description";
        // 
        // label13
        // 
        label13.AutoSize = true;
        label13.Location = new Point ( 55 , 40 );
        label13.Name = "label13";
        label13.Size = new Size ( 32 , 13 );
        label13.TabIndex = 0;
        label13.Text = "Code";
        // 
        // fg_MicCodes
        // 
        fg_MicCodes.ColumnInfo = "10,1,0,0,0,95,Columns:";
        fg_MicCodes.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fg_MicCodes.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        fg_MicCodes.Location = new Point ( 16 , 19 );
        fg_MicCodes.Name = "fg_MicCodes";
        fg_MicCodes.Rows.DefaultSize = 19;
        fg_MicCodes.Size = new Size ( 240 , 378 );
        fg_MicCodes.TabIndex = 0;
        // 
        // Tab_MicCodes
        // 
        Tab_MicCodes.AttachedControl = stcp_MicCodes;
        Tab_MicCodes.GlobalItem = false;
        Tab_MicCodes.Name = "Tab_MicCodes";
        Tab_MicCodes.Text = "Mic Codes";
        // 
        // stcp_Antibiotics
        // 
        stcp_Antibiotics.Controls.Add ( cpc_Antibiotic );
        stcp_Antibiotics.Controls.Add ( gb_Antibiotic );
        stcp_Antibiotics.Controls.Add ( btn_NewAntibiotic );
        stcp_Antibiotics.Controls.Add ( fg_Antibiotics );
        stcp_Antibiotics.Dock = DockStyle.Fill;
        stcp_Antibiotics.Location = new Point ( 0 , 23 );
        stcp_Antibiotics.Name = "stcp_Antibiotics";
        stcp_Antibiotics.Size = new Size ( 984 , 566 );
        stcp_Antibiotics.TabIndex = 0;
        stcp_Antibiotics.TabItem = Tab_Antibiotics;
        stcp_Antibiotics.Enter += stcp_Antibiotics_Enter;
        // 
        // cpc_Antibiotic
        // 
        // 
        // 
        // 
        cpc_Antibiotic.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        cpc_Antibiotic.Location = new Point ( 564 , 34 );
        cpc_Antibiotic.Name = "cpc_Antibiotic";
        cpc_Antibiotic.ProgressText = "Progress";
        cpc_Antibiotic.ProgressTextVisible = true;
        cpc_Antibiotic.Size = new Size ( 119 , 36 );
        cpc_Antibiotic.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
        cpc_Antibiotic.TabIndex = 97;
        // 
        // gb_Antibiotic
        // 
        gb_Antibiotic.Controls.Add ( btn_AntibioticSave );
        gb_Antibiotic.Controls.Add ( tb_AntiBioticName );
        gb_Antibiotic.Controls.Add ( tb_AntibioticCode );
        gb_Antibiotic.Controls.Add ( label5 );
        gb_Antibiotic.Controls.Add ( label4 );
        gb_Antibiotic.Location = new Point ( 545 , 110 );
        gb_Antibiotic.Name = "gb_Antibiotic";
        gb_Antibiotic.Size = new Size ( 385 , 207 );
        gb_Antibiotic.TabIndex = 3;
        gb_Antibiotic.TabStop = false;
        gb_Antibiotic.Visible = false;
        // 
        // btn_AntibioticSave
        // 
        btn_AntibioticSave.Location = new Point ( 280 , 147 );
        btn_AntibioticSave.Name = "btn_AntibioticSave";
        btn_AntibioticSave.Size = new Size ( 75 , 23 );
        btn_AntibioticSave.TabIndex = 4;
        btn_AntibioticSave.Text = "Save";
        btn_AntibioticSave.UseVisualStyleBackColor = true;
        btn_AntibioticSave.Click += btn_AntibioticSave_Click;
        // 
        // tb_AntiBioticName
        // 
        tb_AntiBioticName.Location = new Point ( 82 , 56 );
        tb_AntiBioticName.Name = "tb_AntiBioticName";
        tb_AntiBioticName.Size = new Size ( 273 , 20 );
        tb_AntiBioticName.TabIndex = 3;
        // 
        // tb_AntibioticCode
        // 
        tb_AntibioticCode.Location = new Point ( 82 , 25 );
        tb_AntibioticCode.Name = "tb_AntibioticCode";
        tb_AntibioticCode.Size = new Size ( 100 , 20 );
        tb_AntibioticCode.TabIndex = 2;
        // 
        // label5
        // 
        label5.AutoSize = true;
        label5.Location = new Point ( 16 , 59 );
        label5.Name = "label5";
        label5.Size = new Size ( 60 , 13 );
        label5.TabIndex = 1;
        label5.Text = "Description";
        // 
        // label4
        // 
        label4.AutoSize = true;
        label4.Location = new Point ( 44 , 28 );
        label4.Name = "label4";
        label4.Size = new Size ( 32 , 13 );
        label4.TabIndex = 0;
        label4.Text = "Code";
        // 
        // btn_NewAntibiotic
        // 
        btn_NewAntibiotic.Location = new Point ( 17 , 470 );
        btn_NewAntibiotic.Name = "btn_NewAntibiotic";
        btn_NewAntibiotic.Size = new Size ( 131 , 23 );
        btn_NewAntibiotic.TabIndex = 2;
        btn_NewAntibiotic.Text = "New Antibiotic";
        btn_NewAntibiotic.UseVisualStyleBackColor = true;
        btn_NewAntibiotic.Click += btn_NewAntibiotic_Click;
        // 
        // fg_Antibiotics
        // 
        fg_Antibiotics.ColumnInfo = "10,1,0,0,0,95,Columns:";
        fg_Antibiotics.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fg_Antibiotics.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        fg_Antibiotics.Location = new Point ( 17 , 34 );
        fg_Antibiotics.Name = "fg_Antibiotics";
        fg_Antibiotics.Rows.DefaultSize = 19;
        fg_Antibiotics.Size = new Size ( 501 , 420 );
        fg_Antibiotics.TabIndex = 0;
        fg_Antibiotics.Visible = false;
        // 
        // Tab_Antibiotics
        // 
        Tab_Antibiotics.AttachedControl = stcp_Antibiotics;
        Tab_Antibiotics.GlobalItem = false;
        Tab_Antibiotics.Name = "Tab_Antibiotics";
        Tab_Antibiotics.Text = "Antibiotics";
        // 
        // stcp_OrgClass
        // 
        stcp_OrgClass.Controls.Add ( cpc_ProgressOrgClass );
        stcp_OrgClass.Controls.Add ( btn_ClassNew );
        stcp_OrgClass.Controls.Add ( gb_OrgClass );
        stcp_OrgClass.Controls.Add ( fg_Class );
        stcp_OrgClass.Dock = DockStyle.Fill;
        stcp_OrgClass.Location = new Point ( 0 , 23 );
        stcp_OrgClass.Name = "stcp_OrgClass";
        stcp_OrgClass.Size = new Size ( 984 , 566 );
        stcp_OrgClass.TabIndex = 0;
        stcp_OrgClass.TabItem = Tab_OrganismClass;
        stcp_OrgClass.Enter += stcp_OrgClass_Enter;
        // 
        // cpc_ProgressOrgClass
        // 
        // 
        // 
        // 
        cpc_ProgressOrgClass.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
        cpc_ProgressOrgClass.Location = new Point ( 380 , 24 );
        cpc_ProgressOrgClass.Name = "cpc_ProgressOrgClass";
        cpc_ProgressOrgClass.ProgressText = "Progress";
        cpc_ProgressOrgClass.ProgressTextVisible = true;
        cpc_ProgressOrgClass.Size = new Size ( 119 , 36 );
        cpc_ProgressOrgClass.Style = DevComponents.DotNetBar.eDotNetBarStyle.OfficeXP;
        cpc_ProgressOrgClass.TabIndex = 95;
        // 
        // btn_ClassNew
        // 
        btn_ClassNew.Location = new Point ( 29 , 482 );
        btn_ClassNew.Name = "btn_ClassNew";
        btn_ClassNew.Size = new Size ( 75 , 23 );
        btn_ClassNew.TabIndex = 2;
        btn_ClassNew.Text = "New Class";
        btn_ClassNew.UseVisualStyleBackColor = true;
        btn_ClassNew.Click += btn_ClassNew_Click;
        // 
        // gb_OrgClass
        // 
        gb_OrgClass.Controls.Add ( btn_ClassSave );
        gb_OrgClass.Controls.Add ( ckb_ClassReportable );
        gb_OrgClass.Controls.Add ( tb_ClassName );
        gb_OrgClass.Controls.Add ( tb_ClassCode );
        gb_OrgClass.Controls.Add ( label7 );
        gb_OrgClass.Controls.Add ( label6 );
        gb_OrgClass.Location = new Point ( 380 , 75 );
        gb_OrgClass.Name = "gb_OrgClass";
        gb_OrgClass.Size = new Size ( 437 , 226 );
        gb_OrgClass.TabIndex = 1;
        gb_OrgClass.TabStop = false;
        gb_OrgClass.Text = "groupBox1";
        gb_OrgClass.Visible = false;
        // 
        // btn_ClassSave
        // 
        btn_ClassSave.Location = new Point ( 232 , 166 );
        btn_ClassSave.Name = "btn_ClassSave";
        btn_ClassSave.Size = new Size ( 75 , 23 );
        btn_ClassSave.TabIndex = 6;
        btn_ClassSave.Text = "Save";
        btn_ClassSave.UseVisualStyleBackColor = true;
        btn_ClassSave.Click += btn_ClassSave_Click;
        // 
        // ckb_ClassReportable
        // 
        ckb_ClassReportable.AutoSize = true;
        ckb_ClassReportable.Location = new Point ( 94 , 128 );
        ckb_ClassReportable.Name = "ckb_ClassReportable";
        ckb_ClassReportable.Size = new Size ( 78 , 17 );
        ckb_ClassReportable.TabIndex = 5;
        ckb_ClassReportable.Text = "Reportable";
        ckb_ClassReportable.UseVisualStyleBackColor = true;
        // 
        // tb_ClassName
        // 
        tb_ClassName.Location = new Point ( 94 , 83 );
        tb_ClassName.Name = "tb_ClassName";
        tb_ClassName.Size = new Size ( 213 , 20 );
        tb_ClassName.TabIndex = 4;
        // 
        // tb_ClassCode
        // 
        tb_ClassCode.Location = new Point ( 94 , 40 );
        tb_ClassCode.Name = "tb_ClassCode";
        tb_ClassCode.Size = new Size ( 100 , 20 );
        tb_ClassCode.TabIndex = 3;
        // 
        // label7
        // 
        label7.AutoSize = true;
        label7.Location = new Point ( 34 , 90 );
        label7.Name = "label7";
        label7.Size = new Size ( 35 , 13 );
        label7.TabIndex = 1;
        label7.Text = "Name";
        // 
        // label6
        // 
        label6.AutoSize = true;
        label6.Location = new Point ( 34 , 43 );
        label6.Name = "label6";
        label6.Size = new Size ( 32 , 13 );
        label6.TabIndex = 0;
        label6.Text = "Code";
        // 
        // fg_Class
        // 
        fg_Class.ColumnInfo = "10,1,0,0,0,95,Columns:";
        fg_Class.FocusRect = C1.Win.C1FlexGrid.FocusRectEnum.None;
        fg_Class.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
        fg_Class.Location = new Point ( 29 , 50 );
        fg_Class.Name = "fg_Class";
        fg_Class.Rows.DefaultSize = 19;
        fg_Class.Size = new Size ( 319 , 416 );
        fg_Class.TabIndex = 0;
        fg_Class.Visible = false;
        // 
        // Tab_OrganismClass
        // 
        Tab_OrganismClass.AttachedControl = stcp_OrgClass;
        Tab_OrganismClass.GlobalItem = false;
        Tab_OrganismClass.Name = "Tab_OrganismClass";
        Tab_OrganismClass.Text = "Organism Class";
        // 
        // stcp_SmearOrgQuant
        // 
        stcp_SmearOrgQuant.Dock = DockStyle.Fill;
        stcp_SmearOrgQuant.Location = new Point ( 0 , 23 );
        stcp_SmearOrgQuant.Name = "stcp_SmearOrgQuant";
        stcp_SmearOrgQuant.Size = new Size ( 984 , 566 );
        stcp_SmearOrgQuant.TabIndex = 0;
        stcp_SmearOrgQuant.TabItem = Tab_SmearOrganismQuant;
        // 
        // Tab_SmearOrganismQuant
        // 
        Tab_SmearOrganismQuant.AttachedControl = stcp_SmearOrgQuant;
        Tab_SmearOrganismQuant.GlobalItem = false;
        Tab_SmearOrganismQuant.Name = "Tab_SmearOrganismQuant";
        Tab_SmearOrganismQuant.Text = "Smear/Organism Quant";
        // 
        // menuStrip1
        // 
        menuStrip1.Dock = DockStyle.None;
        menuStrip1.GripStyle = ToolStripGripStyle.Visible;
        menuStrip1.Items.AddRange ( new ToolStripItem[] { saveToolStripMenuItem, clearToolStripMenuItem, helpF1ToolStripMenuItem } );
        menuStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
        menuStrip1.Location = new Point ( 0 , 0 );
        menuStrip1.Name = "menuStrip1";
        menuStrip1.Size = new Size ( 226 , 24 );
        menuStrip1.TabIndex = 93;
        menuStrip1.Text = "menuStrip1";
        // 
        // saveToolStripMenuItem
        // 
        saveToolStripMenuItem.Name = "saveToolStripMenuItem";
        saveToolStripMenuItem.ShortcutKeys = Keys.F10;
        saveToolStripMenuItem.Size = new Size ( 72 , 20 );
        saveToolStripMenuItem.Text = "Save (F10)";
        saveToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // clearToolStripMenuItem
        // 
        clearToolStripMenuItem.Name = "clearToolStripMenuItem";
        clearToolStripMenuItem.ShortcutKeys = Keys.F11;
        clearToolStripMenuItem.Size = new Size ( 75 , 20 );
        clearToolStripMenuItem.Text = "Clear (F11)";
        clearToolStripMenuItem.TextAlign = ContentAlignment.MiddleLeft;
        // 
        // helpF1ToolStripMenuItem
        // 
        helpF1ToolStripMenuItem.Name = "helpF1ToolStripMenuItem";
        helpF1ToolStripMenuItem.ShortcutKeys = Keys.F1;
        helpF1ToolStripMenuItem.Size = new Size ( 67, 20 );
        helpF1ToolStripMenuItem.Text = "Help (F1)";
        // 
        // err
        // 
        err.ContainerControl = this;
        // 
        // MicroDictionary
        // 
        AutoScaleDimensions = new SizeF ( 6F , 13F );
        AutoScaleMode = AutoScaleMode.Font;
        Controls.Add ( menuStrip1 );
        Controls.Add ( Tab_Control );
        Name = "MicroDictionary";
        Size = new Size ( 1024 , 710 );
        ( ( System.ComponentModel.ISupportInitialize ) Tab_Control ).EndInit ();
        Tab_Control.ResumeLayout ( false );
        stcp_Organism.ResumeLayout ( false );
        gb_Organism.ResumeLayout ( false );
        gb_Organism.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Organisms ).EndInit ();
        stcp_Source.ResumeLayout ( false );
        gb_Source.ResumeLayout ( false );
        gb_Source.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Sources ).EndInit ();
        stcp_Media.ResumeLayout ( false );
        gb_Media.ResumeLayout ( false );
        gb_Media.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Media ).EndInit ();
        stcp_Smears.ResumeLayout ( false );
        gb_Smear.ResumeLayout ( false );
        gb_Smear.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Smear ).EndInit ();
        stcp_MicSense.ResumeLayout ( false );
        gb_MicSense.ResumeLayout ( false );
        gb_MicSense.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_MicSense ).EndInit ();
        stcp_MicCodes.ResumeLayout ( false );
        gb_MicCode.ResumeLayout ( false );
        gb_MicCode.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_MicCodes ).EndInit ();
        stcp_Antibiotics.ResumeLayout ( false );
        gb_Antibiotic.ResumeLayout ( false );
        gb_Antibiotic.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Antibiotics ).EndInit ();
        stcp_OrgClass.ResumeLayout ( false );
        gb_OrgClass.ResumeLayout ( false );
        gb_OrgClass.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) fg_Class ).EndInit ();
        menuStrip1.ResumeLayout ( false );
        menuStrip1.PerformLayout ();
        ( ( System.ComponentModel.ISupportInitialize ) err ).EndInit ();
        ResumeLayout ( false );
        PerformLayout ();
        }

    #endregion

    private MenuStrip menuStrip1;
    private ToolStripMenuItem saveToolStripMenuItem;
    private ToolStripMenuItem clearToolStripMenuItem;
    private ToolStripMenuItem helpF1ToolStripMenuItem;
    private DevComponents.DotNetBar.SuperTabControl Tab_Control;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_Source;
    private DevComponents.DotNetBar.SuperTabItem Tab_Sources;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_Antibiotics;
    private DevComponents.DotNetBar.SuperTabItem Tab_Antibiotics;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_Media;
    private DevComponents.DotNetBar.SuperTabItem Tab_Media;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_SmearOrgQuant;
    private DevComponents.DotNetBar.SuperTabItem Tab_SmearOrganismQuant;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_OrgClass;
    private DevComponents.DotNetBar.SuperTabItem Tab_OrganismClass;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_Smears;
    private DevComponents.DotNetBar.SuperTabItem Tab_Smears;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_MicSense;
    private DevComponents.DotNetBar.SuperTabItem Tab_MicSensitivy;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_Organism;
    private DevComponents.DotNetBar.SuperTabItem Tab_Organisms;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_Sources;
    private GroupBox gb_Source;
    private TextBox tb_SourceName;
    private TextBox tb_SourceCode;
    private Label label3;
    private Label label2;
    private Label label1;
    private Button btn_NewSource;
    private Button btn_SourceSave;
    private ErrorProvider err;
    private ComboBox cb_SampleType;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_Antibiotics;
    private Button btn_NewAntibiotic;
    private GroupBox gb_Antibiotic;
    private Button btn_AntibioticSave;
    private TextBox tb_AntiBioticName;
    private TextBox tb_AntibioticCode;
    private Label label5;
    private Label label4;
    private GroupBox gb_OrgClass;
    private Label label7;
    private Label label6;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_Class;
    private CheckBox ckb_ClassReportable;
    private TextBox tb_ClassName;
    private TextBox tb_ClassCode;
    private Button btn_ClassSave;
    private Button btn_ClassNew;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_Organisms;
    private GroupBox gb_Organism;
    private Label label10;
    private Label label9;
    private Label label8;
    private xWidgets.GenericComboBoxEx gcb_OrgClass;
    private TextBox tb_OrganismName;
    private TextBox tb_OrganismCode;
    private Button btn_OrganismSave;
    private Button btn_OrganismNew;
    private GroupBox gb_Media;
    private Label label12;
    private Label label11;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_Media;
    private Button btn_MediaSave;
    private TextBox tb_MediaName;
    private TextBox tb_MediaCode;
    private Button btn_NewMedia;
    private DevComponents.DotNetBar.SuperTabControlPanel stcp_MicCodes;
    private DevComponents.DotNetBar.SuperTabItem Tab_MicCodes;
    private GroupBox gb_MicCode;
    private Label label15;
    private Label label14;
    private Label label13;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_MicCodes;
    private xWidgets.numericTextBox ntb_MicOrder;
    private TextBox tb_MicName;
    private TextBox tb_MicCode;
    private Button btn_MicCodeSave;
    private Button btn_AddNewMicCode;
    private Button btn_NewMicSens;
    private GroupBox gb_MicSense;
    private Button btn_MicSensSave;
    private TextBox tb_MicValue;
    private xWidgets.GenericComboBoxEx gcb_MicCode;
    private xWidgets.GenericComboBoxEx gcb_MicAntibiotic;
    private xWidgets.GenericComboBoxEx gcb_MicClass;
    private Label label19;
    private Label label18;
    private Label label17;
    private Label label16;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_MicSense;
    private Label lbl_MicSenseError;
    private GroupBox gb_Smear;
    private Label label22;
    private Label label21;
    private Label label20;
    private C1.Win.C1FlexGrid.C1FlexGrid fg_Smear;
    private Button btn_SmearNew;
    private Button btn_SmearSave;
    private xWidgets.GenericComboBoxEx gcb_SmearClass;
    private TextBox tb_SmearName;
    private TextBox tb_SmearCode;
    private DevComponents.DotNetBar.Controls.CircularProgress cpc_ProgressSource;
    private DevComponents.DotNetBar.Controls.CircularProgress cpc_Media;
    private DevComponents.DotNetBar.Controls.CircularProgress cpc_Smear;
    private DevComponents.DotNetBar.Controls.CircularProgress cpc_MicSense;
    private DevComponents.DotNetBar.Controls.CircularProgress cbc_ProgressMicCodes;
    private DevComponents.DotNetBar.Controls.CircularProgress cpc_Antibiotic;
    private DevComponents.DotNetBar.Controls.CircularProgress cpc_ProgressOrganism;
    private DevComponents.DotNetBar.Controls.CircularProgress cpc_ProgressOrgClass;

    // Current selected items in grid list
    MicroSourceDto? m_CurrentSourceDto;
    C1.Win.C1FlexGrid.CellStyle? csSelected;
    C1.Win.C1FlexGrid.CellStyle? csNotSelected;
    private int m_CurrentSourceRow = -1;
    MicroAntibioticDto? m_CurrentAntibioticDto;
    private int m_CurrentAntibioticRow = -1;
    MicroOrgClassDto? m_CurrentClassDto;
    private int m_CurrentClassRow = -1;
    MicroOrganismDto? m_CurrentOrganismDto;
    private int m_CurrentOrganismRow = -1;
    MicroMediaDto? m_CurrentMediaDto;
    private int m_CurrentMediaRow = -1;
    MicroMicCodeDto? m_CurrentMicCodeDto;
    private int m_CurrentMicCodeRow = -1;
    MicroMicSenseDto? m_CurrentMicSenseDto;
    private int m_CurrentMicSenseRow = -1;
    MicroSmearDto? m_CurrentSmearDto;
    private int m_CurrentSmearRow = -1;
    }
