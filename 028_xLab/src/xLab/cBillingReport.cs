/*
 * Builds a billing report for a chosen date range and filters, previews it as a PDF, and sends it
 * to a printer, a fax, e-mail or an export file. InitControl fills the physician, location and
 * billing-type combo boxes, each headed by an "<All>" row with id 0, and must run before anything
 * else. The Start button turns the selected conditions into one SQL WHERE clause that is reused by
 * a count query, a detail query and an export query. It then regroups the detail rows into the
 * Patient, Visit, Sample and Order tables of a crBilling data set and binds that data set to a
 * Crystal report. The menu handlers share crDoc, stream, billedList and dtExport, which only a
 * completed Start run fills, so the menus stay disabled until then. Printing, faxing and e-mailing
 * stamp the listed samples as billed.
 */
using CommonLib;
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CrystalDecisions.CrystalReports.Engine;
using Reporting;
using CrystalDecisions.Shared;
using C1.Win.C1Command;
using C1.Win.C1FlexGrid;
using DevComponents.DotNetBar.Controls;

namespace xLab
{
    public partial class cBillingReport : UserControl, IControlInit
    {
        /// <summary>
        /// File extensions for the three export formats, matching the filters offered in
        /// GetExportFile.
        /// </summary>
        private class FileTypeExtension
        {
            public const string Excel = ".xlsx";
            public const string Word = ".doc";
            public const string Csv = ".csv";
        }

        /// <summary>
        /// Tables that back the combo boxes. Row 0 of each is the "&lt;All&gt;" entry, so a row
        /// index in a table equals the SelectedIndex of its combo box, which the e-mail text relies
        /// on.
        /// </summary>
        DataTable dtDoc;
        DataTable dtLoc;
        DataTable dtBillType;
        /// <summary>
        /// Result of the export query: the same filter as the report, with human-readable column
        /// aliases. The Excel and CSV exports read from it.
        /// </summary>
        DataTable dtExport;

        private enum outTypes { Screen, Printer, Host };

        /// <summary>
        /// Current print or fax target. The Change Output button updates its fields in place, and
        /// the Output menu switches on its type.
        /// </summary>
        private OutPutDevice outputdevice;

        /// <summary>
        /// Report loaded by the last successful Start run. Output, Word export and the PDF stream
        /// all come from it.
        /// </summary>
        private ReportDocument crDoc;
        private Stream stream;

        /// <summary>
        /// s_id of each distinct sample in the last report, in report order. setBilled stamps these
        /// samples.
        /// </summary>
        List<int> billedList;

        xLabShared.GlobalData globalData = xLabShared.GlobalData.Instance;

        public cBillingReport()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the lookup lists, resets the dates and options, and disables the output menus so
        /// that no output can run before a report exists.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;

            // Doctors to list Box
            dtDoc = new DataTable();
            xLabShared.PhysicianHelper doctorsHelper = new xLabShared.PhysicianHelper();

            List<xLabShared.PHYSICIANS> physicians = new List<xLabShared.PHYSICIANS>();
            physicians = doctorsHelper.readPhysiciansAll();

            dtDoc.Columns.Add("docid", typeof(int));
            dtDoc.Columns.Add("docname", typeof(string));

            // The "<All>" row uses id 0, and Start treats SelectedIndex 0 as "no filter", so this
            // row must stay first.
            DataRow dr1 = dtDoc.NewRow();
            dr1["docid"] = 0;
            dr1["docname"] = "<All>";
            dtDoc.Rows.Add(dr1);
            foreach (xLabShared.PHYSICIANS p in physicians)
            {
                dr1 = dtDoc.NewRow();
                dr1["docid"] = p.doc_id.Get();
                dr1["docname"] = p.doc_fname.Get() + " " + p.doc_lname.Get();
                dtDoc.Rows.Add(dr1);
            }

            // DataSource is set before DisplayMember and ValueMember, and SelectedIndex 0 then
            // selects "<All>".
            cb_Doc.DataSource = dtDoc;
            cb_Doc.DisplayMember = "docname";
            cb_Doc.ValueMember = "docid";
            cb_Doc.SelectedIndex = 0;

            //Locations to combobox

            List<xLabShared.LOCATIONS> ls = new List<xLabShared.LOCATIONS>();
            xLabShared.LocationsHelper locHelper = new xLabShared.LocationsHelper();

            ls = locHelper.readLocationsAll();

