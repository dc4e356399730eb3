/*
 * A WinForms user control for entering results test by test on one workstation. InitControl reads
 * the workstation from the id in globalData.targetFormInfo.arg1, fills the result-status and
 * sample-type filter lists, positions and hides the side panels, and adds or hides menu items
 * based on workstation settings, then calls getCups. Clicking a cup row in fg_SampleList locks
 * that sample and loads its patient, visit, sample and cup into the results grid. The lock stays
 * in sLock until another row is clicked or isDirty is called. The Generate, Print Labels and
 * Download menu items are created on first use and are only shown or hidden after that.
 */
using CommonLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLabShared;
using System.Drawing;
using Evaluant.Calculator;
using prineTia.Framework;
using xLab;
using C1.Win.C1Chart;
using System.Linq;

namespace xLab
{
    public partial class cTestBased : UserControl, IControlInit
    {
        private int thisWorkStationId;
        private QCM thisQCM;
        private QCCUP currentQCCup;
        private SysParms sysparms = SysParms.Instance;
        private GlobalData globalData = GlobalData.Instance;
        private xLogger logger = xLogger.Instance;
        private OutPutDevice outputdevice;
        private DataSet dsResults = new DataSet();
        private DataSet dsQCResults = new DataSet();
        private DataViewManager dvm;
        private xLabShared.WorkstationHelper wsh;
        private xLabShared.PatientHelper ph;
        private xLabShared.QAHelper qah;
        private xLabShared.TestHelper th;
        private xLabShared.DateTimeHandler dth;
        private xLabShared.LockingHelper lh;
        private xLabShared.UserHelper uh;
        private xLabShared.ParamSysHelper psh;
        private xLabShared.Functions funcs;
        private Workstation thisWorkstation;
        private Patient thisPatient;
        private Visit thisVisit;
        private Sample thisSample;
        /// <summary>
        /// Lock held on the sample currently open in the results grid, or null when none is held;
        /// UnLockSample releases it and LockSample replaces it.
        /// </summary>
        private Locking sLock;
        /// <summary>
        /// Id of the user holding the sample when the last LockSample call failed; reset to -1
        /// whenever a lock is granted, and read to name that user in the warning message.
        /// </summary>
        int sLockBy = -1;
        private DataSet dsRev;
        private DataSet dsQCCups;
        private CellStyle csAbnormal;
        private CellStyle csCritical;
        private CellStyle csInstError;
        private CellStyle csNormal;
        private CellStyle csDeleted;
        private CellStyle csSelected;
        private CellStyle csSelectedRun;
        private string lastResult;
        private List<System.Data.DataRow> addedRows = new List<System.Data.DataRow>();
        private List<Cup> thisCupList;
        private List<CALCRESULTS> listofCalcs;
        /// <summary>
        /// Row indexes into fg_SampleList; firstCupRow and lastCupRow bound the data rows and
        /// decide whether Previous and Next are enabled.
        /// </summary>
        private int currentCupRow;
        private Cup currentCup;
        private int currentResultRow;
        private int currentResultCol;
        private int firstCupRow;
        private int lastCupRow;
        private int currentQCCupRow;
        private int firstQCCupRow;
        private int lastQCCupRow;
        private int selectedRun;
        /// <summary>
        /// Set to true for the whole of InitControl and cleared just before getCups runs.
        /// </summary>
        bool lbTestInitialize = true;
        private bool commentChanged;
        private DateTime selected_dtRun;
        private string resCompositFilter = string.Empty;
        private string sampleTypeFilter = string.Empty;
        private string testfilter = string.Empty;
        ArrayList _al = new ArrayList();
        private System.Windows.Forms.ToolStripMenuItem download;
        private System.Windows.Forms.ToolStripMenuItem generate;
        private System.Windows.Forms.ToolStripMenuItem LabelPrint;
        bool initializing = true;
        private int currentQCResultRow = -1;
        private int currentQCResultCol = -1;
        private TabPage currentTab;
        private bool cupResultsChanged;
        private bool QCcupResultsChanged;
        private bool ignoreEnterCell;
        private bool ignoreResultCommentLeave;
        /// <summary>
        /// Text constants; the first five are the entries InitControl loads into lb_rescomposit as
        /// result-status filters.
        /// </summary>
        private const string NORESULT = "No Result";
        private const string RESULTSIN = "Results In";
        private const string ABNORMAL = "Abnormals";
        private const string CRITICAL = "Criticals";
        private const string INSTERR = "Instrument Error";
        private const string UNMATCHED = "Unmatched";
        private List<PHYSICIANS> physicianList;
        private PhysicianHelper phyh;

