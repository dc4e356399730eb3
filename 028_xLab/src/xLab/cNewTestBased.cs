/*
 * Part of a workstation screen that lists the cups (samples) queued on one workstation in a grid
 * and lets the user filter them, look at their results and send them on. InitControl reads the
 * workstation named by the form argument and creates the helper objects. It fills the sample-type
 * and result-status filter lists, places and hides the side panels, and chooses which menu items
 * to offer from the workstation and instrument settings. It then loads the cups with getCups. Menu
 * items are created once and afterwards only shown or hidden, so each keeps the click handler it
 * was given. The menu handlers read m_Workstation, m_ReferenceLab and wsh, so InitControl must run
 * before any of them is clicked.
 */
using C1.Win.C1FlexGrid;
using CommonLib;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLabShared;
using PatientHelper = xLab.Common.PatientHelper;
using TestHelper = xLabShared.TestHelper;
using DateTimeHandler = xLab.Common.DateTimeHandler;
using FENRILIAMessageType = xLab.Common.FENRILIAMessageType;
using FENRILIAStatus = xLab.Common.FENRILIAStatus;
using FENRILIADirection = xLab.Common.FENRILIADirection;
using FENRILIADataType = xLab.Common.FENRILIADataType;
using WorkstationDownloadType = xLab.Common.WorkstationDownloadType;
using WorkstationRefBy = xLab.Common.WorkstationRefBy;

namespace xLab {
    public partial class cTestBased : System.Windows.Forms.UserControl, IControlInit {
        #region Instance Variable




        /// <summary>
        /// Shared logger; InitControl writes a failed sample-type load to it and carries on instead
        /// of stopping initialisation.
        /// </summary>
        private xLogger logger = xLogger.Instance;

        /// <summary>
        /// Parsed from the form argument in InitControl; LabelPrint_Click uses it to read the
        /// workstation again by id.
        /// </summary>
        private int thisWorkStationId;
        private QcMaterialDto thisQCM;
        private QcCupDto currentQCCup;
        private OutPutDevice outputdevice = null;
        private DataViewManager dvm;
        /// <summary>
        /// Holds -1 until InitControl copies the instrument's device id into it.
        /// </summary>
        private Nullable<int> m_deviceid = -1;
        private WorkstationHelper wsh;
        private PatientHelper ph;
        private TestHelper th;
        private DateTimeHandler dth;
        private UserHelper uh;

        private Functions funcs;
        private WorkstationDto m_Workstation;

        private DataSet dsResults = new DataSet();
        private DataSet dsQCResults = new DataSet();
        private DataSet dsRev;
        private DataSet dsQCCups;
        private CellStyle csAbnormal;
        private CellStyle csCritical;
        private CellStyle csInstError;
        private CellStyle csNormal;
        private CellStyle csResultsIn;
        private CellStyle csVerified;
        private CellStyle csUnmatched;
        private CellStyle csDeleted;
        private CellStyle csSelected;
        private CellStyle csSelectedRun;
        private CellStyle csLocation;
        private CellStyle csTestSelected;
        private CellStyle csTestNotSelected;

        private DataTable dtDisplayCups;
        private DataTable m_dtDisplayCupsClone;
        private List<CupDto> m_CupList;
        private List<CupDto> thisCupList;
        private CupDto m_CurrentCupDto;
        private int m_NewId;

        private int m_fgLocation = -1;
        private List<CALCRESULTS> listofCalcs;
        private ToolStripMenuItem download;
        private ToolStripMenuItem generate;
        private ToolStripMenuItem LabelPrint;
        private List<DResultDto> m_Criticals = new List<DResultDto>();
        private List<TestsForCr> m_crTestList = new List<TestsForCr>();
        private bool m_HasReferenceLab;
        private ReferenceLabDto m_ReferenceLab;
        private Boolean m_HasDownload;
        private ToolStripMenuItem Upload;
        private ToolStripMenuItem ToInstrument;
        private ToolStripMenuItem ToReferenceLab;
        private PatientDto m_PatientDto;
        private VisitDto m_VisitDto;
        private SampleDto m_PreviousResults;
        private FacilityDto m_FacilityDto;
        private SampleDto m_SampleDto;
        private LockingDto sLock;

