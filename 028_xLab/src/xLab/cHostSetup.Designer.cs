using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;

namespace xLab
{
    /// <summary>
    /// The layout of the host setup screen: the host list, the host's message parameters (inbound
    /// and outbound attributes, connection, defaults) and one translation grid per code table.
    /// </summary>
    partial class cHostSetup
    {
        private System.ComponentModel.IContainer components = null;

        private MenuStrip menuStrip1 = new MenuStrip();
        private ToolStripMenuItem saveToolStripMenuItem = new ToolStripMenuItem("Save");
        private ComboBox cb_hosts = new ComboBox();
        private Button btn_removeHost = new Button();
        private TabControl tabControl1 = new TabControl();
        private TabPage Tab_Translation = new TabPage("Parameters");
        private GroupBox gb_LocalParameters = new GroupBox();
        private GroupBox gb_InBound = new GroupBox();
        private GroupBox gb_OutBound = new GroupBox();
        private GroupBox gb_FileIO = new GroupBox();
        private GroupBox gb_Socket = new GroupBox();
        private FolderBrowserDialog fb = new FolderBrowserDialog();

        private TextBox tb_Encoding = new TextBox(), tb_SendingApp = new TextBox(), tb_SendingFacility = new TextBox(),
            tb_ReceivingApp = new TextBox(), tb_ReceivingFacility = new TextBox(), tb_Path = new TextBox(), tb_Name = new TextBox(),
            tb_Extension = new TextBox(), tb_IP = new TextBox(), tb_Port = new TextBox(), tb_AccountNo = new TextBox(),
            tb_VerifLastName = new TextBox(), tb_VerifFirstName = new TextBox();
        private MaskedTextBox mtb_IP = new MaskedTextBox("990.990.990.990");
        private Button btn_OutBrowse = new Button();
        private RadioButton rb_Production = new RadioButton(), rb_Test = new RadioButton(),
            rb_CollDT = new RadioButton(), rb_CollAll = new RadioButton(), rb_CollNever = new RadioButton(),
            rb_eLabelAlways = new RadioButton(), rb_eLabelCollected = new RadioButton(),
            rb_AllORC = new RadioButton(), rb_NoORC = new RadioButton(), rb_OneOrc = new RadioButton(),
            rb_FacilityInZPS = new RadioButton(), rb_FacilityInOBX = new RadioButton(), rb_FacilityNone = new RadioButton(),
            rb_Guid = new RadioButton();
        private CheckBox ckb_RequireAck = new CheckBox(), ckb_Qualitative = new CheckBox(), ckb_Quantative = new CheckBox(),
            ckb_MismatchDOB = new CheckBox(), ckb_MissMatchName = new CheckBox(), ckb_MismatchLog = new CheckBox(),
            ckb_eAddICD = new CheckBox(), ckb_LogTestCodes = new CheckBox(), ckb_Accession = new CheckBox(),
            ckb_SendPanels = new CheckBox(), ckb_IncludePanelTest = new CheckBox(), ckb_PDF = new CheckBox(),
            ckb_NoLimitZEF = new CheckBox(), ckb_SendInsInfo = new CheckBox(), ckb_CollateOnFiller = new CheckBox(),
            ckb_DG1FollowsPV1 = new CheckBox();
        private ComboBox cb_ConnectionType = new ComboBox(), cb_NameType = new ComboBox(), cb_ExtensionType = new ComboBox(),
            cb_LabelPrinter = new ComboBox(), cb_VerifDOB = new ComboBox(), cb_OrderDT = new ComboBox(), cb_OrderBy = new ComboBox(),
            cb_ReceivedDT = new ComboBox(), cb_ReceivedBy = new ComboBox(), cb_CollectedDT = new ComboBox(),
            cb_CollectedBy = new ComboBox(), cb_PatientClass = new ComboBox(), cb_PatientLocation = new ComboBox(),
            cb_SampleLocation = new ComboBox(), cb_CopyTechCodes = new ComboBox();
        private C1FlexGrid fg_Tests = new C1FlexGrid(), fg_Panels = new C1FlexGrid(), fg_Results = new C1FlexGrid(),
            fg_Doctors = new C1FlexGrid(), fg_Locations = new C1FlexGrid(), fg_Races = new C1FlexGrid(),
            fg_Relationships = new C1FlexGrid(), fg_TechCodes = new C1FlexGrid();