            dtLoc = new DataTable();
            dtLoc.Columns.Add("locid", typeof(int));
            dtLoc.Columns.Add("locname", typeof(string));

            dr1 = dtLoc.NewRow();
            dr1["locid"] = 0;
            dr1["locname"] = "<All>";
            dtLoc.Rows.Add(dr1);
            foreach (xLabShared.LOCATIONS l in ls)
            {
                dr1 = dtLoc.NewRow();
                dr1["locid"] = l.loc_id.Get();
                dr1["locname"] = l.loc_name.Get();
                dtLoc.Rows.Add(dr1);
            }

            cb_Loc.DataSource = dtLoc;
            cb_Loc.DisplayMember = "locname";
            cb_Loc.ValueMember = "locid";
            cb_Loc.SelectedIndex = 0;

            // Billing to combo box

            xLabShared.BillingHelper BillingHelper = new xLabShared.BillingHelper();
            List<xLabShared.BillType> bts = new List<xLabShared.BillType>();
            bts = BillingHelper.readBillTypeAll();

            dtBillType = new DataTable();
            dtBillType.Columns.Add("bt_id", typeof(int));
            dtBillType.Columns.Add("bt_desc", typeof(string));
            dr1 = dtBillType.NewRow();
            dr1["bt_id"] = 0;
            dr1["bt_desc"] = "<All>";
            dtBillType.Rows.Add(dr1);
            foreach (xLabShared.BillType bt in bts)
            {
                dr1 = dtBillType.NewRow();
                dr1["bt_id"] = bt.bt_id.Get();
                dr1["bt_desc"] = bt.bt_description.Get();
                dtBillType.Rows.Add(dr1);
            }

            cb_BillType.DataSource = dtBillType;
            cb_BillType.DisplayMember = "bt_desc";
            cb_BillType.ValueMember = "bt_id";
            cb_BillType.SelectedIndex = 0;

            // Set dates

            String strdate = DateTime.Now.ToShortDateString();
            // Converting the short date string back to a DateTime drops the time, so both pickers
            // start at midnight today.
            dtp_start.Value = Convert.ToDateTime(strdate);
            dtp_End.Value = Convert.ToDateTime(strdate);

            gViewer1.Visible = false;
            rb_All.Checked = true;
            ckb_ShowVisit.Checked = true;

            DisableMenues();

            //Printers
            OutPutDeviceHelper output = new OutPutDeviceHelper();
            // Reads the initial output device and shows its name in tb_currentPrinter.
            outputdevice = output.initOutPutDevice(tb_currentPrinter);
        }

        /// <summary>
        /// Closes the preview and the PDF stream and always reports the control as not dirty.
        /// </summary>
        public bool isDirty()
        {
            if (gViewer1 != null)
            {
                gViewer1.close();
            }
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
            return false;
        }

        /// <summary>
        /// Runs the report. The previous preview and stream are released first, and the menus are
        /// disabled until this run completes. An empty result or an unreadable report format leaves
        /// the menus disabled.
        /// </summary>
        private void btn_Start_Click(object sender, EventArgs e)
        {
            gViewer1.Visible = false;
            DisableMenues();
            if (gViewer1 != null)
            {
                gViewer1.close();
            }
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }

            xLabShared.DateTimeHandler dth = new xLabShared.DateTimeHandler();

            String fieldlist = "SELECT s_id,CONCAT(pt_lname,' ',pt_fname,' ',pt_mi) AS pat_Name, pt_mrn AS pat_PID, pt_dob AS pat_DOB, o_id, o_sid,v_id, ins_name,s_accno,s_dtcollected,ts_name,ts_cpt,bs_price,(SELECT bt_description FROM billingtype WHERE bt_id = v_billtype) AS bill_Type,(SELECT CONCAT(doc_fname,' ',doc_lname) FROM physicians WHERE doc_id = s_orderphysician) AS s_orderdoc,(SELECT doc_upin FROM physicians WHERE doc_id = s_orderphysician) AS s_upin,(SELECT loc_name FROM locations WHERE loc_id = s_orderlocation) AS s_ordloc From patient ";
            String joins = "LEFT JOIN visit ON v_ptmrn = pt_mrn LEFT JOIN visitins ON vins_vid=v_id LEFT JOIN insurance ON ins_id = vins_pinsurance LEFT JOIN samples ON s_visit = v_id LEFT JOIN orders ON o_sid=s_id LEFT JOIN teststatic ON ts_id = o_testid LEFT JOIN billschedule ON bs_item=ts_id AND bs_itemtype = 0 AND bs_billtype = v_billtype ";