        private int currentCupRow;
        private int currentResultRow;
        private int currentResultCol;

        private int firstCupRow;
        private int lastCupRow;

        private int currentQCCupRow;
        private int firstQCCupRow;
        private int lastQCCupRow;

        private int selectedRun;
        private bool lbTestInitialize = true;
        private bool commentChanged = false;
        private bool m_TestCkbNoFire = false;

        /// <summary>
        /// Filter text pieces, each starting empty so that no filter applies until the user picks
        /// an entry.
        /// </summary>
        private string resCompositFilter = string.Empty;
        private string sampleTypeFilter = string.Empty;
        private string testfilter = string.Empty;
        private DateTime selected_dtRun;
        private System.Collections.ArrayList _al = new System.Collections.ArrayList();

        /// <summary>
        /// True from construction until InitControl has finished its layout; it is cleared just
        /// before getCups, so the cup load runs with the flag already false.
        /// </summary>
        private Boolean initializing = true;

        private TabPage currentTab = null;

        private bool cupResultsChanged;
        private bool QCcupResultsChanged;
        private bool ignoreEnterCell;
        private bool ignoreResultCommentLeave;

        /// <summary>
        /// -1 means no QC result cell is current yet.
        /// </summary>
        private int currentQCResultRow = -1;
        private int currentQCResultCol = -1;

        private List<string> m_Composits = new List<string>();

        private IContainer components;
        private TextBox tb_currentContainer;
        private Button btn_Next;
        private Button btn_Previous;
        private Button btn_Back;
        private ListBox lb_Tests;
        private ListBox lb_SampleType;
        private ListBox lb_rescomposit;
        private C1FlexGrid fg_Results;
        private C1FlexGrid fg_SampleList;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private Button btn_ValidateAll;
        private Button btn_SaveCupResults;
        private Label lbl_WorklistInfo;
        private TabControl tab_Control;
        private TabPage Tab_Patient;
        private TabPage tab_QC;
        private Button btn_AddControl;
        private Label lbl_QCMExp;
        private Label lbl_QCMLot;
        private Label lbl_QCMName;
        private C1FlexGrid fg_QCResults;
        private GroupBox gb_currentControl;
        private Label label3;
        private Label label2;
        private Label label1;
        private C1FlexGrid fg_QCCups;
        private Label lbl_QCRError;
        private GroupBox gb_Alpha;
        private C1FlexGrid fg_Alpha;
        private GroupBox gb_Textural;
        private RichTextBox rtb_Textural;
        private GroupBox gb_PDF;
        private GroupBox gb_Image;
        private ToolStripMenuItem printToolStripMenuItem;
        private Label label4;
        private GroupBox gb_ResultCmt;
        private ToolStripMenuItem helpF1ToolStripMenuItem1;
        private TextBox tb_CurrentPatient;
        private GroupBox gb_Doctors;
        private Label label8;
        private Label label7;
        private TextBox tb_oPhone;
        private TextBox tb_oDoctor;
        private Label label6;
        private TextBox tb_pPhone;
        private TextBox tb_pDoctor;
        private Label label5;
        private Button btn_SelectReRun;
        private C1FlexGrid fg_ReRun;
        private Button btn_ChangeOutput;
        private Label label16;
        private TextBox tb_currentPrinter;
        private Button btn_Match;
        private Button btn_DeleteCup;
        private TextBox tb_Downloading;
        private ToolStripMenuItem lookUpF3ToolStripMenuItem;
        private GroupBox gb_qcComment;
        private RichTextBox rtb_qcComment;
        private GroupBox gb_Medications;
        private C1FlexGrid fg_Medications;
        private GroupBox gb_Screens;
        private C1FlexGrid fg_Screens;
        private CheckBox ckb_ShowMedications;
        private CheckBox ckb_SHowScreenResults;
        private Label lbl_NoMeds;
        private Label lbl_NoScreen;
        private DevComponents.DotNetBar.ListBoxAdv lb_SelectStatus;
        private Button btn_BatchVerify;
        private Label lbl_QualifyCupList;
        private GroupBox gb_BatchProgress;
        private RichTextBox rtb_ResultCmt;
        private RichTextBox rtb_BatchProgress;
        private Button btn_BatchOk;
        private Label label9;
        private TextBox tb_Container;
        private Button btn_CallCriticals;
        private CheckBox ckb_Preliminary;
        private GroupBox gb_Tests;
        private C1FlexGrid fg_Tests;