        private System.ComponentModel.IContainer components;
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
        private RichTextBox rtb_ResultCmt;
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
        private Button btn_RejectRun;

        /// <summary>
        /// Only builds the designer controls; the helper objects, thisWorkstation and the cup list
        /// stay unset until InitControl runs, and the handlers below rely on them.
        /// </summary>
        public cTestBased()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Must run before the control is used. It creates the helpers, loads the workstation, lays
        /// out all panels in a hidden state, and finally loads the cups with the cup list enabled
        /// and the results list disabled.
        /// </summary>
        public void InitControl()
        {
            initializing = true;
            commentChanged = false;
            // The workstation id arrives as arg1 of the target form info; a value that is not
            // numeric makes Convert.ToInt32 throw and stops initialization.
            thisWorkStationId = Convert.ToInt32(globalData.targetFormInfo.arg1);
            wsh = new WorkstationHelper();
            ph = new xLabShared.PatientHelper();
            qah = new xLabShared.QAHelper();
            th = new TestHelper();
            dth = new DateTimeHandler();
            lh = new LockingHelper();
            funcs = new xLabShared.Functions();
            uh = new UserHelper();
            phyh = new PhysicianHelper();
            psh = new ParamSysHelper();
            thisWorkstation = wsh.readWorkstation(thisWorkStationId);
            lb_rescomposit.Items.Clear();
            lb_rescomposit.Items.Add(NORESULT);
            lb_rescomposit.Items.Add(RESULTSIN);
            lb_rescomposit.Items.Add(ABNORMAL);
            lb_rescomposit.Items.Add(CRITICAL);
            lb_rescomposit.Items.Add(INSTERR);
            // Produces text such as "Workstation <name> at <facility> for <device name>" from the
            // loaded workstation and its instrument's device.
            lbl_WorklistInfo.Text = string.Format("Workstation {0} at {1} for {2}", thisWorkstation.w_name.Get(), thisWorkstation.faclility.Get(), thisWorkstation.instrument.device.dev_name.Get());
            lbl_WorklistInfo.Visible = true;
            // mh is declared outside the try so the finally block can disconnect it. The
            // null-conditional call covers a failure inside the MySQLHelper constructor itself.
            MySQLHelper mh = null;
            try
            {
                mh = new MySQLHelper();
                DataTable dt = new DataTable();
                dt = mh.dtQuery("Select st_code,st_desc From sampletype");
                lb_SampleType.DataSource = dt;
                lb_SampleType.DisplayMember = "st_desc";
                lb_SampleType.ValueMember = "st_code";
                // No sample type is preselected, so no sample-type filter applies at start.
                lb_SampleType.SelectedIndex = -1;
                // The handler is attached only after DataSource and SelectedIndex are set; binding
                // raises SelectedIndexChanged, and attaching earlier would run
                // lb_SampleType_changed during setup.
                lb_SampleType.SelectedIndexChanged += new EventHandler(lb_SampleType_changed);
            }
            catch (Exception ex)
            {
                // A failed sample-type query is only logged; the list stays empty and
                // initialization goes on.
                logger.logEvnt(xLogger.ErrorType.ERROR, "WR_testBased", ex.Message.ToString());
            }
            finally
            {
                mh?.Disconnect();
            }
            // The sample list, results grid and rerun grid all sit at (6,6), and the results and
            // rerun grids start hidden. The sample list size set here is later replaced by
            // 900x450.
            fg_SampleList.Location = new Point(6, 6);
            fg_SampleList.Size = new Size(609, 437);
            fg_Results.Location = new Point(6, 6);
            fg_Results.Size = new Size(676, 464);
            fg_Results.Visible = false;
            fg_ReRun.Location = new Point(6, 6);
            fg_ReRun.Size = new Size(915, 478);
            fg_ReRun.Visible = false;
            DataTable dt1 = new DataTable();
            dsRev = new DataSet();
            dsQCCups = new DataSet();

            physicianList = phyh.readPhysician();
            // The Generate Seq #'s menu item is offered only when the workstation references cups
            // by LIST; otherwise an existing item is hidden.
            if (thisWorkstation.w_referenceby == WorkstationRefBy.LIST)
                addGenerate();
            else
                removeGenerate();
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;
            cupResultsChanged = false;
            QCcupResultsChanged = false;
            currentTab = Tab_Patient;
            tb_currentContainer.Location = new Point(20, 117);
            tb_currentContainer.Visible = false;
            tb_CurrentPatient.Location = new Point(20, 146);
            tb_CurrentPatient.Visible = false;
            fg_Results.Location = new Point(6, 6);
            fg_QCResults.Location = new Point(6, 6);
            btn_SelectReRun.Visible = false;

            // The alpha, medication, result comment, textural, image and PDF panels all start at
            // (688,6) to the right of the results grid. The screens and doctors panels sit lower
            // down. Every one starts hidden.
            gb_Alpha.Location = new Point(688, 6);
            gb_Alpha.Size = new Size(240, 250);
            fg_Alpha.Location = new Point(7, 19);
            fg_Alpha.Size = new Size(200, 220);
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

            // Pain management shows both the medications and the screen-results checkboxes; drug
            // screen alone shows only medications; with neither feature both stay hidden.
            if (psh.hasPainManagement())
            {
                ckb_ShowMedications.Visible = true;
                ckb_SHowScreenResults.Visible = true;
            }
            else if (psh.hasDrugScreen())
                ckb_ShowMedications.Visible = true;

            fg_SampleList.Size = new Size(900, 450);
            CommonLib.OutPutDeviceHelper odh = new OutPutDeviceHelper();
            // The output device is tied to tb_currentPrinter, which shows the chosen printer.
            outputdevice = odh.initOutPutDevice(tb_currentPrinter);
            btn_Match.Visible = false;
            btn_DeleteCup.Visible = false;
            btn_RejectRun.Visible = false;
            btn_SelectReRun.Visible = false;
            gb_qcComment.Visible = false;
            // initializing is cleared before the cup list loads, so that loading runs as normal,
            // not as part of setup.
            initializing = false;
            getCups();
            enableCupList();
            disableResultsList();
            tab_Control.SelectTab(Tab_Patient);
        }
        /// <summary>
        /// The first call finds generate still null, so Contains is false and the item is created
        /// with its Click handler. Later calls find it in the strip and only make it visible, so
        /// the handler is attached once.
        /// </summary>
        private void addGenerate()
        {
            if (!this.menuStrip1.Items.Contains(this.generate))
            {
                this.generate = new System.Windows.Forms.ToolStripMenuItem();
                this.generate.Text = "Generate Seq #'s";
                this.generate.Click += new System.EventHandler(generate_Click);
                this.menuStrip1.Items.Add(this.generate);
            }
            else
            {
                this.menuStrip1.Items[this.menuStrip1.Items.IndexOf(this.generate)].Visible = true;
            }
        }
        /// <summary>
        /// Hides rather than removes the item, so a later addGenerate can show it again without a
        /// second Click handler.
        /// </summary>
        private void removeGenerate()
        {
            if (this.menuStrip1.Items.Contains(this.generate))
            {
                this.menuStrip1.Items[this.menuStrip1.Items.IndexOf(this.generate)].Visible = false;
            }
        }

