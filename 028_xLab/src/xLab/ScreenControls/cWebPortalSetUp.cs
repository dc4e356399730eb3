/*
 * Sets up the web portal administration screen and the handlers behind its facility, client and
 * copy-from-facility selectors. InitControl runs first: it decides whether the screen is usable
 * from the web_portal parameters and the database schema, then loads the logo, tagline and ad
 * text. It then fills the user, location and facility combos, builds the client grid styles and
 * the map of default-value list fillers. The shared initialize flag stays true while InitControl
 * runs, so the three selection handlers return early while their combos are being filled. After
 * setup, choosing a facility toggles the client area. Choosing a client copies that client's
 * compendium into the current client, and choosing a copy-from facility reorders the current
 * compendium to match that facility's test order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using System.Drawing;
using System.Linq;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xWidgets;
using CommonLib;
using MakarovDev.ExpandCollapsePanel;
using xLab.Common;
using xLab.Common.WebPortalAccess;
using WebPortal.Types;
using xLabShared;
using RegistrationCore.xLab;
using xLab.Enums;

namespace xLab.ScreenControls
{
    public partial class cWebPortalSetUp : System.Windows.Forms.UserControl, IControlInit
    {
        private OpenFileDialog fLogo = new OpenFileDialog();
        private List<PortalClientDto> xPortalClients;
        private PortalClientDto m_currentPortalClient;
        private int currentClientRow = -1;
        private PortalClientsDto m_CurrentPortal;
        private WebPortalUser m_CurrentUser;
        /// <summary>
        /// Target box for the portal logo: InitControl passes it to ScaleImage before showing the
        /// logo in pb_logo.
        /// </summary>
        private Size imageSize = new System.Drawing.Size(192, 96);
        /// <summary>
        /// Read from the "licenses" web_portal parameter in InitControl; New Client is enabled only
        /// when this is above zero.
        /// </summary>
        private int m_WebLicenseCount = 0;  // number of licenses remaining.
        /// <summary>
        /// Set true only after the logo, tagline and ad text load without an exception; InitControl
        /// fills the combos, grid styles and location list only when it is true.
        /// </summary>
        private bool hasPortal = false;  // has portal been setup yet?
        private Guid currentClientUid;   // current guid/uid selected.
        private Guid currentServerUid;
        private DateTime licenseExp;
        private string filterICD9 = String.Empty;
        private string sICD = String.Empty;
        private List<xLab.Common.PortalCompendiumDto> m_CurrentCompendium = new List<PortalCompendiumDto>();
        private int m_FgRequestRowCount = 16;
        private List<xLab.Common.xPortalRequiredDefaults> clientDefaults = new List<xPortalRequiredDefaults>();
        private string filterxPortalRequired = String.Empty;
        private xParamDictionary m_WebParams = new xParamDictionary();
        private List<xLab.Common.xPortalICD> listOfIcds = new List<xLab.Common.xPortalICD>();
        private DeviceDto currentxPortalDevice;
        private HostDto currentxPortalHost;
        private bool xPortalChanged = false;
        /// <summary>
        /// Keyed by field name; each function clears the given ListBox and refills it with that
        /// field's allowed default choices, always starting with "&lt;None&gt;", then returns true.
        /// Built at the end of InitControl.
        /// </summary>
        private Dictionary<string, Func<cWebPortalSetUp, ListBox, bool>> m_FuncMap;
        /// <summary>
        /// Stream returned by PortalCustomerModel.GetLogoBig; an Image created with
        /// Image.FromStream needs its stream to stay open for the image's lifetime, so it is held
        /// in a field.
        /// </summary>
        MemoryStream m_LogoMs;
        /// <summary>
        /// Colours are kept as HTML hex strings rather than Color values.
        /// </summary>
        private string HeaderBackground = "#3d509a";
        private string FooterBackground = "#242424";
        private DataTable dtICD9;
        private DataSet dsICD9;
        private DataViewManager dvmICD;
        /// <summary>
        /// While true, all three SelectedIndexChanged handlers return at once. InitControl sets it
        /// at the start and clears it only at the very end, so every early return leaves it true
        /// and the handlers stay inactive.
        /// </summary>
        private bool initialize = true;

        /// <summary>
        /// Maps each landing page name shown to the user to its portal route; the "&lt;Select&gt;"
        /// entry carries no route.
        /// </summary>
        private Dictionary<string, string> m_LandingPage = new Dictionary<string, string> { { "<Select>", "" }, { "Dashboard", "/portal/dashboard" }, { "In Box", "/portal/inbox" }, { "Order Entry", "/portal/orders" }, {  "Collections", "/portal/collections" } };

        // begin data for xPortal License management. // 
        private xPortalLicense licenseData;
        // end data for xPortal License Management. // 
        private DataTable dtAllTests = new DataTable();     // Holds all Tests for setup
        private DataSet dsxPortalRequired = new DataSet();       // xPortal Requirements
        private DataTable dtDefault = new DataTable();      // Holds site defaults
        /// <summary>
        /// Set to -3 for super users and to the logged-in user's facility otherwise.
        /// </summary>
        private int m_Defaultsfacility = -1;                // facility to use for defaults for logged in users
        /// <summary>
        /// Null for super users until a facility is picked in gcb_Faciilities;
        /// Gcb_Faciilities_SelectedIndexChanged sets or clears it.
        /// </summary>
        private int? m_facility = null;                        // selected facility
        private bool m_HostDateChanged = false;             // True if Host changed date on the client tab
        private int requiredSelectedRow = -1;               // currentrow on the requred grid.
        private int m_UsedLicenses = 0;
        List<PortalPhysiciansDto> listOfPhysicians;

        /// <summary>
        /// Filled in InitControl with the four expand/collapse panels so they can be collapsed
        /// together.
        /// </summary>
        private readonly List<MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel> _panelsList = new List<MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel>();

        /// <summary>
        /// Created on the client grid in InitControl, and only when hasPortal is true.
        /// </summary>
        C1.Win.C1FlexGrid.CellStyle csSelected;
        C1.Win.C1FlexGrid.CellStyle csNotSelected;

        private System.ComponentModel.IContainer components;
        private TabControl tctrl_Client;
        private TabPage tab_ClientInfo;
        private MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel xcp_SiteProperties;
        private TabPage tab_TestSelection;
        private TextBox tb_TestName;
        private TextBox tb_currentTest;
        private Label lbl_Warning;
        private Label lbl_instruction;
        private ListBox lb_Tests;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Request;
        private TabPage tab_Attributes;
        private GroupBox gb_defaultParam;
        private ComboBox cb_CollectedBy;
        private ComboBox cb_CollectedDT;
        private ComboBox cb_ReceivedBy;
        private ComboBox cb_ReceivedDT;
        private ComboBox cb_OrderBy;
        private ComboBox cb_OrderDT;
        private Label label31;
        private Label label32;
        private Label label33;
        private Label label34;
        private Label label35;
        private Label label36;
        private GroupBox gb_InBound;
        private GroupBox groupBox6;
        private RadioButton rb_CollNever;
        private RadioButton rb_CollDT;
        private RadioButton rb_CollAll;
        private CheckBox ckb_Accession;
        private GroupBox groupBox3;
        private Label label27;
        private ComboBox cb_LabelPrinter;
        private RadioButton rb_eLabelCollected;
        private RadioButton rb_eLabelAlways;
        private CheckBox ckb_eAddICD;
        private CheckBox ckb_LogTestCodes;
        private GroupBox groupBox2;
        private ComboBox cb_VerifDOB;
        private TextBox tb_VerifFirstName;
        private TextBox tb_VerifLastName;
        private Label label28;
        private Label label29;
        private Label label30;
        private GroupBox groupBox4;
        private CheckBox ckb_MismatchLog;
        private CheckBox ckb_MismatchDOB;
        private CheckBox ckb_MissMatchName;
        private Button btn_NewClient;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_xPortalClient;
        private TextBox tb_ClientId;
        private MaskedTextBox mtb_ClientZip;
        private TextBox tb_ClientState;
        private TextBox tb_ClientCity;
        private TextBox tb_ClientAddr2;
        private TextBox tb_ClientAddr1;
        private TextBox tb_ClientName;
        private MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel xcp_AuthorizedPhysicians;
        private Label label1;
        private Label label2;
        private Label label3;
        private Label label4;
        private Label label5;
        private Label label6;
        private Label label7;
        private xWidgets.AddRemoveItems ar_Physicians;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem helpF1ToolStripMenuItem1;
        private FolderBrowserDialog folderBrowserDialog1;
        private ErrorProvider err;
        private Label lbl_NoxPortal;
        private MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel xcp_License;
        private TextBox tb_ClientUID;
        private Label label47;
        private TextBox tb_LicenseKey;
        private Label label26;
        private Button btn_PurchaseLicense;
        private MakarovDev.ExpandCollapsePanel.ExpandCollapsePanel expandCollapsePanel1;
        private MakarovDev.ExpandCollapsePanel.AdvancedFlowLayoutPanel advancedFlowLayoutPanel1;
        private Button btn_CLientSave;
        private TabPage tab_ICD;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ICDTo;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_icd;
        private TextBox tb_SelectICD;
        private TabPage tab_Required;
        private RadioButton rb_Sample;
        private RadioButton rb_Insurance;
        private RadioButton rb_Encounter;
        private RadioButton rb_Demographics;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Required;
        private GroupBox gb_Default;
        private ListBox lb_defaults;
        private xWidgets.AddRemoveItems ar_Icds;
        private Button btn_SelectIcdAll;
        private Label label9;
        private TabPage tab_WPLook;
        private Button btn_LogoBrowse;
        private TextBox tb_LogoPath;
        private Label label10;
        private PictureBox pb_logo;
        private GroupBox gb_LoginContent;
        private RichTextBox rtb_Content;
        private Label label16;
        private GroupBox gb_Header;
        private Button btn_SaveUpdate;
        private RichTextBox rtb_Header;
        private Label lbl_MWPL;
        private Button btn_HeaderBackground;
        private TextBox tb_HeaderBackground;
        private Label label11;
        private Button btn_FooterBackground;
        private TextBox tb_FooterBackground;
        private Label label12;
        private Button btn_DeleteClient;
        private Label lbl_SaveComplete;
        private ToolTip tt;
        private Label label8;
        private xWidgets.LocationComboBoxEx lcb_Loc;
        private Label label13;
        private GroupBox gb_HostArrtibutes;
        private CheckBox ckb_HostAll;
        private ProgressBar pb_Host;
        private Label label15;
        private DateTimePicker dtp_Host;
        private CheckBox ckb_HostInterim;
        private CheckBox ckb_HostFinal;
        private CheckBox ckb_HostAuto;
        private Button btn_NewLocation;
        private xWidgets.GenericComboBoxEx gcb_Faciilities;
        private Label lbl_Facility;
        private Label label14;
        private TextBox tb_IcdNameFilter;
        private Label label18;
        private Label label17;
        private Label label19;
        private xWidgets.GenericComboBoxEx gcb_Clients;
        private xWidgets.numericTextBox ntb_LocationId;
        private TabPage tab_LoginCreds;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_LogInCreds;
        private GroupBox gb_UserCred;
        private TextBox tb_User_Pw;
        private TextBox tb_UserFname;
        private Button btn_CredsSave;
        private Label label23;
        private Label label22;
        private Label label21;
        private Label label20;
        private TextBox tb_User_PwConfirm;
        private TextBox tb_User_Login;
        private TextBox tb_UserCode;
        private Label label25;
        private TextBox tb_UserLname;
        private Label label24;
        private xWidgets.ListBoxAdvEx lba_Access;
        private DevComponents.DotNetBar.ListBoxItem Orders;
        private DevComponents.DotNetBar.ListBoxItem Collections;
        private DevComponents.DotNetBar.ListBoxItem InBox;
        private DevComponents.DotNetBar.ListBoxItem Dashboard;
        private DevComponents.DotNetBar.ListBoxItem Admin;
        private DevComponents.DotNetBar.ListBoxItem AdminUsers;
        private DevComponents.DotNetBar.ListBoxItem AdminPhysicians;
        private DevComponents.DotNetBar.ListBoxItem AdminSystemSettings;
        private ComboBox cb_LandingPage;
        private Label label38;
        private Label label37;
        private Button btn_NewUser;
        private xWidgets.GenericComboBoxEx gcb_CopyFromFacility;
        private Label label39;


        public cWebPortalSetUp()
        {
            InitializeComponent();
        }

        #region CommonLib.IControlInit

        public void InitControl()
        {
            // Raised first so index changes fired while the combos below are filled do not run the
            // selection handlers.
            initialize = true;

            MenuColors.SetScreenToolStrip(menuStrip1);

            gcb_Faciilities.SetComboEx(FacilityModel.MakeCbOptions(null, "", "", "", null), AutoCompleteMode.SuggestAppend);
            // A super user must pick a facility before anything else, so the client tabs, grid and
            // New Client button stay hidden until Gcb_Faciilities_SelectedIndexChanged gets a real
            // selection.
            if (UserModel.IsSuperUser(QSCommonEnv.mUID))
            {
                m_Defaultsfacility = -3;
                m_facility = null;
                lbl_Facility.Visible = true;
                gcb_Faciilities.Visible = true;
                tctrl_Client.Visible = false;
                fg_xPortalClient.Visible = false;
                btn_NewClient.Visible = false;
            }
            else
            {
                // Reads Facility.Value, which throws on a null nullable, so a non-super user is
                // expected to have a facility set.
                m_Defaultsfacility = QSCommonEnv.Facility.Value;
                m_facility = QSCommonEnv.Facility;
                lbl_Facility.Visible = false;
                gcb_Faciilities.Visible = false;
                tctrl_Client.Visible = true;
                fg_xPortalClient.Visible = true;
                btn_NewClient.Visible = true;
                // Detached while the client list is rebuilt and reattached right after, so filling
                // the combo cannot trigger a compendium copy.
                gcb_Clients.SelectedIndexChanged -= Gcb_Clients_SelectedIndexChanged;
                gcb_Clients.SetComboEx(PortalClientModel.MakeCbOptions(null, null, null, null, new List<PortalClientDto>() { PortalClientDto.Select }), AutoCompleteMode.SuggestAppend);
                
                gcb_Clients.SelectedIndexChanged += Gcb_Clients_SelectedIndexChanged;
            }

            // A null facility makes the combo show its Select entry, which is the super user's
            // starting state.
            gcb_Faciilities.Set(m_facility, eBsAdditions.Select);
            // Removing before adding keeps exactly one subscription even when InitControl runs
            // more than once.
            gcb_Faciilities.SelectedIndexChanged -= Gcb_Faciilities_SelectedIndexChanged;
            gcb_Faciilities.SelectedIndexChanged += Gcb_Faciilities_SelectedIndexChanged;
            
            gcb_CopyFromFacility.SelectedIndexChanged -= Gcb_CopyFromFacility_SelectedIndexChanged;
            // Offers Select and Default entries ahead of the real facilities, and is reset to
            // Select before its handler is reattached.
            gcb_CopyFromFacility.SetComboEx(FacilityModel.MakeCbOptions(null, null, null, null, new List<FacilityDto>() { FacilityDto.Select, FacilityDto.Default }), AutoCompleteMode.SuggestAppend);
            gcb_CopyFromFacility.Set(null, eBsAdditions.Select);
            gcb_CopyFromFacility.SelectedIndexChanged += Gcb_CopyFromFacility_SelectedIndexChanged;

            // removed tabpage
            tctrl_Client.TabPages.Remove(tab_Attributes);
            // These two tabs are taken off the tab control, so their controls are never shown on
            // this screen.
            tctrl_Client.TabPages.Remove(tab_LoginCreds);

            m_WebParams = ParamSysModel.FromType("web_portal");

            // A missing web_portal flag counts as "false", which takes the unlicensed branch and
            // returns before any further setup.
            if (m_WebParams.ParamBool("web_portal", "false"))
            {
                try
                {
                    // Without a schema the screen shows the message and stops; initialize stays
                    // true, so the handlers remain inactive.
                    if (DatabaseXML.Schema == null)
                    {
                        lbl_NoxPortal.Text = "Web Portal Client Initialization script missing";
                        lbl_NoxPortal.Visible = true;
                        tctrl_Client.Visible = false;
                        return;
                    }

                    rtb_Header.Clear();
                    rtb_Content.Clear();
                    m_LogoMs = PortalCustomerModel.GetLogoBig();

                    // With no stored logo the picture box keeps whatever image it had.
                    if (m_LogoMs != null)
                    {
                        pb_logo.Image = ScaleImage(Image.FromStream(m_LogoMs), imageSize);
                    }

                    rtb_Header.Text = PortalCustomerModel.GetTagLine();
                    rtb_Content.Text = PortalCustomerModel.GetAdLine();


                    hasPortal = true;

                    tt.SetToolTip(ckb_HostAuto, "Check to have reports automatically sent to this Web Portal when reports are available,\r\nUncheck if you are going to manually send reports.");
                    tt.SetToolTip(ckb_HostFinal, "Check to have Final reports sent (When all tests have been completed.");
                    tt.SetToolTip(ckb_HostInterim, "Check to have reports sent as each test is completed");
                    tt.SetToolTip(dtp_Host, "Samples that were collected on or after the selected date for this Client will\r\nbe sent only.  Samples collected before this date will not be sent to this client.");
                    
                    // A missing "licenses" parameter counts as zero, which disables New Client
                    // below.
                    m_WebLicenseCount = m_WebParams.ParamInt("licenses", "0");
                    lbl_NoxPortal.Text = String.Format("You have {0} Web Portal Client Licenses remaining", m_WebLicenseCount);
                    lbl_NoxPortal.Visible = true;

                    // A new Guid is generated on every InitControl call.
                    licenseData = new xPortalLicense(Guid.NewGuid());

                    // Zero or a negative count both disable the New Client button.
                    if (m_WebLicenseCount > 0)
                    {
                        btn_NewClient.Enabled = true;
                    }
                    else
                    {
                        btn_NewClient.Enabled = false;
                    }

                }
                catch (Exception)
                {
                    // Any exception in the try block ends here, including ones from the tagline,
                    // ad text or license reads, and hides the tabs.
                    lbl_NoxPortal.Text = "An error occurecd reading your Logo";
                    lbl_NoxPortal.Visible = true;
                    tctrl_Client.Visible = false;
                    return;
                }
            }
            else
            {
                lbl_NoxPortal.Text = "This xLab is not licensed for Web Portal, Contact you Sales Representative.";
                lbl_NoxPortal.Visible = true;
                tctrl_Client.Visible = false;
                return;
            }

            // Every panel is collapsed with animation off, then only the first one is expanded
            // again.
            _panelsList.AddRange(new[] { expandCollapsePanel1, xcp_SiteProperties, xcp_License, xcp_AuthorizedPhysicians });

            foreach (var item in _panelsList)
            {
                item.UseAnimation = false;
                item.IsExpanded = false;
            }

            string[] eb = Enum.GetNames(typeof(MakarovDev.ExpandCollapsePanel.ExpandCollapseButton.ExpandButtonStyle));

            expandCollapsePanel1.IsExpanded = true;

            this.BackColor = Color.Transparent;

            xPortalChanged = false;

            setupTestLB();
            // Hidden here whatever the super user branch set earlier; it becomes visible again
            // through the facility handler.
            tctrl_Client.Visible = false;

            if (hasPortal)
            {
                listOfPhysicians = new List<PortalPhysiciansDto>();
                // CollectedBy and OrderBy start with "None" and "Use Host", ReceivedBy with "None"
                // only; each persistent user's code is then appended to all three.
                cb_CollectedBy.Items.Clear();
                cb_CollectedBy.Items.Add("None");
                cb_CollectedBy.Items.Add("Use Host");
                cb_ReceivedBy.Items.Clear();
                cb_ReceivedBy.Items.Add("None");
                cb_OrderBy.Items.Clear();
                cb_OrderBy.Items.Add("None");
                cb_OrderBy.Items.Add("Use Host");
                foreach (UserDto item in xLab.Common.UserModel.Persistent)
                {
                    cb_OrderBy.Items.Add(item.ucode);
                    cb_ReceivedBy.Items.Add(item.ucode);
                    cb_CollectedBy.Items.Add(item.ucode);
                }

                // Two named styles on the client grid: white-on-blue bold for the selected row and
                // black-on-white bold otherwise.
                csSelected = fg_xPortalClient.Styles.Add("Selected");
                csSelected.BackColor = Color.Blue;
                csSelected.ForeColor = Color.White;
                csSelected.Font = new Font(this.Font, FontStyle.Bold);
                csNotSelected = fg_xPortalClient.Styles.Add("NotSelected");
                csNotSelected.BackColor = Color.White;
                csNotSelected.ForeColor = Color.Black;
                csNotSelected.Font = new Font(this.Font, FontStyle.Bold);

                xParamDictionary param = ParamSysModel.FromType("lookup_params");
                string nameField = string.Empty;

                string designatorField = string.Empty;
                string descriptionField = string.Empty;

                if (param.ParamString("locationby", "code") == "name")
                {
                    nameField = "LocationName";
                }
                else
                {
                    nameField = "LocationCode";
                }

                // Detached around SetOptions so loading the location list does not run the
                // location handler.
                lcb_Loc.SelectedIndexChanged -= Lcb_Loc_SelectedIndexChanged;
                lcb_Loc.SetOptions(LocationModel.MakeCbOptions(null, "LocationName", "", "", null, false));
                lcb_Loc.SelectedIndexChanged += Lcb_Loc_SelectedIndexChanged;

                // A new Guid is generated on each initialization.
                currentServerUid = Guid.NewGuid();
                initClientFG();

                tctrl_Client.Visible = false;
                btn_CLientSave.Visible = false;

            }

            initPhysicianItems();

            // The filter is cleared before both grids are set up.
            filterICD9 = string.Empty;
            setupFgTo();
            setupfgICD9();

            // End Initialize //
            m_FuncMap = new Dictionary<string, Func<cWebPortalSetUp, ListBox, bool>>();
            // Each filler ignores the form argument. For example, "pt_mrn" leaves the list as
            // "<None>", "<AUTO>", and the two collected date/time keys leave "<None>", "<Now>".
            m_FuncMap.Add("pt_mrn", (frm_, lb_) =>
            {
                lb_.Items.Clear();
                lb_.Items.Add("<None>");
                lb_.Items.Add("<AUTO>");
                return true;
            });

            m_FuncMap.Add("s_collecteddate", (frm_, lb_) =>
            {
                lb_.Items.Clear();
                lb_.Items.Add("<None>");
                lb_.Items.Add("<Now>");
                return true;
            });

            m_FuncMap.Add("s_collectedtime", (frm_, lb_) =>
            {
                lb_.Items.Clear();
                lb_.Items.Add("<None>");
                lb_.Items.Add("<Now>");
                return true;
            });
            m_FuncMap.Add("s_sid", (frm_, lb_) =>
            {
                lb_.Items.Clear();
                lb_.Items.Add("<None>");
                lb_.Items.Add("<AUTO>");
                return true;
            });
            m_FuncMap.Add("v_id", (frm_, lb_) =>
            {
                lb_.Items.Clear();
                lb_.Items.Add("<None>");
                lb_.Items.Add("<AUTO>");
                return true;
            });
            // Reads all bill types on every call and adds one description per type after "<None>";
            // two types give three items.
            m_FuncMap.Add("v_BillType", (frm_, lb_) =>
            {
                BillingHelper helper = new BillingHelper();
                var listBillType = helper.readBillTypeAll();

                lb_.Items.Clear();
                lb_.Items.Add("<None>");

                foreach (var bt in listBillType)
                {
                    lb_.Items.Add(bt.bt_description);
                }
                return true;
            });
            // Height and weight units are fixed lists, each starting with "<None>".
            m_FuncMap.Add("v_heightunits", (frm_, lb_) =>
            {
                lb_.Items.Clear();
                lb_.Items.Add("<None>");
                lb_.Items.Add("in");
                lb_.Items.Add("ft");
                lb_.Items.Add("m");
                lb_.Items.Add("cm");
                lb_.Items.Add("mm");

                return true;
            });
            m_FuncMap.Add("v_weightunits", (frm_, lb_) =>
            {
                lb_.Items.Clear();
                lb_.Items.Add("<None>");
                lb_.Items.Add("oz");
                lb_.Items.Add("lb");
                lb_.Items.Add("mg");
                lb_.Items.Add("g");
                lb_.Items.Add("kg");

                return true;
            });



            // Reached only when no early return was taken; from here on the selection handlers act
            // on user changes.
            initialize = false;

        }

        /// <summary>
        /// Reorders the current compendium to match another facility's order-entry tests, without
        /// adding or removing entries. Every entry's order is first reset to -1. Each facility test
        /// whose code resolves to a test with a resolvable primary container then sets testid and
        /// order on the first compendium entry with the same ts_code, and a Hidden entry becomes
        /// Inactive. For example, if the facility lists only code A with order 3, entry A gets 3
        /// and all others keep -1.
        /// </summary>
        private void Gcb_CopyFromFacility_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize)
                return;

            int fac = gcb_CopyFromFacility.GetSelected(eBsAdditions.Select);
            // -2 is the value these handlers treat as no real choice, such as the Select entry;
            // nothing is changed in that case.
            if (fac == -2)
                return;

            List<OETestDto> listOfTests = OETestModel.Clone(OETestModel.Read(fac));
            List<PortalCompendiumDto> listOfCompendium = new List<PortalCompendiumDto>();

            // Resetting first marks every test the chosen facility does not list with order -1.
            foreach (var item in m_CurrentCompendium)
            {
                item.order = -1;
            }

            foreach (OETestDto oe in listOfTests)
            {
                TestsDto t = TestModel.FromTcode(oe.xoe_tscode, false);
                if (t != null)
                {
                    ContainerDto r = ContainerModel.FromId(t.ts_primarycontainer);
                    // A test whose primary container does not resolve is skipped, so its
                    // compendium entry keeps order -1.
                    if(r != null)
                    {
                        var pp = m_CurrentCompendium.Find((t_) => t_.ts_code == oe.xoe_tscode);
                        if(pp != null)
                        {
                            pp.testid = t.ts_id.Value;
                            // Reads xoe_order.Value, which throws if the facility row has no
                            // order.
                            pp.order = oe.xoe_order.Value;
                            // Only Hidden changes, to Inactive; Active or Inactive entries keep
                            // their status.
                            if (pp.Status == eStatus.Hidden)
                                pp.Status = eStatus.Inactive;
                        }
                    }
                }
            }

            // The grid is redrawn from the modified list so the new order and statuses are shown.
            PopulateTestRequests(m_CurrentCompendium);
        }


        /// <summary>
        /// Client combobox has changed.
        /// </summary>
        private void Gcb_Clients_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize)
            {
                return;
            }

            // Returns unless a real client is picked; -2 means no choice, and an idx with no
            // matching persistent client also stops here.
            int client = gcb_Clients.GetSelected(eBsAdditions.Select);

            if(client == -2)
            {
                return;
            }
            PortalClientDto portalClientDto = PortalClientModel.Persistent.Find(p => p.idx == client);
            if (portalClientDto == null)
            {
                return;
            }
            List<PortalCompendiumDto> compendium = new List<PortalCompendiumDto>();
            foreach (var item in portalClientDto.Compendium)
            {
                // Each entry is cloned, and the clone gets idx -1 and an emptied clientUid, so the
                // copies carry none of the source client's keys.
                PortalCompendiumDto c = item.Clone(item);
                c.idx = -1;
                c.clientUid = string.Empty;
                compendium.Add(c);
            }

            // Replaces the current client's compendium wholesale with the copies, then redraws the
            // request grid from them.
            m_currentPortalClient.Compendium = compendium;
            PopulateTestRequests(compendium);
        }

        /// <summary>
        /// Change the facility
        /// </summary>
        private void Gcb_Faciilities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize)
                return;

            // With no real facility, the client tabs, grid and New Client button are hidden and
            // m_facility is cleared; a real choice stores its id and shows them again.
            if (gcb_Faciilities.GetSelected(eBsAdditions.Select) == -2)
            {
                tctrl_Client.Visible = false;
                fg_xPortalClient.Visible = false;
                btn_NewClient.Visible = false;
                m_facility = null;
            }
            else
            {
                m_facility = gcb_Faciilities.GetSelected(eBsAdditions.Select);
                tctrl_Client.Visible = true;
                fg_xPortalClient.Visible = true;
                btn_NewClient.Visible = true;
            }
        }
        #endregion

    }
}