        #endregion
        #region Constructor
        /// <summary>
        /// Builds only the designer controls; no workstation data is read until InitControl is
        /// called.
        /// </summary>
        public cTestBased() {
            InitializeComponent();
            this.Readable();
        }
        #endregion
        #region Form Methods
        public void InitControl() {
            // Both flags are reset first, so a second call to InitControl starts from the same
            // state as the first.
            initializing = true;
            commentChanged = false;

            // Convert.ToInt32 throws FormatException on text that is not a whole number, and turns
            // a null argument into 0.
            thisWorkStationId = Convert.ToInt32(QSCommonEnv.targetFormInfo.arg1);

            wsh = new WorkstationHelper();
            ph = new PatientHelper();
            th = new TestHelper();
            dth = new DateTimeHandler();

            funcs = new Functions(QSCommonEnv.Facility);

            uh = new UserHelper();

            //read this workstation
            m_Workstation = WorkstationModel.ReadWorkstation(QSCommonEnv.targetFormInfo.arg1);

            // From here on the code assumes the workstation has an Instrument; a workstation
            // without one would throw here.
            m_deviceid = m_Workstation.Instrument.inst_devid;

            lb_SelectStatus.Items.Clear();

            // The list is cleared and rebuilt, so calling InitControl again does not duplicate the
            // entries. The text "Verified" is the same value that ToReferenceLab_Click compares
            // against the ResComposit column.
            lb_rescomposit.Items.Clear();
            lb_rescomposit.Items.Add("No Result");
            lb_rescomposit.Items.Add("Results In");
            lb_rescomposit.Items.Add("Abnormals");
            lb_rescomposit.Items.Add("Criticals");
            lb_rescomposit.Items.Add("Instrument Error");
            lb_rescomposit.Items.Add("Verified");

            lbl_WorklistInfo.Text = "Workstation " + m_Workstation.Name + "," + m_Workstation.Facility + ", " + m_Workstation.Instrument.Device.dev_name + " ";
            lbl_WorklistInfo.Visible = true;

            // If the sample-type query fails, the error is only logged and the list stays empty.
            // The change handler is attached after that point, so in that case it is never
            // attached.
            try {
                DataTable st = new DataTable();
                st = GenericQuery.DtQuery("Select st_code,st_desc From sampletype");
                lb_SampleType.DataSource = st;
                lb_SampleType.DisplayMember = "st_desc";
                lb_SampleType.ValueMember = "st_code";
                // The selection is cleared before the handler is attached, so setting up the list
                // does not fire lb_SampleType_changed.
                lb_SampleType.SelectedIndex = -1;
                lb_SampleType.SelectedIndexChanged += new EventHandler(lb_SampleType_changed);
            } catch (Exception err) {
                logger.logEvnt(xLogger.ErrorType.Error, "WR_testBased", err.Message.ToString());
            }



            //set sizes and locations as needed
            fg_SampleList.Location = new Point(6, 6);
            fg_SampleList.Size = new Size(609, 437);

            //cup results tab
            fg_Results.Location = new Point(6, 6);
            fg_Results.Size = new Size(676, 464);
            fg_Results.Visible = false;

            fg_ReRun.Location = new Point(6, 6);
            fg_ReRun.Size = new Size(915, 478);
            fg_ReRun.Visible = false;

            gb_BatchProgress.Location = new Point(141, 6);
            gb_BatchProgress.Size = new Size(526, 292);
            gb_BatchProgress.Visible = false;

            lb_SelectStatus.Location = new Point(348, 74);
            lb_SelectStatus.Size = new Size(200, 117);

            dsRev = new DataSet();
            dsQCCups = new DataSet();

            // The Generate Seq #'s item is offered only when the workstation references specimens;
            // otherwise it is hidden if it already exists.
            if (m_Workstation.ReferenceBy == WorkstationRefBy.Specimens) { addGenerate(); } else { removeGenerate(); }


            // Upload to a reference lab needs two things: the instrument must name a reference
            // lab, and that lab's outbound data type must be xLabwm. Any other case leaves the
            // option off.
            if (m_Workstation.Instrument.inst_reflab != null) {
                m_ReferenceLab = ReferenceLabModel.FromId(m_Workstation.Instrument.inst_reflab);
                if (m_ReferenceLab.ref_outdatatype == eRefLabDataType.xLabwm) {
                    m_HasReferenceLab = true;
                } else {
                    m_HasReferenceLab = false;
                }
            } else {
                m_HasReferenceLab = false;
            }

            // Download counts as available when the instrument attributes share at least one bit
            // with DWN_Mask. For example, if exactly one of the mask's bits is set, the AND is
            // non-zero and the flag is true.
            if ((m_Workstation.Instrument.inst_attributes & InstAttributes.DWN_Mask) != 0) {
                m_HasDownload = true;
            } else {
                m_HasDownload = false;
            }

            // The existing Upload item is removed first because SetUploadMenu builds the menu only
            // when Upload is absent. This lets its drop-down be rebuilt from the two flags just
            // computed, so those flags must be set before this point.
            if (menuStrip1.Items.Contains(Upload)) {
                menuStrip1.Items.Remove(Upload);
            }
            this.SetUploadMenu();

            // Print Labels appears only when the workstation has a label printer set.
            if (m_Workstation.w_labelprinter != null) {
                addLabelPrint();
            } else {
                removeLabelPrint();
            }


            MenuColors.SetScreenToolStrip(menuStrip1);

            this.BackColor = Color.Transparent;

            this.cupResultsChanged = false;
            this.QCcupResultsChanged = false;
            currentTab = Tab_Patient;

            //Run Panels
            tb_currentContainer.Location = new Point(20, 117);
            tb_currentContainer.Visible = false;
            tb_CurrentPatient.Location = new Point(20, 146);
            tb_CurrentPatient.Visible = false;
            //result editor
            fg_Results.Location = new Point(6, 6);
            fg_QCResults.Location = new Point(6, 6);
            btn_SelectReRun.Visible = false;

            gb_Alpha.Location = new Point(688, 6);
            gb_Alpha.Size = new Size(240, 420);
            fg_Alpha.Location = new Point(7, 19);
            fg_Alpha.Size = new Size(277, 400);
            gb_Alpha.Visible = false;
            gb_Medications.Location = new Point(688, 6);
            gb_Medications.Size = new Size(237, 206);
            fg_Medications.Location = new Point(7, 19);
            fg_Medications.Size = new Size(277, 400);
            gb_Medications.Visible = false;
            lbl_NoMeds.Visible = false;
            gb_Screens.Location = new Point(690, 218);
            gb_Screens.Size = new Size(237, 249);
            fg_Screens.Location = new Point(6, 19);
            lbl_NoScreen.Visible = false;
            gb_Screens.Visible = false;
            gb_ResultCmt.Location = new Point(688, 6);
            gb_ResultCmt.Size = new Size(237, 206);
            rtb_ResultCmt.Size = new Size(224, 140);
            gb_ResultCmt.Visible = false;
            currentResultCol = -1;
            gb_Textural.Location = new Point(688, 6);
            gb_Textural.Size = new Size(293, 460);
            rtb_Textural.Location = new Point(6, 19);
            rtb_Textural.Size = new Size(283, 440);
            gb_Textural.Visible = false;
            gb_Image.Location = new Point(688, 6);
            gb_Image.Size = new Size(293, 460);
            gb_Image.Visible = false;
            gb_PDF.Location = new Point(688, 6);
            gb_PDF.Size = new Size(239, 460);
            gb_PDF.Visible = false;
            gb_Doctors.Location = new Point(691, 268);
            gb_Doctors.Size = new Size(236, 178);
            gb_Doctors.Visible = false;
            ckb_ShowMedications.Visible = false;
            ckb_SHowScreenResults.Visible = false;
            // Pain management takes precedence and shows both check boxes. Drug screening alone
            // shows only the medications box, and a facility with neither shows none.
            if (ParamSysModel.hasPainManagement(QSCommonEnv.Facility)) {
                ckb_ShowMedications.Visible = true;
                ckb_SHowScreenResults.Visible = true;

            } else if (ParamSysModel.hasDrugScreen(QSCommonEnv.Facility)) {
                ckb_ShowMedications.Visible = true;
            }
            // This size is set after the earlier one, so 900 by 450 is what the sample grid ends
            // up with.
            fg_SampleList.Size = new Size(900, 450);
            OutPutDeviceHelper oph = new OutPutDeviceHelper();
            // The output device helper is given the printer text box, which is how the current
            // printer name reaches the screen.
            outputdevice = oph.initOutPutDevice(tb_currentPrinter);

            btn_Match.Visible = false;
            btn_DeleteCup.Visible = false;
            btn_SelectReRun.Visible = false;
            btn_CallCriticals.Visible = false;

            gb_qcComment.Visible = false;

            // The flag is cleared before the queue is read, and the cup list ends up enabled, the
            // results grid disabled and the patient tab selected.
            initializing = false;
            //read the worklist queue

            getCups();

            enableCupList();
            disableResultsList();
            tab_Control.SelectTab(Tab_Patient);
        }