        /// <summary>Puts a control (with a label before it when the label text is given) into its container.</summary>
        private static void place(Control parent_, Control control_, string name_, string label_, int x_, int y_, int width_ = 120)
        {
            if (label_ != null)
                parent_.Controls.Add(new Label { Text = label_, Location = new Point(x_, y_ + 3), AutoSize = true });
            control_.Name = name_;
            control_.Location = new Point(label_ == null ? x_ : x_ + 115, y_);
            control_.Width = width_;
            parent_.Controls.Add(control_);
        }

        /// <summary>Check boxes and radio buttons one under the other, each with its text.</summary>
        private static void column(Control parent_, int x_, int y_, params (ButtonBase button, string name, string text)[] buttons_)
        {
            foreach (var b in buttons_)
            {
                b.button.Text = b.text;
                place(parent_, b.button, b.name, null, x_, y_, 220);
                y_ += 22;
            }
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();
            this.menuStrip1.Name = "menuStrip1";
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            this.menuStrip1.Items.Add(this.saveToolStripMenuItem);
            this.Controls.Add(this.menuStrip1);
            place(this, this.cb_hosts, "cb_hosts", "Host", 10, 32, 200);
            this.cb_hosts.KeyPress += new KeyPressEventHandler(this.Cbo_KeyPress);
            this.cb_hosts.SelectedIndexChanged += new System.EventHandler(this.cb_hosts_SelectedIndexChanged);
            this.btn_removeHost.Text = "Remove Host";
            place(this, this.btn_removeHost, "btn_removeHost", null, 340, 30, 100);
            this.btn_removeHost.Click += new System.EventHandler(this.btn_removeHost_Click);

            // Parameters tab: the message header, connection and defaults (local), what comes in
            // and what goes out.
            this.gb_LocalParameters.Text = "Local Parameters";
            this.gb_LocalParameters.SetBounds(5, 5, 330, 560);
            place(this.gb_LocalParameters, this.tb_Encoding, "tb_Encoding", "Encoding", 10, 20);
            place(this.gb_LocalParameters, this.tb_SendingApp, "tb_SendingApp", "Sending App", 10, 46);
            place(this.gb_LocalParameters, this.tb_SendingFacility, "tb_SendingFacility", "Sending Facility", 10, 72);
            place(this.gb_LocalParameters, this.tb_ReceivingApp, "tb_ReceivingApp", "Receiving App", 10, 98);
            place(this.gb_LocalParameters, this.tb_ReceivingFacility, "tb_ReceivingFacility", "Receiving Facility", 10, 124);
            var mode = new Panel { Location = new Point(10, 150), Size = new Size(300, 22) };
            this.rb_Production.Text = "Production";
            place(mode, this.rb_Production, "rb_Production", null, 0, 0, 100);
            this.rb_Test.Text = "Test";
            place(mode, this.rb_Test, "rb_Test", null, 115, 0, 100);
            this.gb_LocalParameters.Controls.Add(mode);
            column(this.gb_LocalParameters, 10, 174, (this.ckb_RequireAck, "ckb_RequireAck", "Require Acknowledgement"));
            place(this.gb_LocalParameters, this.cb_ConnectionType, "cb_ConnectionType", "Connection", 10, 200);
            this.cb_ConnectionType.Items.AddRange(new object[] { "Connection Detail", "File IO", "Socket IO" });
            this.cb_ConnectionType.SelectedIndexChanged += new System.EventHandler(this.cb_ConnectionType_SelectedIndexChanged);
            this.gb_FileIO.Text = "File IO";
            this.gb_FileIO.SetBounds(10, 226, 310, 110);
            place(this.gb_FileIO, this.tb_Path, "tb_Path", "Path", 5, 18, 140);
            this.btn_OutBrowse.Text = "...";
            place(this.gb_FileIO, this.btn_OutBrowse, "btn_OutBrowse", null, 262, 17, 30);
            this.btn_OutBrowse.Click += new System.EventHandler(this.btn_OutBrowse_Click);
            foreach (ComboBox cb in new[] { this.cb_NameType, this.cb_ExtensionType })
                cb.Items.AddRange(new object[] { "Not Applicable", "Append", "Add Date", "Add Date Time" });
            place(this.gb_FileIO, this.cb_NameType, "cb_NameType", "File Name", 5, 44, 90);
            place(this.gb_FileIO, this.tb_Name, "tb_Name", null, 215, 44, 80);
            this.cb_NameType.SelectedIndexChanged += new System.EventHandler(this.cb_NameType_SelectedIndexChanged);
            place(this.gb_FileIO, this.cb_ExtensionType, "cb_ExtensionType", "Extension", 5, 70, 90);
            place(this.gb_FileIO, this.tb_Extension, "tb_Extension", null, 215, 70, 80);
            this.cb_ExtensionType.SelectedIndexChanged += new System.EventHandler(this.cb_ExtensionType_SelectedIndexChanged);
            this.gb_Socket.Text = "Socket IO";
            this.gb_Socket.SetBounds(10, 226, 310, 110);
            // The address is typed, checked and saved in tb_IP; the masked box stays hidden.
            place(this.gb_Socket, this.mtb_IP, "mtb_IP", null, 5, 44);
            this.mtb_IP.Visible = false;
            place(this.gb_Socket, this.tb_IP, "tb_IP", "IP Address", 5, 18);
            place(this.gb_Socket, this.tb_Port, "tb_Port", "Port", 5, 70, 60);
            this.tb_Port.KeyDown += new KeyEventHandler(this.numericTextBox_KeyDown);
            this.gb_FileIO.Visible = this.gb_Socket.Visible = false;
            this.gb_LocalParameters.Controls.AddRange(new Control[] { this.gb_FileIO, this.gb_Socket });
            place(this.gb_LocalParameters, this.cb_LabelPrinter, "cb_LabelPrinter", "Label Printer", 10, 345, 180);
            place(this.gb_LocalParameters, this.tb_AccountNo, "tb_AccountNo", "Account Number", 10, 371);
            foreach (ComboBox cb in new[] { this.cb_OrderDT, this.cb_ReceivedDT, this.cb_CollectedDT })
                cb.Items.AddRange(new object[] { "None", "Now", "Use Host" });
            place(this.gb_LocalParameters, this.cb_OrderDT, "cb_OrderDT", "Order Date", 10, 397);
            place(this.gb_LocalParameters, this.cb_OrderBy, "cb_OrderBy", "Order By", 10, 423);
            place(this.gb_LocalParameters, this.cb_ReceivedDT, "cb_ReceivedDT", "Received Date", 10, 449);
            place(this.gb_LocalParameters, this.cb_ReceivedBy, "cb_ReceivedBy", "Received By", 10, 475);
            place(this.gb_LocalParameters, this.cb_CollectedDT, "cb_CollectedDT", "Collected Date", 10, 501);
            place(this.gb_LocalParameters, this.cb_CollectedBy, "cb_CollectedBy", "Collected By", 10, 527);

            this.gb_InBound.Text = "Inbound";
            this.gb_InBound.SetBounds(340, 5, 300, 560);
            column(this.gb_InBound, 10, 20, (this.ckb_MissMatchName, "ckb_MissMatchName", "Name mismatch: do not process"),
                (this.ckb_MismatchDOB, "ckb_MismatchDOB", "DOB mismatch: do not process"),
                (this.ckb_MismatchLog, "ckb_MismatchLog", "Log mismatches"),
                (this.ckb_LogTestCodes, "ckb_LogTestCodes", "Log mismatched test codes"),
                (this.ckb_eAddICD, "ckb_eAddICD", "Add ICD codes"),
                (this.ckb_Accession, "ckb_Accession", "Accession as specimen number"));
            this.cb_VerifDOB.Items.AddRange(new object[] { "Any one field", "All fields" });
            place(this.gb_InBound, this.cb_VerifDOB, "cb_VerifDOB", "Patient match", 10, 156, 110);
            place(this.gb_InBound, this.tb_VerifLastName, "tb_VerifLastName", "Last name chars", 10, 182, 40);
            place(this.gb_InBound, this.tb_VerifFirstName, "tb_VerifFirstName", "First name chars", 10, 208, 40);
            var collect = new Panel { Location = new Point(10, 234), Size = new Size(280, 68) };
            column(collect, 0, 0, (this.rb_CollDT, "rb_CollDT", "Send collection date"),
                (this.rb_CollAll, "rb_CollAll", "Collection date for all AOEs"),
                (this.rb_CollNever, "rb_CollNever", "Never send collection date"));
            var eLabel = new Panel { Location = new Point(10, 306), Size = new Size(280, 46) };
            column(eLabel, 0, 0, (this.rb_eLabelAlways, "rb_eLabelAlways", "eLabels always"),
                (this.rb_eLabelCollected, "rb_eLabelCollected", "eLabels when collected"));
            this.gb_InBound.Controls.AddRange(new Control[] { collect, eLabel });
            place(this.gb_InBound, this.cb_PatientClass, "cb_PatientClass", "Patient Class", 10, 360);
            place(this.gb_InBound, this.cb_PatientLocation, "cb_PatientLocation", "Patient Location", 10, 386);
            place(this.gb_InBound, this.cb_SampleLocation, "cb_SampleLocation", "Sample Location", 10, 412);

            this.gb_OutBound.Text = "Outbound";
            this.gb_OutBound.SetBounds(645, 5, 300, 560);
            column(this.gb_OutBound, 10, 20, (this.ckb_Qualitative, "ckb_Qualitative", "Send qualitative results"),
                (this.ckb_Quantative, "ckb_Quantative", "Send quantitative results"),
                (this.ckb_SendPanels, "ckb_SendPanels", "Send panels"),
                (this.ckb_IncludePanelTest, "ckb_IncludePanelTest", "Include the panels' tests"),
                (this.ckb_PDF, "ckb_PDF", "Z-segment to a report file"),
                (this.ckb_NoLimitZEF, "ckb_NoLimitZEF", "Units not cut to 20 characters"),
                (this.ckb_SendInsInfo, "ckb_SendInsInfo", "Send insurance"),
                (this.ckb_CollateOnFiller, "ckb_CollateOnFiller", "Collate on filler number"),
                (this.ckb_DG1FollowsPV1, "ckb_DG1FollowsPV1", "DG1 follows PV1"));
            this.ckb_SendPanels.CheckedChanged += new System.EventHandler(this.ckb_SendPanels_CheckedChanged);
            this.ckb_IncludePanelTest.CheckedChanged += new System.EventHandler(this.ckb_IncludePanelTest_CheckedChanged);
            var orc = new Panel { Location = new Point(10, 222), Size = new Size(280, 68) };
            column(orc, 0, 0, (this.rb_AllORC, "rb_AllORC", "All ORC segments"), (this.rb_NoORC, "rb_NoORC", "No ORC segments"),
                (this.rb_OneOrc, "rb_OneOrc", "One ORC segment"));
            var facility = new Panel { Location = new Point(10, 294), Size = new Size(280, 68) };
            column(facility, 0, 0, (this.rb_FacilityInZPS, "rb_FacilityInZPS", "Facility in ZEF"),
                (this.rb_FacilityInOBX, "rb_FacilityInOBX", "Facility in OBX"), (this.rb_FacilityNone, "rb_FacilityNone", "No facility"));
            var guid = new Panel { Location = new Point(10, 366), Size = new Size(280, 22) };
            column(guid, 0, 0, (this.rb_Guid, "rb_Guid", "GUIDs as control ids"));
            this.gb_OutBound.Controls.AddRange(new Control[] { orc, facility, guid });
            this.Tab_Translation.Name = "Tab_Translation";
            this.Tab_Translation.Controls.AddRange(new Control[] { this.gb_LocalParameters, this.gb_InBound, this.gb_OutBound });

            // One tab per code table: the lab's code beside the host's code.
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SetBounds(10, 60, 960, 600);
            this.tabControl1.TabPages.Add(this.Tab_Translation);
            foreach (var (grid, name, text) in new[] { (this.fg_Tests, "tests", "Tests"), (this.fg_Panels, "panels", "Panels"),
                (this.fg_Results, "results", "Results"), (this.fg_Doctors, "doctors", "Physicians"), (this.fg_Locations, "locations", "Locations"),
                (this.fg_Races, "races", "Races"), (this.fg_Relationships, "relationships", "Relationships"), (this.fg_TechCodes, "TechCodes", "Tech Codes") })
            {
                var tab = new TabPage(text) { Name = "tab_" + name };
                grid.Name = "fg_" + name.Substring(0, 1).ToUpper() + name.Substring(1);
                grid.SetBounds(5, 35, 600, 520);
                grid.AfterEdit += new RowColEventHandler(this.fg_afteredit);
                tab.Controls.Add(grid);
                this.tabControl1.TabPages.Add(tab);
            }
            this.fg_TechCodes.Parent.Controls.Add(new Label { Text = "Copy codes from", Location = new Point(5, 10), AutoSize = true });
            place(this.fg_TechCodes.Parent, this.cb_CopyTechCodes, "cb_CopyTechCodes", null, 120, 7, 200);
            this.cb_CopyTechCodes.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cb_CopyTechCodes.SelectedIndexChanged += new System.EventHandler(this.cb_CopyTechCodes_SelectedIndexChanged);
            this.tabControl1.Selecting += new TabControlCancelEventHandler(this.tabControl1_Selecting);
            this.tabControl1.Visible = false;
            this.Controls.Add(this.tabControl1);
            this.Name = "cHostSetup";
            this.Size = new Size(980, 680);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
