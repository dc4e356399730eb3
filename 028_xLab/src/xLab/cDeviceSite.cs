/*
 * Configuration screen for a lab's output devices: report printers, label printers, fax printers,
 * hosts, e-mail and File IO devices. InitControl creates the data helpers, hides the detail group
 * boxes, fills each device grid and then clears every change flag so that setup is not counted as
 * an edit. Clicking a row in the patient report grid finds the matching printer by its hidden id
 * and shows its attributes, physicians and locations. The per-device change flags are read by
 * isDirty, which asks the user whether to save before leaving. The initialize flag is raised while
 * the code itself fills controls and lowered afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using prineTia.Framework;
using xLabShared;
using xPortalClient = xLab.Common.xPortalClient;
using xPortalCompendium = xLab.Common.xPortalCompendium;
using xWidgets;

namespace xLab
{
    public partial class cDeviceSite : UserControl, IControlInit
    {
        /// <summary>
        /// Data helper that, among other things, reads the patient report printers that fill
        /// fg_ReportOutput.
        /// </summary>
        private xDeviceHelper dh;
        private HostHelper hh;
        private PhysicianHelper ph;
        private LocationsHelper lh;
        private xPortalHelper xph;
        private DateTimeHandler dth;
        private TestHelper th;
        private PatientHelper hp;
        private ParamSysHelper psh;
        /// <summary>
        /// Set true at the start of InitControl and while a clicked report printer's panels are
        /// filled, then set back to false once filling is done.
        /// </summary>
        private bool initialize;
        private List<Host> hostList;
        private List<xFileIO> m_FileIoPrinters;
        /// <summary>
        /// The five flags m_ReportPrinterChanged, m_labelPrinterChanged, m_HostChanged,
        /// m_FaxPrinterChanged and m_emailChanged are the ones isDirty checks; InitControl and a
        /// new report printer selection reset them to false.
        /// </summary>
        private bool m_FileIoPrinterChanges;
        private xFileIO m_CurrentFileIoPrinter;
        private List<xReportPrinter> m_ReportPrinters;
        private bool m_ReportPrinterChanged;
        private xReportPrinter m_currentPrinter;
        private List<xLabelPrinter> m_LabelPrinters;
        private xLabelPrinter m_currentLabelPrinter;
        private bool m_labelPrinterChanged;
        private List<Host> m_Hosts;
        private Host m_currentHost;
        private bool m_HostChanged;
        private List<xFaxPrinter> m_FaxPrinters;
        private bool m_FaxPrinterChanged;
        private xFaxPrinter m_currentFaxPrinter;
        private eMailServer m_eMailServer;
        private eMail m_currentEmail;
        private bool m_emailChanged;
        private List<string> m_PrinterNames;
        private TabPage currentTab;

        private SysParms sysparms = SysParms.Instance;
        private GlobalData globalData = GlobalData.Instance;
        private bool m_allowSave = true;
        /// <summary>
        /// Each of these selection fields holds -1 when no row is selected, otherwise the grid row
        /// index of the chosen device; row 0 is the header, so a valid selection is 1 or more.
        /// </summary>
        private int m_FileIoPrinterSelected = -1;
        private int m_ReportPrinterSelected = -1;
        private int m_LabelPrinterSelected = -1;
        private int m_HostSelected = -1;
        private int m_FaxPrinterSelected = -1;

        public cDeviceSite()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Builds the whole screen. It must run before the control is used, because the helpers and
        /// cell styles it creates are needed by the grid handlers.
        /// </summary>
        public void InitControl()
        {
            initialize = true;

            MenuColors.SetScreenToolStrip(menuStrip1);

            BackColor = Color.Transparent;
            dh = new xDeviceHelper();
            ph = new PhysicianHelper();
            lh = new LocationsHelper();
            hh = new HostHelper();
            xph = new xPortalHelper();
            dth = new DateTimeHandler();
            th = new TestHelper();
            hp = new PatientHelper();
            psh = new ParamSysHelper();

            gb_FileIoDevice.Visible = false;
            gb_FileIoSchedule.Visible = false;
            gb_FileIoDetails.Visible = false;
            gb_FileIoCreds.Visible = false;
            gb_PhysiciansAndLocations.Visible = false;

            // The File IO group boxes are placed in code. The device and schedule panels share the
            // same top-left point at 19,23, so only one of them is meant to show at a time. The
            // details and physician/location panels stack below at 133 and 300. The control has
            // already been scaled to its font (by AutoScaleDimensions / 6x13), so these places and
            // the sizes set below are scaled the same way and the boxes' contents show inside them.
            gb_FileIoDevice.Size = this.Scaled(954, 72);
            gb_FileIoDevice.Location = (Point)this.Scaled(19, 23);
            gb_FileIoSchedule.Size = this.Scaled(954, 104);
            gb_FileIoSchedule.Location = (Point)this.Scaled(19, 23);
            gb_FileIoDetails.Size = this.Scaled(954, 161);
            gb_FileIoDetails.Location = (Point)this.Scaled(19, 133);
            gb_PhysiciansAndLocations.Size = this.Scaled(954, 275);
            gb_PhysiciansAndLocations.Location = (Point)this.Scaled(19, 300);

            // Besides filling the report grid, this call creates csSelected and csNotSelected and
            // their copies on fg_Docs and fg_Locs, so it has to run before any row is highlighted.
            setupFGFileIoReports();
            setupFGPatientReports();
            gb_Locs.Visible = false;
            gb_Docs.Visible = false;
            gb_Schedule.Visible = false;

            gb_LocalPrinter.Visible = false;
            lbl_PrinterFeedback.Visible = false;
            setupFGLabelPrinters();
            gb_LocalLabel.Visible = false;
            lbl_LabelFeedback.Visible = false;
            gb_LabelLocations.Visible = false;
            m_allowSave = true;


            setupFGFax();
            gb_CoverSheet.Visible = false;
            gb_FaxAttributes.Visible = false;
            gb_FaxLocations.Visible = false;
            gb_FaxPhysicians.Visible = false;

            setupFGHosts();
            gb_HostArrtibutes.Visible = false;
            gb_HostLocations.Visible = false;
            gb_HostPhysicians.Visible = false;
            fillHostListBox();

            setupTestLB();

            xParamDictionary xp = psh.readParamSys("web_portal");

            bool showUXPortal = false;
            if (showUXPortal)
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("doc_id", typeof (int));
                dt.Columns.Add("doc_code", typeof (string));
                dt.Columns.Add("fullName", typeof (string));
                dt.Columns.Add("doc_location", typeof (int));
                string unode = string.Empty;
                ABList<PHYSICIANS> physAll = ph.readPhysiciansAll();
                updateMCBDoc(dt, physAll);

                cb_CollectedBy.Items.Clear();
                cb_ReceivedBy.Items.Clear();
                cb_OrderBy.Items.Clear();

                cb_CollectedBy.Items.Add("None");
                cb_OrderBy.Items.Add("None");
                cb_ReceivedBy.Items.Add("None");
                cb_CollectedBy.Items.Add("Use Host");

                UserHelper userHelper = new UserHelper();
                ABList<User> users = userHelper.readUsersAll();
                foreach (User u in users)
                {
                    cb_OrderBy.Items.Add(u.ucode.Get());
                    cb_ReceivedBy.Items.Add(u.ucode.Get());
                    cb_CollectedBy.Items.Add(u.ucode.Get());
                }

                initClientFG();
                tctrl_Client.Visible = false;
            }


            setupEmailServer();
            // These sizes go through this.Scaled like the File IO boxes, so they follow the same
            // font scaling.
            gb_Docs.Size = this.Scaled(300, 383);
            gb_Locs.Size = this.Scaled(324, 383);
            gb_FaxPhysicians.Size = this.Scaled(223, 344);
            gb_FaxLocations.Size = this.Scaled(324, 383);


            // Both date pickers start at the current time.
            dtp_ReportPrinter.Value = DateTime.Now;
            dtp_Host.Value = DateTime.Now;

            // The patient reports tab is recorded as current and shown first.
            currentTab = tab_PatientReports;
            tabControl1.SelectedTab = tab_PatientReports;
            // Filling the grids above can go through code that sets these flags, so they are
            // cleared here to start with no pending changes.
            m_ReportPrinterChanged = false;
            m_labelPrinterChanged = false;
            m_HostChanged = false;
            m_FaxPrinterChanged = false;
            m_emailChanged = false;

            initialize = false;
        }

        /// <summary>
        /// Returns true only when the user cancels, meaning the caller should stay on this screen.
        /// With no flags set it returns false without asking. No returns false and drops the edits.
        /// Yes runs the save handler and then returns false. Any other dialog result also falls
        /// through to false.
        /// </summary>
        public bool isDirty()
        {
            if (!(m_ReportPrinterChanged || m_HostChanged || m_FaxPrinterChanged ||
                  m_emailChanged || m_labelPrinterChanged))
                return false;

            MsgBoxExit m = new MsgBoxExit();
            m.ShowDialog();
            switch (m.DialogResult)
            {
                case DialogResult.Cancel:
                    return true;
                case DialogResult.No:
                    return false;
                case DialogResult.Yes:
                    saveToolStripMenuItem_Click(this, EventArgs.Empty);
                    break;
            }
            return false;
        }

        #region Client Operations

        private List<xPortalCompendium> compendium = new List<xPortalCompendium>();
        private List<xPortalClient> xPortalClients;
        private xPortalClient currentxPortal;
        private Guid currentClientUid;
        private DateTime licenseExp;
        private xDevice currentxPortalDevice = null;
        private Host currentxPortalHost = null;
        private int currentClientRow = -1;
        private DataTable dtAllTests;

        #endregion

        //cell styles
        private CellStyle csSelected, csNotSelected, csDocSelected, csDocNotSelected, csLocSelected, csLocNotSelected;

        #region Report Output

        /// <summary>
        /// Rebuilds the patient report printer grid from the helper and resets the selection.
        /// Column 0 is left unnamed, and Rows.Count = 1 keeps only the header row, so any rows from
        /// a previous call are cleared.
        /// </summary>
        private void setupFGPatientReports()
        {
            // The handler is detached while the grid is rebuilt and attached again at the end.
            // This keeps clicks away from a half-filled grid and stops the handler from being
            // attached twice when the method runs more than once.
            fg_ReportOutput.MouseDown -= fg_ReportOutput_MouseDown;

            m_ReportPrinters = dh.readReportPrinterAll(xDeviceHelper.ePrinterLocation.PATIENT);
            fg_ReportOutput.Cols.Count = 4;
            fg_ReportOutput.Rows.Count = 1;
            fg_ReportOutput.Cols[1].Name = "rpd_id";
            fg_ReportOutput.Cols[2].Name = "dev_name";
            fg_ReportOutput.Cols[3].Name = "dev_Location";

            fg_ReportOutput.Rows[0][2] = "Report Printer";
            fg_ReportOutput.Rows[0][3] = "Location";
            // rpd_id stays hidden but is the key the click handler uses to find the printer
            // object, so row order does not need to match list order.
            fg_ReportOutput.Cols[1].Visible = false;
            string location;
            foreach (xReportPrinter xr in m_ReportPrinters)
            {
                fg_ReportOutput.Rows.Add();
                fg_ReportOutput.Rows[fg_ReportOutput.Rows.Count - 1]["rpd_id"] = xr.rpd_id.Get();
                fg_ReportOutput.Rows[fg_ReportOutput.Rows.Count - 1]["dev_name"] = xr.dev_name.Get();
                // Any location other than LOCAL is shown as "prineTia".
                if (xr.device.dev_location == DeviceLocation.LOCAL)
                    location = "Local";
                else
                    location = "prineTia";
                fg_ReportOutput.Rows[fg_ReportOutput.Rows.Count - 1]["dev_Location"] = location;
            }

            fg_ReportOutput.AutoSizeCols();

            // The doc and location grids get styles based on the report grid's styles, so a
            // highlighted row looks the same in all three grids.
            csSelected = fg_ReportOutput.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csDocSelected = fg_Docs.Styles.Add("Selected", csSelected);
            csLocSelected = fg_Locs.Styles.Add("Selected", csSelected);

            csNotSelected = fg_ReportOutput.Styles.Add("NotSelected");
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.BackColor = Color.White;
            csLocNotSelected = fg_Locs.Styles.Add("NotSelected", csNotSelected);
            csDocNotSelected = fg_Docs.Styles.Add("NotSelected", csNotSelected);

            // The rows were rebuilt, so any earlier row index no longer applies and the selection
            // is cleared.
            m_ReportPrinterSelected = -1;
            m_currentPrinter = null;

            fg_ReportOutput.MouseDown += fg_ReportOutput_MouseDown;
        }

        /// <summary>
        /// Selects the clicked printer row and loads its details. For example, clicking row 2
        /// un-highlights the previous row, highlights row 2, finds the printer whose rpd_id matches
        /// row 2's hidden cell, and fills the attribute, physician and location panels.
        /// </summary>
        private void fg_ReportOutput_MouseDown(object sender, MouseEventArgs e)
        {
            // MouseRow is -1 when the click is not on a row, and 0 is the header. Both are
            // rejected here, as is any index past the last row.
            int r = fg_ReportOutput.MouseRow;
            if (r < 1 || r > fg_ReportOutput.Rows.Count - 1)
                return;
            // When a row is already selected, warningMessage is consulted first. If it returns
            // true, the click is ignored and the old selection and its panels stay as they are.
            if (m_ReportPrinterSelected != -1)
            {
                if (warningMessage()) return;

                Row row = fg_ReportOutput.Rows[m_ReportPrinterSelected];
                row.Style = csNotSelected;
            }
            m_ReportPrinterSelected = r;
            Row rw = fg_ReportOutput.Rows[m_ReportPrinterSelected];
            rw.Style = csSelected;

            // The printer is looked up by the hidden rpd_id value in the chosen row, not by its
            // position in m_ReportPrinters.
            m_currentPrinter =
                m_ReportPrinters.Find(
                    xr =>
                        xr.rpd_id.Get() == Convert.ToInt32(fg_ReportOutput.Rows[m_ReportPrinterSelected]["rpd_id"]));

            // Raised while the attribute, doc and location panels are loaded from the chosen
            // printer.
            initialize = true;

            setUpAttributes();

            // The chosen printer's own physician and location lists fill fg_Docs and fg_Locs.
            setUpFGDocs(fg_Docs, m_currentPrinter.docList);
            setupFGLocs(fg_Locs, m_currentPrinter.loclist);

            // Each panel title quotes the device name, for example "Physicians for: 'Lab1'" for a
            // row named Lab1.
            gb_Schedule.Text = string.Format("Attributes for: '{0}'",
                fg_ReportOutput.Rows[m_ReportPrinterSelected]["dev_name"].ToString());

            gb_Docs.Text = string.Format("Physicians for: '{0}'",
                fg_ReportOutput.Rows[m_ReportPrinterSelected]["dev_name"].ToString());

            gb_Locs.Text = string.Format("Locations for: '{0}'",
                fg_ReportOutput.Rows[m_ReportPrinterSelected]["dev_name"].ToString());

            gb_Schedule.Visible = true;
            gb_Locs.Visible = true;
            gb_Docs.Visible = true;

            // The newly loaded printer starts with no pending edits, and printerGroupBoxSet is
            // called with false before initialize is lowered.
            m_ReportPrinterChanged = false;
            printerGroupBoxSet(false);

            initialize = false;
        }

        #endregion
    }
}
