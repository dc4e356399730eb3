/*
 * Shows the fax queue as a filterable, checkable grid inside a user control. InitControl builds
 * the table schema, sets a default window from midnight yesterday to now, loads the physician and
 * location combos with an "All" entry at index 0, and then makes the first load through
 * setupFaxFg. A reload reads faxes for the window and status, looks up sample details for each fax
 * tied to a sample, and binds the table to the grid through a DataViewManager whose RowFilter
 * comes from CreateFilter. Phone, physician and location changes only re-filter rows already
 * loaded, while date, status, radio, Refresh, Delete and Resend re-read from the store. The
 * initialize flag stops handlers from reacting to changes the code makes itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using prineTia.Framework;
using CommonLib;

namespace xLab
{
    public partial class FaxLog : UserControl, IControlInit, IProvideLoggerContext
    {
        /// <summary>
        /// One table object, cleared and refilled on each reload; its hidden "object" column keeps
        /// the faxque record so Delete and Resend can act on the source row.
        /// </summary>
        DataTable dtLog;
        
        /// <summary>
        /// Running tally of checked ReSend boxes, raised and lowered by fg_FaxLog_CellChecked; it
        /// decides whether Resend and Delete are enabled.
        /// </summary>
        int checkCount = 0;
        DataSet dsLog;
        DataViewManager dvm;
        /// <summary>
        /// DataView RowFilter expression; an empty string shows every row.
        /// </summary>
        String fgFilter = " ";

        /// <summary>
        /// Bound as the combo's DataSource, so a combo index is also an index into this list, with
        /// the "All" entry at 0.
        /// </summary>
        List<xLabShared.PHYSICIANS> physiciansList = new List<xLabShared.PHYSICIANS>();
        List<xLabShared.LOCATIONS> locationsList = new List<xLabShared.LOCATIONS>();

        Logger m_log;
        PatientHelper ph;

        DateTimeHandler dth;
        
        /// <summary>
        /// While true, the event handlers and setupFaxFg return at once, so programmatic changes to
        /// the controls don't start a reload or re-filter.
        /// </summary>
        bool initialize;
        
        public FaxLog()
        {
            InitializeComponent();
        }
        
        #region IControlInit

        public void InitControl()
        {
            // for scaling purposes
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;

            m_log = new Logger(this);
            ph = new PatientHelper();
            dth = new DateTimeHandler();

            // Setting the pickers, status and combos below raises their change events; this flag
            // keeps those events from loading data before all controls hold values.
            initialize = true;
            
            dtLog = new DataTable("FaxLog");
            dtLog.Columns.Add("object", typeof(xLabShared.faxque));
            dtLog.Columns.Add("ReSend", typeof(Boolean));
            dtLog.Columns.Add("Status", typeof(String));           
            dtLog.Columns.Add("Date", typeof(String));
            dtLog.Columns.Add("Accession", typeof(String));
            dtLog.Columns.Add("Patient", typeof(String));
            dtLog.Columns.Add("MRN", typeof(String));
            dtLog.Columns.Add("Phone", typeof(String));
            dtLog.Columns.Add("Location", typeof(String));
            dtLog.Columns.Add("Physician", typeof(String));
            dtLog.Columns.Add("Message", typeof(String));

            dsLog = new DataSet();
            // The time picker is set by parsing yesterday's short date plus "12:00 AM", so the
            // window starts at 00:00 of the previous day; only its time of day is used later.
            String Min12 = "{0} 12:00 AM";
            String setTo12 = String.Format(Min12, DateTime.Now.AddDays(-1).ToShortDateString());
            dtp_FromDate.Value = DateTime.Now.AddDays(-1);
            dtp_FromTime.Value = Convert.ToDateTime(setTo12);

            dtp_ToDate.Value = DateTime.Now;
            dtp_ToTime.Value = DateTime.Now;
            // Index 0 is "All", which passes no status to ReadAll.
            cb_LogStatus.SelectedIndex = 0;

            PhysicianHelper physHelper = new PhysicianHelper();
            physiciansList = physHelper.readPhysician();
            PHYSICIANS physItem = new PHYSICIANS();
            // An entry with id -1 and last name "All" is put first so the combo opens on a choice
            // that adds no physician clause.
            physItem.doc_id.Set(-1);
            physItem.doc_lname.Set("All");

            physiciansList.Insert(0, physItem);
            cb_OrderingPhysician.DataSource = physiciansList;
            cb_OrderingPhysician.DisplayMember = "PhysicianName";
            cb_OrderingPhysician.ValueMember = "PhysicianId";
            cb_OrderingPhysician.SelectedIndex = 0;
            
            LocationsHelper locHelper = new LocationsHelper();
            locationsList = locHelper.readLocationsAll();
            LOCATIONS locItem = new LOCATIONS();
            locItem.loc_id.Set(-1);
            locItem.loc_name.Set("All");

            locationsList.Insert(0, locItem);
            cb_OrderingLocation.DataSource = locationsList;
            cb_OrderingLocation.DisplayMember = "LocationName";
            cb_OrderingLocation.ValueMember = "LocationId";
            cb_OrderingLocation.SelectedIndex = 0;

            // Checking Started clears Received; the CheckedChanged call this raises hits
            // setupFaxFg while initialize is still true, so the only load is the explicit call
            // below.
            rb_Started.Checked = true;
            initialize = false;
            setupFaxFg();
        }

        /// <summary>
        /// The view edits nothing that needs saving, so it never reports unsaved changes.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }
        #endregion IControlInit

        #region Methods

        /// <summary>
        /// Joins the date part of one picker with the time of day of the other by formatting and
        /// parsing them back; date D with time 14:05:00 gives D 14:05:00.
        /// </summary>
        DateTime getFromDateTime()
        {
            return Convert.ToDateTime(dtp_FromDate.Value.ToString("yyyy-MM-dd") + dtp_FromTime.Value.ToString(" HH:mm:ss"));
        }
        
        DateTime getToDataTime()
        {
            return Convert.ToDateTime(dtp_ToDate.Value.ToString("yyyy-MM-dd") + dtp_ToTime.Value.ToString(" HH:mm:ss"));
        }

        /// <summary>
        /// Rebuilds dtLog from the store, refills the phone combo from the faxes read and disables
        /// the row actions; it returns true on every path.
        /// </summary>
        bool initFaxDT()
        {
            xLabShared.faxque faxQue = new xLabShared.faxque();
            dtLog.Clear();

            DateTime fromDateTime = getFromDateTime();
            DateTime toDateTime = getToDataTime();

            List<xLabShared.faxque> faxList = new List<faxque>();

            // "All" sends null as the status to ReadAll; any other item text is sent as it stands.
            if ((String)cb_LogStatus.SelectedItem != "All")
            {
                String status = (string)cb_LogStatus.SelectedItem;
                faxList = faxQue.ReadAll(status, Convert.ToDateTime(dtp_FromDate.Value.ToString("yyyy-MM-dd") + dtp_FromTime.Value.ToString(" HH:mm:ss")),
                                                  Convert.ToDateTime(dtp_ToDate.Value.ToString("yyyy-MM-dd") + dtp_ToTime.Value.ToString(" HH:mm:ss")), null, false);
            }
            else
            {
                faxList = faxQue.ReadAll(null, Convert.ToDateTime(dtp_FromDate.Value.ToString("yyyy-MM-dd") + dtp_FromTime.Value.ToString(" HH:mm:ss")),
                                                  Convert.ToDateTime(dtp_ToDate.Value.ToString("yyyy-MM-dd") + dtp_ToTime.Value.ToString(" HH:mm:ss")), null, false);
            }

            foreach (faxque fax in faxList)
            {
                string query = String.Empty;
                // For fax validation test 
                if (fax.fax_sid == 0)
                {
                    DataRow row = dtLog.NewRow();
                    row["object"] = fax;
                    row["ReSend"] = false;
                    row["Status"] = fax.fax_status;
                    row["Date"] = dth.convertdbDateTime2str(fax.fax_dt, false);
                    row["Accession"] = string.Empty;
                    row["Patient"] = "Fax Validation";
                    row["MRN"] = string.Empty;
                    row["Phone"] = fax.fax_phone;
                    row["Message"] = fax.fax_message;
                    dtLog.Rows.Add(row);
                }
                else
                {
                    // One lookup per fax joins patient, visit, sample, physician and location rows
                    // by sample id; only the first result row is used.
                    query = "SELECT s_accno, pt_mrn, CONCAT(pt_lname,',',pt_fname,' ',pt_mi) AS patientname, loc_name AS 'Location', CONCAT(doc_lname, ', ', doc_fname) AS 'Physician' FROM patient LEFT JOIN visit ON v_ptmrn = pt_mrn LEFT JOIN samples ON s_visit = v_id " +
                            "LEFT JOIN physicians ON doc_id = s_orderphysician LEFT JOIN locations on loc_id = s_orderlocation " +
                            $"WHERE s_id = {fax.fax_sid}";

                    // The checked radio button adds a matching date clause on the sample; Started
                    // adds none, so with it any fax tied to a sample is kept.
                    if (rb_Collected.Checked)
                    {
                        query += " AND s_dtcollected >='" + fromDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' And s_dtcollected <= '" + toDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
                    }
                    if (rb_Received.Checked)
                    {
                        query += " AND s_dtreceived >='" + fromDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' And s_dtreceived <= '" + toDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
                    }
                    if (rb_Ordered.Checked)
                    {
                        query += " AND s_dtordered >='" + fromDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' And s_dtordered <= '" + toDateTime.ToString("yyyy-MM-dd HH:mm:ss") + "' ";
                    }
                    DataTable dtLoc = ph.genericDtQuery(query);
                    // When the lookup finds nothing, such as a sample outside the chosen date
                    // range, the fax gets no row in the grid.
                    if (dtLoc.Rows.Count != 0)
                    {
                        DataRow row = dtLog.NewRow();
                        row["object"] = fax;
                        row["ReSend"] = false;

                        row["Status"] = fax.fax_status;
                        row["Date"] = dth.convertdbDateTime2str(fax.fax_dt, false);
                        row["Accession"] = dtLoc.Rows[0]["s_accno"].ToString();
                        row["Patient"] = dtLoc.Rows[0]["patientname"].ToString();
                        row["MRN"] = dtLoc.Rows[0]["pt_mrn"].ToString();
                        row["Phone"] = fax.fax_phone;
                        row["Location"] = dtLoc.Rows[0]["Location"].ToString();
                        row["Physician"] = dtLoc.Rows[0]["Physician"].ToString();                        
                        row["Message"] = fax.fax_message;
                        dtLog.Rows.Add(row);
                    }
                }
            }
            
            // The same table is taken out of the DataSet before being added back, because adding a
            // table already in the collection throws.
            if (dsLog.Tables.Count != 0) dsLog.Tables.Remove("FaxLog");
            dsLog.Tables.Add(dtLog);

            // The phone list is built from every fax read, including ones dropped by the sample
            // lookup, with one entry per distinct number.
            var phoneItems = faxList.GroupBy(fax => fax.fax_phone);
            cb_Phone.Items.Clear();
            cb_Phone.Items.Add("<Select>");

            foreach (var item in phoneItems)
            {
                string currentItem = item.Key;

                cb_Phone.Items.Add(currentItem);
            }

            // The flag is raised around the reset so cb_Phone_SelectedIndexChanged doesn't start a
            // re-filter in the middle of the reload.
            initialize = true;
            cb_Phone.SelectedIndex = 0;
            initialize = false;

            // disable buttons 
            outputToolStripMenuItem.Enabled = false;
            DeleteToolStripMenuItem1.Enabled = false;

            return true;
        }

        /// <summary>
        /// Full reload, then filter and bind; it does nothing during initialization.
        /// </summary>
        void setupFaxFg()
        {
            if (initialize)
                return;

            initFaxDT();
            CreateFilter();
            // The check handler is detached while binding so values set by the binding are not
            // counted as user checks, and it is attached again afterwards.
            fg_FaxLog.CellChecked -= fg_FaxLog_CellChecked;

            dvm = new DataViewManager(dsLog);
            dvm.DataViewSettings["FaxLog"].RowFilter = fgFilter;
            fg_FaxLog.ExtendLastCol = true;
            fg_FaxLog.SetDataBinding(dvm, "FaxLog");

            fg_FaxLog.Cols["object"].Visible = false;

            fg_FaxLog.CellChecked += fg_FaxLog_CellChecked;
            fg_FaxLog.AutoSizeCols();
            fg_FaxLog.AutoSizeRows();
        }

        #region Filter 

        /// <summary>
        /// Doubles single quotes so a value like O'Brien becomes O''Brien inside the quoted filter
        /// literal; null is returned unchanged.
        /// </summary>
        String escapeFilterValue(String value)
        {
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// Joins the clauses for the non-default combo choices with "And"; phone P plus status Sent
        /// gives "Phone = 'P' And status  = 'Sent'".
        /// </summary>
        void CreateFilter()
        {
            // filter in the datagrid with string for flexgrid;

            fgFilter = String.Empty;

            if ((String)cb_Phone.SelectedItem != "<Select>")
            {
                fgFilter = fgFilter = "Phone = '" + escapeFilterValue(cb_Phone.SelectedItem.ToString()) + "'";

            }

            if (cb_LogStatus.SelectedIndex != 0)
            {
                if (fgFilter == String.Empty)
                {
                    fgFilter = "status  = '" + escapeFilterValue((String)cb_LogStatus.SelectedItem) + "'";

                }
                else
                {
                    fgFilter = fgFilter + " And status  = '" + escapeFilterValue((String)cb_LogStatus.SelectedItem) + "'";
                }
            }

            // The physician clause is skipped when the trimmed display name of the selected entry
            // is "All,".
            if (physiciansList[cb_OrderingPhysician.SelectedIndex].PhysicianName.Trim() != "All,")
            {
                if (fgFilter == String.Empty)
                {
                    fgFilter = "Physician  = '" + escapeFilterValue(physiciansList[cb_OrderingPhysician.SelectedIndex].PhysicianName) + "'";

                }
                else
                {
                    fgFilter = fgFilter + " And Physician  = '" + escapeFilterValue(physiciansList[cb_OrderingPhysician.SelectedIndex].PhysicianName) + "'";
                }
            }

            if (locationsList[cb_OrderingLocation.SelectedIndex].LocationName.Trim() != "All")
            {
                if (fgFilter == String.Empty)
                {
                    fgFilter = "Location  = '" + escapeFilterValue(locationsList[cb_OrderingLocation.SelectedIndex].LocationName) + "'";
                    // Returning here ends the method the same way as falling through; the location
                    // clause is the last one.
                    return;
                }
                fgFilter = fgFilter + " And Location  = '" + escapeFilterValue(locationsList[cb_OrderingLocation.SelectedIndex].LocationName) + "'";
            }
            return;
        }

        /// <summary>
        /// Rebuilds the filter from all four combos and rebinds without reading the store again;
        /// with no loaded rows it returns before rebinding.
        /// </summary>
        void updateFilter()
        {
            CreateFilter();
            if (dtLog.Rows.Count == 0) return;
            fg_FaxLog.CellChecked -= fg_FaxLog_CellChecked;

            dvm = new DataViewManager(dsLog);
            dvm.DataViewSettings["FaxLog"].RowFilter = fgFilter;

            fg_FaxLog.AutoSizeCols();
            fg_FaxLog.ExtendLastCol = true;
            fg_FaxLog.SetDataBinding(dvm, "FaxLog");

            fg_FaxLog.Cols["object"].Visible = false;

            fg_FaxLog.CellChecked += fg_FaxLog_CellChecked;
            fg_FaxLog.AutoSizeCols();
            fg_FaxLog.AutoSizeRows();
        }

        #endregion Filter

        #endregion Methods

        #region Event Handlers

        /// <summary>
        /// Date and time pickers reload after their dropdown closes, since the window is part of
        /// the read.
        /// </summary>
        private void _ValueChanged_CloseUp(object sender, EventArgs e)
        {
            if (initialize) return;
            setupFaxFg();
        }

        private void rb_CheckedChanged(object sender, EventArgs e)
        {
            // There is no initialize check here because setupFaxFg makes that check itself.
            setupFaxFg();
        }

        private void cb_Phone_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize) return;
            if (cb_Phone.SelectedItem.ToString() == "<Select>")
            {
                // CreateFilter, called from updateFilter, rebuilds fgFilter from every combo, so
                // the value set here is replaced.
                fgFilter = String.Empty;

            }
            else
            {
                fgFilter = "Phone = '" + escapeFilterValue(cb_Phone.SelectedItem.ToString()) + "'";

            }
            updateFilter();
        }

        private void cb_OrderingPhysician_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize) return;

            updateFilter();
        }

        private void cb_OrderingLocation_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize) return;
            updateFilter();
        }

        /// <summary>
        /// Status changes reload rather than only re-filter, because the status is also passed to
        /// ReadAll.
        /// </summary>
        private void _ValueChanged(object sender, EventArgs e)
        {
            if (initialize) return;
            setupFaxFg();
        }

        private void btn_Refresh_Click(object sender, EventArgs e)
        {
            setupFaxFg();
        }


        #region F Grid
        private void fg_FaxLog_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (initialize) return;
            // The cell already holds the new value when this runs, so true means a box was just
            // checked.
            if ((bool)fg_FaxLog.Rows[e.Row][e.Col])
            {
                checkCount++;
            }
            else
            {
                checkCount--;
            }

            if (checkCount > 0)
            {
                outputToolStripMenuItem.Enabled = true;
                DeleteToolStripMenuItem1.Enabled = true;
            }
            else
            {
                outputToolStripMenuItem.Enabled = false;
                DeleteToolStripMenuItem1.Enabled = false;
            }
        }

        private void selectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The loop starts at 1 because row 0 of the grid is the header row.
            for (int i = 1; i < fg_FaxLog.Rows.Count; i++)
            {
                fg_FaxLog.Rows[i]["Resend"] = true;
            }
            outputToolStripMenuItem.Enabled = true;
            DeleteToolStripMenuItem1.Enabled = true;
        }

        private void deselectAllToolStripMenuItem_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < fg_FaxLog.Rows.Count; i++)
            {
                fg_FaxLog.Rows[i]["Resend"] = false;
            }
            outputToolStripMenuItem.Enabled = false;
            DeleteToolStripMenuItem1.Enabled = false;
        }

        /// <summary>
        /// Deletes each checked fax record in turn, then reloads so the grid and the phone list
        /// match the store.
        /// </summary>
        private void DeleteToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            faxque fQ = new faxque();
            for (int i = 1; i < fg_FaxLog.Rows.Count; i++)
            {
                if ((bool)fg_FaxLog.Rows[i]["Resend"])
                {
                    xLabShared.faxque cFQ = (faxque)fg_FaxLog.Rows[i]["object"];
                    fQ.Delete(cFQ);
                }
            }
            setupFaxFg();
        }

        /// <summary>
        /// Re-reads each checked fax by idx, queues it again with a new message uid and "\nResent"
        /// added to its message, then reloads the grid.
        /// </summary>
        private void outputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // 2. interface with Fax
            //  2.1 Read Fax Printer
            xLabShared.xDeviceHelper xDHLP = new xDeviceHelper();
            List<xLabShared.xFaxPrinter> faxDevices = xDHLP.readFaxPrinterAll();
            SoutList sout = new SoutList();
            OoutList oout = new OoutList();           
            faxque fQ = new faxque();
            for (int i = 1; i < fg_FaxLog.Rows.Count; i++)
            {
                if ((bool)fg_FaxLog.Rows[i]["Resend"])
                {
                    xLabShared.faxque cFQ = (faxque)fg_FaxLog.Rows[i]["object"];
                    // The record is read fresh so the update starts from stored values, not from
                    // the copy bound to the grid.
                    cFQ = fQ.Read(cFQ.idx, true);

                    // Faxes with no sample go back as "Validation" and all others as "new".
                    if(cFQ.fax_sid == 0)
                    {
                        cFQ.fax_status = "Validation";
                    }
                    else
                    {
                        cFQ.fax_status = "new";
                    }
                    
                    cFQ.fax_messageUid = System.Guid.NewGuid().ToString();
                    cFQ.fax_message = cFQ.fax_message + "\nResent";
                    fQ.Update(cFQ);                    
                }
            }
            setupFaxFg();
            Cursor.Current = Cursors.Default;           
        }
        #endregion F Grid
        #endregion Event Handlers

        #region IProvideLoggerContext

        /// <summary>
        /// These members give the logger made in InitControl its caller name, log subdirectory and
        /// maximum level.
        /// </summary>
        public string CallerName { get { return "DataServer"; } }
        public string LogDirectory { get { return "xDataServer"; } } // Puts log file into a subdirectory
        LL IProvideLoggerContext.MaxLogLevel { get { return LL.F; } }

        #endregion IProvideLoggerContext

        }
}