            string datestr = "{0} {1}";
            // The whole end day is included. When start and end are the same day, the range runs
            // from 00:00 to 23:59 of that day.
            DateTime startdate = Convert.ToDateTime(string.Format(datestr, dtp_start.Value.ToShortDateString(), "00:00"));
            DateTime enddate = Convert.ToDateTime(string.Format(datestr, dtp_End.Value.ToShortDateString(), "23:59"));

            String where = string.Empty;
            // Filters on the received time only when that radio button is chosen. Otherwise it
            // filters on the collected time, the default set in the designer.
            if (rb_Received.Checked)
            {
                where = string.Format("Where s_dtreceived >='{0}' And s_dtreceived <= '{1}' ", dth.returnDBDateTime(startdate), dth.returnDBDateTime(enddate));
            }
            else
            {
                where = string.Format("Where s_dtcollected >='{0}' And s_dtcollected <= '{1}' ", dth.returnDBDateTime(startdate), dth.returnDBDateTime(enddate));
            }
            // Samples that were never billed hold the database form of DateTime.MinValue in
            // s_dtbilled. New Only keeps those rows, Rebill Only excludes them, and All adds no
            // condition.
            if (rb_New.Checked)
            {
                where = string.Format("{0} And s_dtbilled ='{1}'", where, dth.returnDBDateTime(DateTime.MinValue));
            }
            if (rb_Resend.Checked)
            {
                where = string.Format("{0} And s_dtbilled <> '{1}'", where, dth.returnDBDateTime(DateTime.MinValue));
            }

            // Index 0 is "<All>", so only a real selection adds a condition. SelectedValue holds
            // the integer id from the table's id column.
            if (cb_Doc.SelectedIndex != 0)
            {
                where = string.Format("{0} And s_orderphysician = {1}", where, Convert.ToInt32(cb_Doc.SelectedValue));
            }

            if (cb_Loc.SelectedIndex != 0)
            {
                where = string.Format("{0} And s_orderlocation = {1}", where, Convert.ToInt32(cb_Loc.SelectedValue));
            }

            // There are four cases. A type with the box checked gives "= id OR IS NULL". A type
            // alone gives "= id". "<All>" without the box gives "IS NOT NULL". "<All>" with the
            // box adds nothing. After these, a fixed condition keeps only orders with status V on
            // tests not flagged noreport.
            if (cb_BillType.SelectedIndex != 0)
            {
                if (ckb_NoBillType.Checked)
                {
                    where = string.Format("{0} And (v_billtype = {1} OR v_billtype IS NULL) ", where, Convert.ToInt32(cb_BillType.SelectedValue));
                }
                else
                {
                    where = string.Format("{0} And v_billtype = {1}", where, Convert.ToInt32(cb_BillType.SelectedValue));
                }
            }
            else
            {
                if (!ckb_NoBillType.Checked)
                {
                    where = string.Format("{0} And v_billtype IS NOT NULL", where);
                }
            }
            where = string.Format("{0} And o_status = '{1}' And ts_noreport IS FALSE ", where, "V");

            // The grouping loop below depends on this order. Rows for one patient, then one visit,
            // must arrive next to each other.
            String order = " ORDER BY pat_PID,v_id,s_dtcollected";


            // Uses the same joins and filter without the field list, so it counts joined rows, one
            // per matching order row, before the heavier queries run.
            String SQL = "Select Count(*) From patient " + joins + where;

            xLabShared.PatientHelper ph = new xLabShared.PatientHelper();

            int count = ph.genericCountQuery(SQL);
            // An empty result shows the red feedback label and stops before any report is built.
            if (count == 0)
            {
                lbl_Feedback.Text = "No samples found" + Environment.NewLine + "matching your criteria";
                lbl_Feedback.Visible = true;
                return;
            }
            else if (count > 500)
            {
                // Above 500 rows the user can cancel before the detail and export queries run.
                DialogResult reply = MessageBox.Show("Over 500 samples will be reported.  This can take several minuets are you sure you wish to proceed?", "Warning", MessageBoxButtons.YesNo);
                if (reply == DialogResult.No) { return; }
            }


            SQL = fieldlist + joins + where + order;
            DataTable dt = new DataTable();

            Cursor.Current = Cursors.WaitCursor;