        /// <summary>
        /// Reloads the open ("O") cups and gives each cup with an empty cup_id the next sequence
        /// number for its instrument. Each cup is saved on its own before the list is refreshed.
        /// Cups that already have an id keep it; if three cups are open and one has no id, only
        /// that one gets a number.
        /// </summary>
        private void generate_Click(object sender, EventArgs e)
        {
            //do Seq.
            thisCupList = ph.readCups4Workstation(thisWorkstation, "O");
            foreach (Cup c in thisCupList)
            {
                if (c.cup_id.Get() != string.Empty) continue;
                c.cup_id.Set(ph.getNextInstSeq(c.cup_instrument.Get(), true));
                ph.updateCupOnly(c);

            }
            getCups();
        }
        /// <summary>
        /// Same create-once, then show pattern as addGenerate, with the item drawn in white.
        /// </summary>
        private void addLabelPrint()
        {
            if (!this.menuStrip1.Items.Contains(this.LabelPrint))
            {
                this.LabelPrint = new System.Windows.Forms.ToolStripMenuItem();
                this.LabelPrint.ForeColor = Color.White;
                this.LabelPrint.Text = "Print Labels";
                this.LabelPrint.Click += new System.EventHandler(LabelPrint_Click);
                this.menuStrip1.Items.Add(this.LabelPrint);
            }
            else
                this.menuStrip1.Items[this.menuStrip1.Items.IndexOf(this.LabelPrint)].Visible = true;
        }
        private void removeLabelPrint()
        {
            if (this.menuStrip1.Items.Contains(this.LabelPrint))
                this.menuStrip1.Items[this.menuStrip1.Items.IndexOf(this.LabelPrint)].Visible = false;
        }