        /// <summary>
        /// The item is built once. While the field is unset or the item is not in the strip,
        /// Contains is false and a new item is made with its handler attached; later calls only
        /// make it visible again.
        /// </summary>
        private void addLabelPrint() {
            if (!(menuStrip1.Items.Contains(LabelPrint))) {
                LabelPrint = new ToolStripMenuItem();
                LabelPrint.ForeColor = Color.White;
                LabelPrint.Text = "Print Labels";

                LabelPrint.Click += new EventHandler(LabelPrint_Click);
                menuStrip1.Items.Add(LabelPrint);
            } else {
                menuStrip1.Items[menuStrip1.Items.IndexOf(LabelPrint)].Visible = true;
            }
        }

        /// <summary>
        /// Hides the item rather than removing it, so addLabelPrint can show the same instance
        /// again.
        /// </summary>
        private void removeLabelPrint() {
            if (menuStrip1.Items.Contains(LabelPrint)) {
                menuStrip1.Items[menuStrip1.Items.IndexOf(LabelPrint)].Visible = false;
            }
        }

        /// <summary>
        /// Copies every data row of the sample grid into a ReDownload record and passes the list to
        /// the label dialog together with a fresh read of the workstation.
        /// </summary>
        private void LabelPrint_Click(object sender, EventArgs e) {
            List<ReDownload> rds = new List<ReDownload>();
            // Starts at 1 because row 0 is the grid's header row.
            for (int i = 1; i < fg_SampleList.Rows.Count; i++) {
                ReDownload rd = new ReDownload();
                // These are direct casts, so a cell that holds DBNull or another type throws
                // InvalidCastException and no dialog is shown.
                rd.cup_idx = (int)fg_SampleList.Rows[i]["cup_idx"];
                rd.cup_sid = (int)fg_SampleList.Rows[i]["cup_sid"];
                rd.Accession = (string)fg_SampleList.Rows[i]["Accession"];
                rd.Patient = (string)fg_SampleList.Rows[i]["Patient"];
                rd.DOB = (string)fg_SampleList.Rows[i]["DOB"];
                rd.Sex = (string)fg_SampleList.Rows[i]["Sex"];
                rd.Collected = (string)fg_SampleList.Rows[i]["Collected"];
                rd.ContainerId = (string)fg_SampleList.Rows[i]["Container ID"];
                rd.Tests = (string)fg_SampleList.Rows[i]["Tests"];
                rds.Add(rd);
            }
            dWorklistLabels wrf = new dWorklistLabels(rds, wsh.readWorkstation(thisWorkStationId));
            wrf.ShowDialog();
        }
        /// <summary>
        /// Builds the Upload menu only if it is not already in the strip. The To Reference Lab and
        /// To Instrument entries are added according to m_HasReferenceLab and m_HasDownload. The
        /// Upload item is added even when both flags are false, and then its drop-down is empty.
        /// </summary>
        private void SetUploadMenu() {
            if (!(menuStrip1.Items.Contains(Upload))) {
                this.Upload = new ToolStripMenuItem();
                this.Upload.Text = "Upload";
                this.menuStrip1.Items.Add(this.Upload);
                if (this.m_HasReferenceLab) {
                    this.ToReferenceLab = new ToolStripMenuItem();
                    this.ToReferenceLab.Text = "To Reference Lab";
                    this.ToReferenceLab.Click += ToReferenceLab_Click;
                    this.Upload.DropDownItems.Add(this.ToReferenceLab);
                }
                if (this.m_HasDownload) {
                    this.ToInstrument = new ToolStripMenuItem();
                    this.ToInstrument.Text = "To Instrument";
                    this.ToInstrument.Click += ToInstrument_Click;
                    this.Upload.DropDownItems.Add(this.ToInstrument);
                }
            }

        }