            dt = ph.genericDtQuery(SQL);

            // Reuses the same WHERE clause, so the Excel and CSV exports cover exactly the rows in
            // the report. It orders by pt_mrn, which is the column pat_PID aliases in the detail
            // query.
            String exportSql = "SELECT CONCAT(pt_lname,' ',pt_fname,' ',pt_mi) AS 'Patient Name', pt_mrn AS 'Medical Record',\r\nDATE_FORMAT(pt_dob,'%m/%d/%Y') AS 'DOB', \r\nv_id AS 'Visit Id', \r\n(SELECT bt_description FROM billingtype WHERE bt_id = v_billtype) AS 'Billing Type',\r\nins_name 'Insurance Company', ins_carriercode AS 'Carrier Code',\r\ns_accno AS 'Accession', DATE_FORMAT(s_dtcollected,'%m/%d/%Y %r') AS 'Collected',\r\nts_code AS 'Test Code',ts_name AS 'Test Name',ts_cpt AS 'CPT',bs_price AS 'Price',\r\n(SELECT CONCAT(doc_fname,' ',doc_lname) FROM physicians WHERE doc_id = s_orderphysician) AS 'Ordering Physician',\r\n(SELECT doc_upin FROM physicians WHERE doc_id = s_orderphysician) AS  'UPIN',\r\n(SELECT loc_name FROM locations WHERE loc_id = s_orderlocation) AS 'Ordering Location' \r\nFROM patient \r\nLEFT JOIN visit ON v_ptmrn = pt_mrn \r\nLEFT JOIN visitins ON vins_vid=v_id \r\nLEFT JOIN insurance ON ins_id = vins_pinsurance \r\nLEFT JOIN samples ON s_visit = v_id \r\nLEFT JOIN orders ON o_sid=s_id \r\nLEFT JOIN teststatic ON ts_id = o_testid \r\nLEFT JOIN billschedule ON bs_item=ts_id AND bs_itemtype = 0 AND bs_billtype = v_billtype \r\n" + where + "\r\nORDER BY pt_mrn,v_id,s_dtcollected";

            dtExport = ph.genericDtQuery(exportSql);

            lbl_Feedback.Visible = false;

            crBilling b_data = new crBilling();

            String s = string.Empty;
            String t = string.Empty;
            String v = string.Empty;

            // Rebuilt on every run, so output and e-mail only stamp the samples of the latest
            // report.
            billedList = new List<int>();