        /// <summary>
        /// Builds one ReDownload entry from every data row of fg_SampleList, starting at 1 to skip
        /// the header, and passes the whole list to the label dialog. Each cast requires the cell
        /// to hold an int or string; any other value, such as DBNull, throws InvalidCastException.
        /// </summary>
        private void LabelPrint_Click(object sender, EventArgs e)
        {
            List<ReDownload> lr = new List<ReDownload>();
            for (int x = 1; x < fg_SampleList.Rows.Count; x++)
            {
                ReDownload redown = new ReDownload()
                {
                    cup_idx = (int)fg_SampleList.Rows[x]["cup_idx"],
                    cup_sid = (int)fg_SampleList.Rows[x]["cup_sid"],
                    Accession = (string)fg_SampleList.Rows[x]["Accession"],
                    Patient = (string)fg_SampleList.Rows[x]["Patient"],
                    DOB = (string)fg_SampleList.Rows[x]["DOB"],
                    Sex = (string)fg_SampleList.Rows[x]["Sex"],
                    Collected = (string)fg_SampleList.Rows[x]["Collected"],
                    ContainerId = (string)fg_SampleList.Rows[x]["Container ID"],
                    Tests = (string)fg_SampleList.Rows[x]["Tests"],
                };
                lr.Add(redown);
            }
            dWorklistLabels dwl = new dWorklistLabels(lr, this.thisWorkstation);
            dwl.ShowDialog();

        }

        /// <summary>
        /// Only DEMAND, QUERY and LINE workstations get the Download item; for any other type an
        /// existing item is hidden and the method returns.
        /// </summary>
        private void addDownload()
        {
            switch (thisWorkstation.w_type)
            {
                case WorkstationDownloadType.DEMAND:
                case WorkstationDownloadType.QUERY:
                case WorkstationDownloadType.LINE:
                    break;
                default:
                    removeDownload();
                    return;
            }
            if (!this.menuStrip1.Items.Contains(this.download))
            {
                this.download = new System.Windows.Forms.ToolStripMenuItem();
                this.download.ForeColor = Color.White;
                this.download.Text = "Download";
                this.download.Click += new System.EventHandler(download_Click);
                this.menuStrip1.Items.Add(this.download);
            }
            else
                this.menuStrip1.Items[this.menuStrip1.Items.IndexOf(this.download)].Visible = true;
        }
        private void removeDownload()
        {
            if (this.menuStrip1.Items.Contains(this.download))
                this.menuStrip1.Items[this.menuStrip1.Items.IndexOf(this.download)].Visible = false;
        }