        private void ToInstrument_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// Sends every Verified cup on the grid to the reference lab as one HL7 order message,
        /// placed on the outbound message queue. It returns quietly, without changing the cursor,
        /// if the lab's outbound device cannot be found or if no row is Verified.
        /// </summary>
        private void ToReferenceLab_Click(object sender, EventArgs e) {
            DeviceDto d = DeviceModel.FromId(m_ReferenceLab.ref_outboundinst);
            if (d == null) {
                return;
            }
            List<int> cupids = new List<int>();
            xHL7Helper helper;

            // Row 0 is the header. Only rows whose status text is exactly "Verified" are sent, and
            // each is identified by its cup_sid.
            for (int i = 1; i < fg_SampleList.Rows.Count; i++) {

                if (fg_SampleList.Rows[i]["ResComposit"].OtoString() == "Verified") {
                    cupids.Add(fg_SampleList.Rows[i]["cup_sid"].OtoInt());
                }
            }
            if (cupids.Count == 0) {
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            helper = new xHL7Helper();
            xHL7Storage outMessage = helper.RenderHL7Orders(cupids, d, m_ReferenceLab);
            // One Guid identifies the message throughout. It is stored in the queue row as text in
            // "B" format, which puts braces around the digits, and it is used again as the
            // packet's MessageUid and SourceDeviceUid.
            var MessageUid = Guid.NewGuid();
            // The queue row is filed as a new outbound ORM of type HL7Wire, addressed to the lab
            // device's guid and the facility of the lab's device.
            FenriliaDto fenriliaDto = new FenriliaDto {
                fenrilia_messagetype = FENRILIAMessageType.ORM,
                fenrilia_exceptions = String.Empty,
                fenrilia_sourceUID = MessageUid.ToString("B"),
                fenrilia_status = FENRILIAStatus.New,
                fenrilia_type = FENRILIADirection.OutBound,
                fenrilia_dtcomplete = DateTime.MinValue,
                fenrilia_destdevice = d.dev_guid,
                fenrilia_datatype = FENRILIADataType.HL7Wire,
                fenrilia_facility = m_ReferenceLab.Device.dev_facility
            };
            PacketBuffer buffer = new prineTia.Framework.PacketBuffer();
            // The date format must be set before Serialize, because the timestamps are written
            // into the buffer at that point.
            outMessage.DateTimeFormat = "yyyyMMddHHmmss.ffffzzzz";
            outMessage.Serialize(buffer);
            // The sender is this xLab instance and the recipient is the lab's device. Guid.Parse
            // throws FormatException if either guid string is not a valid guid. The blob is a copy
            // of the whole serialized buffer, from offset 0 to its length.
            var packet = new xwmOutboundOrder() {
                MessageUid = MessageUid,
                SendingEntityUidType = kvKey.xLab,
                SendingEntityUid = System.Guid.Parse(QSCommonEnv.xLabGUID),
                RecipientEntityUidType = kvKey.Device,
                RecipientEntityUid = System.Guid.Parse(d.dev_guid),
                SourceDeviceUid = MessageUid,
                BlobType = kvKey.HL7Format,
                BinaryBlob = buffer.GetRangeCopy(0, buffer.Length)
            };
            // The packet is turned into bytes only after every field is set, so the stored bytes
            // are exactly what the queue row will carry; filling the blob or keys later would not
            // change fenrilia_data.
            var sbBytes = (byte[])packet;
            fenriliaDto.fenrilia_data = sbBytes;

            // Only this insert places the message in the queue; nothing is sent directly from this
            // screen.
            FenriliaModel.InsertOrUpdate(fenriliaDto);

            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Shows the Download item for the RESULTS, DS_RESULTS and SPECIMENS download types,
        /// creating it on first use. Any other type hides the item if it already exists.
        /// </summary>
        private void addDownload() {
            //set up the download based on the settings for dowload
            switch (m_Workstation.DownloadType) {
                case WorkstationDownloadType.RESULTS:
                case WorkstationDownloadType.DS_RESULTS:
                case WorkstationDownloadType.SPECIMENS:
                    if (!(menuStrip1.Items.Contains(download))) {
                        download = new ToolStripMenuItem();
                        download.ForeColor = Color.White;
                        download.Text = "Download";
                        download.Click += new System.EventHandler(download_Click);
                        menuStrip1.Items.Add(download);
                    } else {
                        menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = true;
                    }
                    break;

                default://no download
                    if (menuStrip1.Items.Contains(download)) {
                        menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = false;
                    }
                    break;


            }

        }

        /// <summary>
        /// Hides the item instead of removing it, so addDownload can show the same instance again
        /// with its handler still attached.
        /// </summary>
        private void removeDownload() {
            if (menuStrip1.Items.Contains(download)) {
                menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = false;
            }

        }
        /// <summary>
        /// Same pattern as addLabelPrint: the item is created once with its handler and afterwards
        /// only made visible again.
        /// </summary>
        private void addGenerate() {
            if (!(menuStrip1.Items.Contains(generate))) {
                generate = new ToolStripMenuItem();
                generate.Text = "Generate Seq #'s";

                generate.Click += new System.EventHandler(generate_Click);
                menuStrip1.Items.Add(generate);
            } else {
                menuStrip1.Items[menuStrip1.Items.IndexOf(generate)].Visible = true;
            }
        }

        /// <summary>
        /// Reads the workstation's cups with status "O" and gives a new instrument sequence number
        /// to each cup whose cup_id is empty. Each changed cup is saved on its own before the grid
        /// is reloaded with getCups.
        /// </summary>
        private void generate_Click(object sender, EventArgs e) {
            thisCupList = CupModel.ReadWorkstationCups(m_Workstation, "O");
            foreach (CupDto dto in thisCupList) {
                // Only an empty string counts as missing. A null cup_id is not equal to
                // string.Empty, so such a cup keeps no number.
                if (dto.cup_id == string.Empty) {
                    dto.cup_id = AutoNumberModel.GetNextInstSeq(dto.cup_instrument, true);
                    CupModel.UpdateCupOnly(dto);
                }
            }
            getCups();
        }

        /// <summary>
        /// Like removeDownload, the item is only hidden; its click handler stays attached.
        /// </summary>
        private void removeGenerate() {
            if (menuStrip1.Items.Contains(generate)) {
                menuStrip1.Items[menuStrip1.Items.IndexOf(generate)].Visible = false;
            }
        }






        #endregion
    }
}