            // The sorted rows are split into a hierarchy by comparing key values with those of the
            // previous row. A new patient, visit or sample row starts whenever its key changes.
            // Every source row becomes one Order row.
            foreach (DataRow row in dt.Rows)
            {

                // s, t and v start empty, so the first row always opens a patient, a visit and a
                // sample.
                if (s != row["pat_PID"].ToString())
                {
                    s = row["pat_PID"].ToString();
                    DataRow p = b_data.Tables["Patient"].NewRow();
                    p["pat_Name"] = row["pat_Name"].ToString();
                    p["pat_PID"] = row["pat_PID"].ToString();
                    p["pat_DOB"] = dth.convertdbDate2str(row["pat_DOB"].ToString());
                    p["DateRange"] = dtp_start.Value.ToString("MM/dd/yyyy") + " To " + dtp_End.Value.ToString("MM/dd/yyyy");
                    b_data.Tables["Patient"].Rows.Add(p);
                }
                // The visit key is compared only with the previous row, so one visit produces a
                // single Visit row because rows are sorted by v_id within each patient.
                if (t != row["v_id"].ToString())
                {
                    t = row["v_id"].ToString();
                    DataRow v_data = b_data.Tables["Visit"].NewRow();
                    v_data["v_id"] = t;
                    v_data["v_billtype"] = row["bill_Type"].ToString();
                    v_data["v_ptmrn"] = row["pat_PID"].ToString();
                    v_data["v_ins_name"] = row["ins_name"].ToString();
                    v_data["Show"] = ckb_ShowVisit.Checked;
                    b_data.Tables["Visit"].Rows.Add(v_data);
                }

                // A sample's s_id is added to billedList only when its accession number first
                // appears in this run of rows, which keeps one entry per sample.
                if (v != row["s_accno"].ToString())
                {
                    v = row["s_accno"].ToString();
                    billedList.Add(Convert.ToInt32(row["s_id"]));
                    DataRow s_data = b_data.Tables["Sample"].NewRow();
                    s_data["s_accno"] = v;
                    s_data["s_dtcollected"] = dth.convertdbDate2str(row["s_dtcollected"]);
                    s_data["s_orderdoc"] = row["s_orderdoc"].ToString();
                    s_data["s_ordloc"] = row["s_ordloc"].ToString();
                    s_data["s_upin"] = row["s_upin"].ToString();
                    s_data["s_visit"] = t;
                    s_data["s_id"] = Convert.ToInt32(row["s_id"]);
                    s_data["s_icd1"] = string.Empty;
                    s_data["s_icd2"] = string.Empty;
                    s_data["s_icd3"] = string.Empty;

                    //Get icd codes

                    String icd_SQL = "SELECT * FROM xsamptoicd Where x_sid = " + Convert.ToInt32(row["s_id"]).ToString() + " ORDER BY x_seq ";
                    DataTable icd_dt = ph.genericDtQuery(icd_SQL);

                    foreach (DataRow seq in icd_dt.Rows)
                    {
                        // ICD codes are sorted into lines by x_seq. Values below 3 go to Primary,
                        // 3 and 4 to Secondary, and 5 or more to Tertiary. For example, seq 1 A, 2
                        // B, 3 C and 5 D give "Primary: A  B", "Secondary: C" and "Tertiary: D".
                        if (Convert.ToInt32(seq["x_seq"]) < 3)
                        {
                            if (s_data["s_icd1"].ToString() == string.Empty)
                            {
                                s_data["s_icd1"] = "Primary: ";
                                s_data["s_icd1"] += seq["x_icd"].ToString();
                            }
                            else
                            {
                                s_data["s_icd1"] += "  " + seq["x_icd"].ToString();
                            }
                        }
                        else
                        {
                            if (Convert.ToInt32(seq["x_seq"]) > 4)
                            {
                                if (s_data["s_icd3"].ToString() == string.Empty)
                                {
                                    s_data["s_icd3"] = "Tertiary: ";
                                    s_data["s_icd3"] += seq["x_icd"].ToString();
                                }
                                else
                                {
                                    s_data["s_icd3"] += "  " + seq["x_icd"].ToString();
                                }
                            }
                            else
                            {
                                if (s_data["s_icd2"].ToString() == string.Empty)
                                {
                                    s_data["s_icd2"] = "Secondary: ";
                                    s_data["s_icd2"] += seq["x_icd"].ToString();
                                }
                                else
                                {
                                    s_data["s_icd2"] += "  " + seq["x_icd"].ToString();
                                }
                            }
                        }
                    }

                    b_data.Tables["Sample"].Rows.Add(s_data);
                }
                // Each order gets its own ICD list, joined with commas, so codes A and B become
                // "A,B". An order with no codes gets an empty string.
                DataRow o = b_data.Tables["Order"].NewRow();
                DataTable o_icd = new DataTable();
                SQL = string.Format("SELECT x_icd FROM xordtoicd WHERE x_oid = {0}", Convert.ToInt32(row["o_id"]));
                o_icd = ph.genericDtQuery(SQL);
                String o_codes = string.Empty;
                foreach (DataRow r in o_icd.Rows)
                {
                    if (o_codes == string.Empty)
                    {
                        o_codes = r["x_icd"].ToString();
                    }
                    else
                    {
                        o_codes = string.Format("{0},{1}", o_codes, r["x_icd"].ToString());
                    }

                }




                o["TestName"] = row["ts_name"].ToString();
                o["ICD"] = o_codes;
                o["Price"] = row["bs_price"];
                o["o_sid"] = Convert.ToInt32(row["o_sid"]);
                o["CPT"] = row["ts_cpt"].ToString();

                b_data.Tables["Order"].Rows.Add(o);

            }

            xLabShared.ReportDataHelper repHelper = new xLabShared.ReportDataHelper();
            crDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();

            // Only a CrystalReportsException from loading the report layout is caught. It is
            // reported through the feedback label and the run stops with the menus still disabled.
            try
            {
                String filePath = repHelper.returnItemPath(xLabShared.ReportDataType.BillingReport);
                crDoc.Load(filePath);
            }
            catch (CrystalReportsException)
            {
                lbl_Feedback.Text = "Error reading Report format";
                lbl_Feedback.Visible = true;
                return;
            }

            // The report reads the crBilling tables built above.
            crDoc.SetDataSource(b_data);