        /// <summary>
        /// QUERY and LINE workstations open a dialog to pick rows to download again, built from all
        /// listed rows. DEMAND workstations push new work to the instrument. Other types do
        /// nothing.
        /// </summary>
        private void download_Click(object sender, EventArgs e)
        {
            switch (thisWorkstation.w_type)
            {
                case WorkstationDownloadType.QUERY:
                case WorkstationDownloadType.LINE:
                    //Reanalysis -   Select a list from the list of downloaded
                    List<ReDownload> ld = new List<ReDownload>();
                    // Same row-to-ReDownload mapping as LabelPrint_Click, with the same header
                    // skip and cast rules.
                    for (int x = 1; x < fg_SampleList.Rows.Count; x++)
                    {
                        ReDownload redown = new ReDownload()
                        {
                            cup_idx = (int)fg_SampleList.Rows[x]["cup_idx"],
                            cup_sid = (int)fg_SampleList.Rows[x]["cup_sid"],
                            Accession = (string)fg_SampleList.Rows[x]["Accession"],
                            Patient = (string)fg_SampleList.Rows[x]["Patient"],
                            DOB = (string)fg_SampleList.Rows[x]["DOB"],
                            Sex = (string)fg_SampleList.Rows[x]["Sex"],
                            Collected = (string)fg_SampleList.Rows[x]["Collected"],
                            ContainerId = (string)fg_SampleList.Rows[x]["Container ID"],
                            Tests = (string)fg_SampleList.Rows[x]["Tests"],
                        };
                        ld.Add(redown);
                    }
                    dReDownload drd = new dReDownload(ld);
                    drd.ShowDialog();
                    break;
                case WorkstationDownloadType.DEMAND:
                    //query and download new records.
                    Cursor.Current = Cursors.WaitCursor;
                    DownloadAstm dl = new DownloadAstm(null);
                    tb_Downloading.Text = string.Empty;
                    tb_Downloading.Visible = true;
                    // Re-reads the open cups instead of using the grid, so cups that are not
                    // currently displayed are checked as well.
                    thisCupList = ph.readCups4Workstation(thisWorkstation, "O");
                    foreach (Cup myCup in thisCupList)
                    {
                        tb_Downloading.Text = "Checking " + myCup.cup_id.Get();
                        // A cup is sent only if at least one of its results has a download time of
                        // DateTime.MinValue; cups where every result has a time are skipped. A
                        // sent cup goes out whole through DownloadCup.
                        cresults r = myCup.crlist.Find(cr => cr.cr_dtdwn.Get() == DateTime.MinValue);
                        if (r == null) continue;
                        tb_Downloading.Text = "Downloading " + myCup.cup_id.Get();
                        dl.DownloadCup(myCup);
                    }
                    Cursor.Current = Cursors.Default;
                    tb_Downloading.Visible = false;
                    break;
                default:
                    break;
            }
        }

        #region MainScreen
        /// <summary>
        /// Releases the current sample lock as a side effect and always returns false, so a caller
        /// that checks for unsaved changes before leaving never sees any.
        /// </summary>
        public bool isDirty()
        {
            UnLockSample();
            return false;
        }

        /// <summary>
        /// Returns true when the lock is granted and keeps it in sLock. On ALREADY_LOCKED it
        /// records the holder in sLockBy and clears sLock, so a later UnLockSample cannot release
        /// another user's lock.
        /// </summary>
        bool LockSample(int? sampId)
        {
            sLock = lh.lockRecord(sampId, LockType.SAMPLE);
            if (sLock.lockstatus == LockStatus.ALREADY_LOCKED)
            {
                sLockBy = sLock.lockedby.Get().Value;
                sLock = null;
                return false;
            }
            sLockBy = -1;
            return true;
        }

        /// <summary>
        /// Calling this with no lock held does nothing, and sLock always ends as null.
        /// </summary>
        void UnLockSample()
        {
            if (sLock != null)
                lh.releaseLock(sLock);
            sLock = null;
        }

        /// <summary>
        /// Opens the clicked cup. It releases the old lock, locks the new sample, loads the patient
        /// data, builds the results grid, and sets the buttons for the cup's status and its
        /// position in the list.
        /// </summary>
        private void fg_SampleList_MouseUp(object sender, MouseEventArgs e)
        {
            int crow = fg_SampleList.MouseRow;
            // MouseRow is 0 on the header and -1 outside the rows, so both are ignored.
            if (crow < 1)
                return;

            int col = fg_SampleList.MouseCol;
            // A click in the Tests column returns before any selection or locking, so the open cup
            // stays as it was.
            if (col == fg_SampleList.Cols.IndexOf("Tests"))
            {
                int newLeft = fg_SampleList.Cols["Tests"].Left;
                int newTop = (int)fg_SampleList.Rows[crow].Top;
                return;
            }
            currentCupRow = crow;
            // Data rows run from 1 to Count-1; a grid with a header and four cups gives first 1
            // and last 4.
            firstCupRow = 1;
            lastCupRow = fg_SampleList.Rows.Count - 1;
            // The previous sample is unlocked before trying the new one, so only one sample is
            // held at a time.
            UnLockSample();
            int sampId = Convert.ToInt32(fg_SampleList.Rows[currentCupRow]["cup_sid"].ToString());

            // If another user holds the sample, the screen stops before loading anything. The
            // previously shown results are closed, because their lock has already been released.
            if (!LockSample(Convert.ToInt32(fg_SampleList.Rows[currentCupRow]["cup_sid"].ToString())))
            {
                disableResultsList();
                MessageBox.Show("Sample is being edited by " + uh.readUserName(sLockBy));
                return;
            }
            // Patient lookup goes by the Accession cell; the first visit and its first sample are
            // taken as the ones for this row.
            thisPatient = ph.readBySample(fg_SampleList.Rows[currentCupRow]["Accession"].ToString());
            thisVisit = thisPatient.visits[0];
            thisSample = thisPatient.visits[0].samples[0];
            // The cup is matched by the cup_idx in the clicked row among the sample's cups, and
            // the same index is used to build the results grid.
            currentCup = thisSample.cuplist.Find(c => c.cup_idx.Get() == Convert.ToInt32(fg_SampleList.Rows[currentCupRow]["cup_idx"]));
            setupResultsList(Convert.ToInt32(fg_SampleList.Rows[currentCupRow]["cup_idx"]));
            // A freshly loaded cup has no pending edits, so the save button stays hidden until a
            // result changes.
            cupResultsChanged = false;
            btn_SaveCupResults.Visible = false;
            // Cups with status "U" get Match in place of Validate All; every other status gets
            // Validate All.
            if (currentCup.cup_status.Get() == "U")
            {
                btn_Match.Visible = true;
                btn_ValidateAll.Visible = false;
            }
            else
            {
                btn_Match.Visible = false;
                btn_ValidateAll.Visible = true;
            }
            btn_DeleteCup.Visible = true;
            // On the first row Previous is disabled and on the last row Next is disabled; a list
            // with a single cup disables both.
            if (firstCupRow == currentCupRow)
                btn_Previous.Enabled = false;
            else
                btn_Previous.Enabled = true;
            if (currentCupRow == lastCupRow)
                btn_Next.Enabled = false;
            else
                btn_Next.Enabled = true;
        }


        #endregion
    }
}