            // The PDF stream stays open in the field. It feeds the preview and is the stream
            // e-mailed later. It is closed at the next run or in isDirty, and output replaces it
            // with a fresh export.
            stream = crDoc.ExportToStream(ExportFormatType.PortableDocFormat);
            Stream RTF = crDoc.ExportToStream(ExportFormatType.WordForWindows);
            Stream tabText = crDoc.ExportToStream(ExportFormatType.TabSeperatedText);

            Cursor.Current = Cursors.Default;
            // The viewer is shown only when the PDF export returned a stream.
            if (stream != null)
            {
                gViewer1.open(stream);
                gViewer1.Visible = true;
            }
            // From here on crDoc, stream, billedList and dtExport hold the current report, so the
            // output menus can use them.
            EnableMenues();

        }

        /// <summary>
        /// Asks for a new output device. If the dialog returns kvDeviceNone, the previous device is
        /// kept.
        /// </summary>
        private void btn_ChangeOutput_Click(object sender, EventArgs e)
        {
            OutPutDeviceHelper output = new OutPutDeviceHelper();
            OutPutDevice newoutput = output.selectOutPutDevice(tb_currentPrinter, dPrintDialogType.All);
            if (newoutput.type == prineTia.Framework.kvDeviceType.kvDeviceNone)
            {
                return;
            }
            // The fields are copied into the existing object rather than replacing it.
            outputdevice.devid = newoutput.devid;
            outputdevice.type = newoutput.type;
            outputdevice.name = newoutput.name;
        }

        /// <summary>
        /// Turns off Output, e-mail and Export together.
        /// </summary>
        private void DisableMenues()
        {
            OutputToolStripMenuItem.Enabled = false;
            eMailF5ToolStripMenuItem.Enabled = false;
            exportToolStripMenuItem.Enabled = false;
        }

        private void EnableMenues()
        {
            OutputToolStripMenuItem.Enabled = true;
            eMailF5ToolStripMenuItem.Enabled = true;
            exportToolStripMenuItem.Enabled = true;
        }

        /// <summary>
        /// The preview is closed and its stream replaced by a fresh PDF export before output, so
        /// a later e-mail still has one. The viewer stays hidden afterwards.
        /// </summary>
        private void OutputToolStripMenuItem_Click(object sender, EventArgs e)
        {
            xLabShared.xDeviceHelper deviceHelper = new xLabShared.xDeviceHelper();
            Common.OutputHelper output = new Common.OutputHelper(globalData.xLabGUID, StartUp.gs_log);

            // First dispose of the loaded report in the gViewer
            if (gViewer1 != null)
            {
                gViewer1.close();
            }
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
                stream = crDoc.ExportToStream(ExportFormatType.PortableDocFormat);
            }

            // Hide the gViewer
            gViewer1.Visible = false;
            Cursor.Current = Cursors.WaitCursor;
            // kvDeviceNone, or a device id with no matching printer or fax record, returns without
            // sending or stamping. Other device types do nothing.
            switch (outputdevice.type)
            {
                case prineTia.Framework.kvDeviceType.kvDeviceNone:
                    return;
                case prineTia.Framework.kvDeviceType.kvPrinter:
                    Common.ReportPrinterDto printer = Common.ReportPrinterModel.ReadPrinterByDevId(outputdevice.devid);
                    if (printer == null)
                    {
                        return;
                    }
                    // Samples are stamped as billed before the report is handed to the printer,
                    // after the printer record has been found.
                    setBilled();
                    output.printCrystal(crDoc, printer, Common.FENRILIAMessageType.ManagementReport);
                    break;
                case prineTia.Framework.kvDeviceType.kvFax:
                    Common.FaxPrinterDto faxprinter = Common.DeviceModel.ReadFaxPrinter(outputdevice.devid);
                    if (faxprinter == null)
                    {
                        return;
                    }
                    setBilled();
                    output.faxCrystal(crDoc, faxprinter, Common.FENRILIAMessageType.ManagementReport, "");
                    break;
                default:
                    break;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Sets s_dtbilled to now on each sample from the last report that still holds
        /// DateTime.MinValue. Samples that were already billed keep their first billed time, so
        /// rebilling does not move it.
        /// </summary>
        private void setBilled()
        {
            xLabShared.PatientHelper ph = new xLabShared.PatientHelper();

            foreach (int s_id in billedList)
            {
                xLabShared.Sample s = ph.readSample(s_id);
                if (s.s_dtbilled.Get() == DateTime.MinValue)
                {
                    s.s_dtbilled.Set(DateTime.Now);
                    ph.writeSample(s);
                }
            }
        }

        /// <summary>
        /// Opens the help page from the program data folder through the shell.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String path = string.Format(@"{0}\Help\Reports\BillingReport.html",globalData.programDataPath );
            try
            {
                System.Diagnostics.Process.Start(path);
            }

            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // For a Win32Exception, a message box appears only for this one error code. Other
                // Win32Exceptions pass silently, while any other exception shows its message.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }

        /// <summary>
        /// Without a configured e-mail server nothing happens. The subject, body and attachment
        /// name come from the current date pickers and combo selections, not from values saved when
        /// the report was built.
        /// </summary>
        private void eMailF5ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            xLabShared.eMailHelper emailHelper = new xLabShared.eMailHelper();

            xLabShared.eMailServer server = emailHelper.readEmailServer();

            if (server != null)
            {


                String sdate = dtp_start.Value.ToString("MM/dd/yyyy");
                String edate = dtp_End.Value.ToString("MM/dd/yyy");
                String fname = "BillingReport_" + dtp_start.Value.ToString("MMddyyyy") + "_" + dtp_End.Value.ToString("MMddyyyy");

                String subject = "Billing Report From " + sdate + " to " + edate;
                // Reads the display column (index 1) of the row at each combo box's SelectedIndex.
                // This works because every table has the same row order as its combo box.
                String msg = string.Format("Attached Billing Report is for:\r\nLocation: {0}\r\nPhysician: {1}\r\nBilling Type: {2}",
                    dtLoc.Rows[cb_Loc.SelectedIndex][1], dtDoc.Rows[cb_Doc.SelectedIndex][1], dtBillType.Rows[cb_BillType.SelectedIndex][1]);
                String atFile = fname + ".pdf";

                dEmail emailscreen = new dEmail(subject, msg, atFile, true);

                emailscreen.ShowDialog();

                if (emailscreen.email_ == null)
                {
                    return;
                }

                // If sending fails, the error is shown and setBilled is skipped. Only a successful
                // send stamps the samples.
                try
                {
                    Cursor.Current = Cursors.WaitCursor;
                    Common.OutputHelper output = new Common.OutputHelper(globalData.xLabGUID, null);
                    // Sends the PDF stream held in the field, which the Output menu renews after
                    // closing the preview.
                    output.eMailStream(stream, emailscreen.email_);
                }
                catch (Exception f2)
                {
                    MessageBox.Show("Email Error: " + f2.Message);
                    Cursor.Current = Cursors.Default;
                    return;
                }
                // Set Dates as printed
                setBilled();

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// Rewinds the source stream and copies it into a new file at filepath\filename,
        /// overwriting any file already there. It returns false if the copy throws. File creation
        /// errors are not caught.
        /// </summary>
        private bool StreamToFile(Stream fs, string filepath, string filename)
        {
            using (var fileStream = System.IO.File.Create(System.IO.Path.Combine(filepath, filename)))
            {
                try
                {
                    fs.Seek(0, SeekOrigin.Begin);
                    fs.CopyTo(fileStream);

                }
                catch (Exception)
                {
                    return false;
                }
                return true;
            }

        }

        /// <summary>
        /// Shows a save dialog with Excel preselected as filter 1. It returns the chosen path, or
        /// an empty string if the user cancels.
        /// </summary>
        private string GetExportFile()
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.InitialDirectory = @"c:\";
            sfd.Filter = "excel (*.xlsx)|*.xlsx|" +
                            "Word (*.doc)|*.doc|" +
                            "Comma Separated (.csv)|*.csv";
            sfd.FilterIndex = 1;
            sfd.AddExtension = true;

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                return sfd.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Exports the export-query table rather than the report, so columns use the SQL aliases.
        /// </summary>
        private void toExcelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Common.APExport.ApvExportExcel(dtExport);

        }

        /// <summary>
        /// Exports a fresh Word export of the loaded report.
        /// </summary>
        private void toWordToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Stream st = crDoc.ExportToStream(ExportFormatType.WordForWindows);
            Common.APExport.ApvExportWord(st);
        }

        /// <summary>
        /// Exports the same table as the Excel export, in CSV form.
        /// </summary>
        private void toCsvToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Common.APExport.ApvExportCsv(dtExport);
        }
    }
}
