/*
 * A database integrity dialog that runs a set of repair and report passes over sample, order,
 * result, output and lookup tables, each pass chosen by a check box. Load rebuilds the list of
 * output devices for the device combo box. The Start click runs every checked pass in a fixed
 * order on the UI thread, sending SQL through PatientHelper and moving two progress bars through
 * the reset and update helpers. The Missing Cups pass logs its changes to a timestamped text file,
 * and the Order Physician pass writes a CSV report whose path is shown on the form. checkDefault
 * and updateDefault serve the Defaults pass, and two other buttons open separate dialogs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using prineTia.Framework;
using xLabShared;
namespace xLab
{
    public partial class dIntegrity : Form
    {
        /// <summary>
        /// Shared singleton that supplies the current user id and name and the program-data folder
        /// where the log and CSV files from the Start handler are written.
        /// </summary>
        GlobalData globalData = GlobalData.Instance;
        /// <summary>
        /// Used by checkDefault; btn_Go_Click declares a local PatientHelper with the same name,
        /// which hides this field inside that handler.
        /// </summary>
        PatientHelper ph = new PatientHelper();
        /// <summary>
        /// Reads the defaults rows for the Defaults pass and writes back any entry that
        /// updateDefault resets.
        /// </summary>
        defaultHelper dh = new defaultHelper();
        /// <summary>
        /// Filled in Load with the output devices; the combo box lists their names after a leading
        /// placeholder, and the Output To Reviewed pass looks up the chosen device here by name.
        /// </summary>
        List<xDevice> OutputList = new List<xDevice>();
        public dIntegrity()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Puts the dialog back into its pre-run state each time it loads and rebuilds the device
        /// list and combo box from the stored devices.
        /// </summary>
        private void dIntegrity_Load(object sender, EventArgs e)
        {


            btn_Close.Visible = false;
            btn_Go.Visible = true;
            // Moves Close up from its designer position so that it appears above the bottom button
            // row when a run finishes.
            btn_Close.Location = new Point(400, 291);
            // Only these nine check boxes are cleared here; Reviewed Consistency, Order Physician,
            // Output To Reviewed and Sample Fix All keep the state the designer gives them.
            ckb_16Bug.Checked = false;
            ckb_Consistancy.Checked = false;
            ckb_Defaults.Checked = false;
            ckb_DeletedWorklist.Checked = false;
            ckb_MissingCups.Checked = false;
            ckb_PrintOrder.Checked = false;
            ckb_SamplesReviewed.Checked = false;
            ckb_Soutlist.Checked = false;
            ckb_XtestResult.Checked = false;
            lbl_CheckComplete.Visible = false;
            xDeviceHelper xdh = new xDeviceHelper();
            List<xDevice> devlist = xdh.readAllDevices();
            // Keeps a device only when its direction is OutIn and its type is one of the six
            // output or results types listed; any other direction or type leaves it out.
            OutputList = devlist.FindAll(xd => {
                if(xd.dev_dir == DeviceDirection.OutIn)
                {
                    switch (xd.dev_type)
                    {
                        case kvDeviceType.GeneralOutput:
                        case kvDeviceType.OrderOutput:
                        case kvDeviceType.RISOutput:
                        case kvDeviceType.RISResults:
                        case kvDeviceType.LIMSExicOutput:
                        case kvDeviceType.LIMSExicResults:
                            return true;
                    }
                }
                return false;
            });
            cb_Device.Items.Clear();
            // Index 0 is a placeholder, so the device at OutputList position n appears at combo
            // index n + 1; the Output To Reviewed pass treats index 0 as no device chosen.
            cb_Device.Items.Add("<Select>");
            foreach(xDevice xd in OutputList)
            {
                cb_Device.Items.Add(xd.dev_name.Get());
            }
            cb_Device.SelectedIndex = 0;
        }
        /// <summary>
        /// Runs every checked pass in the order written below, synchronously on the UI thread, so
        /// the window only repaints through the Refresh calls in the progress helpers. Start is
        /// hidden for the run and shown again together with Close at the end.
        /// </summary>
        private void btn_Go_Click(object sender, EventArgs e)
        {
            btn_Go.Visible = false;
            // Collects readable change lines from the Missing Cups pass; they are written to a
            // timestamped text file once the first four passes are done.
            List<string> misMatches = new List<string>();
            PatientHelper ph = new PatientHelper();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            DataTable dt1 = new DataTable();
            DataTable chkDt = new DataTable();
            string query = string.Empty;
            if (ckb_DeletedWorklist.Checked)
            {
                // Joins each cup to its sample, cup result and result, and keeps only pairs whose
                // result status and cup result status differ; a row where either status is NULL
                // fails the != test and is not returned.
                query = "SELECT r_id,s_accno,s_id, s_status, r_status, cr_rstatus, r_raw, cup_idx, cr_idx, r_resultinfrom " +
                    "FROM cups LEFT JOIN samples ON s_id = cup_sid " +
                    "LEFT JOIN cresults ON cr_cup = cup_idx " +
                    "LEFT JOIN results ON r_id = cr_rid " +
                    "WHERE r_status != cr_rstatus ";
                dt3 = ph.genericDtQuery(query);
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                // Both bars are sized to the mismatch count, but only the detail bar advances
                // inside the loop below.
                resetProgress(dt3.Rows.Count, "Processing Samples");
                pb_detail.Visible = true;
                lbl_detail.Text = "Results";
                lbl_detail.Visible = true;
                resetProgressDetail(dt3.Rows.Count, "Processing Orders");
                foreach (DataRow dr in dt3.Rows)
                {
                    // Picks which side wins: a deleted result with a live cup result takes the cup
                    // result's status, a deleted cup result with a live result takes the result's
                    // status, and any other mismatch takes the cup result's status. For example
                    // r_status 'D' with cr_rstatus 'C' sets the result to 'C'.
                    string newStatus = "C";
                    if (((string)dr["r_status"] == "D") && ((string)dr["cr_rstatus"] != "D"))
                    {
                        query = string.Format("Update results set r_status = '{0}' Where r_id = {1}", (string)dr["cr_rstatus"], (int)dr["r_id"]);
                        ph.genericNonQuery(query);
                        newStatus = (string)dr["cr_rstatus"];
                    }
                    else if (((string)dr["cr_rstatus"] == "D") && ((string)dr["r_status"] != "D"))
                    {
                        query = string.Format("Update cresults Set cr_rstatus = '{0}' Where cr_idx = {1}", (string)dr["r_status"], (int)dr["cr_idx"]);
                        ph.genericNonQuery(query);
                        newStatus = (string)dr["r_status"];
                    }
                    else
                    {
                        query = string.Format("Update results set r_status = '{0}' Where r_id = {1}", (string)dr["cr_rstatus"], (int)dr["r_id"]);
                        ph.genericNonQuery(query);
                        newStatus = (string)dr["cr_rstatus"];
                    }
                    // The sample takes the same status, so a sample with several mismatched rows
                    // ends with the status of the last row processed.
                    query = string.Format("Update samples set s_status = '{0}' Where s_id = {1} ", newStatus, (int)dr["s_id"]);
                    ph.genericNonQuery(query);
                    updateProgressDetail();
                }

            }
            // Consistency pass, run once for each non-deleted sample in three steps: delete orders
            // that have no live results, prune duplicated result codes, then recompute each
            // order's status from its remaining results.
            if (ckb_Consistancy.Checked)
            {
                query = "SELECT s_id, s_status FROM samples WHERE s_status != 'D'";
                DataTable dt = ph.genericDtQuery(query);
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                resetProgress(dt.Rows.Count, "Processing Samples");
                pb_detail.Visible = false;
                lbl_detail.Visible = false;
                foreach (DataRow dr in dt.Rows)
                {
                    updateProgress();
                    // Lists the sample's orders; GROUP BY o_id folds the extra rows the xtsrs join
                    // produces for a test linked to several results.
                    query = "SELECT o_id, o_testid, o_sid FROM orders " +
                        "LEFT JOIN xtsrs ON x_ts = o_testid " +
                        string.Format("Where o_sid = {0} ", (int)dr["s_id"]) +
                        "GROUP BY o_id";
                    dt2 = ph.genericDtQuery(query);
                    
                    foreach (DataRow row in dt2.Rows)
                    {
                        // Counts the sample's non-deleted results whose result id is linked to the
                        // order's test in xtsrs; an order with none left is marked deleted.
                        query = "SELECT Count(*) FROM results " +
                            string.Format("LEFT JOIN xtsrs ON x_ts = {0} ", (int)row["o_testid"]) +
                           string.Format("WHERE r_sid = {0} AND r_rsid = x_rs And r_status != 'D'", (int)row["o_sid"]);
                        int resCount = ph.genericCountQuery(query);
                        if (resCount == 0)
                        {
                            query = string.Format("Update orders Set o_status = 'D' Where o_id = {0}", (int)row["o_id"]);
                            ph.genericNonQuery(query);
                        }

                    }
                    // Finds result codes that occur more than once among the sample's results in
                    // status 'V', 'R' or 'S', one row per code.
                    query = "SELECT rs_code,r_id, r_sid, COUNT(*) FROM results " +
                        "LEFT JOIN resultstatic ON rs_id = r_rsid " +
                        string.Format("WHERE r_sid = {0} AND r_status IN('V', 'R', 'S') ", (int)dr["s_id"]) +
                        "GROUP BY rs_code HAVING COUNT(*) > 1 ";
                    dt2 = ph.genericDtQuery(query);
                    foreach (DataRow row in dt2.Rows)
                    {
                        // Loads every row for that code in any status; single quotes inside the
                        // code are doubled so the value stays inside the quoted literal.
                        query = "SELECT rs_code, r_status, r_id, r_sid, r_raw, r_resultinfrom  FROM results " +
                            "LEFT JOIN resultstatic ON rs_id = r_rsid " +
                            string.Format("WHERE r_sid = {0} AND rs_code = '{1}'", (int)dr["s_id"], row["rs_code"].ToString().Replace("'", "''"));
                        dt1 = ph.genericDtQuery(query);
                        bool isVerified = false;
                        // fl1 is taken once, before any of the deletes below, so isVerified
                        // reflects the rows as they stood at this point.
                        DataRow[] fl1 = dt1.Select("r_status = 'V'");
                        if (fl1.Length != 0)
                        {
                            isVerified = true;
                        }
                        // With two or more verified rows, verified rows that have no raw value are
                        // marked deleted; verified rows with a raw value are kept.
                        if (fl1.Length > 1)
                        {
                            for (int tt = 0; tt < fl1.Length; tt++)
                            {
                                if (string.IsNullOrEmpty(fl1[tt]["r_raw"].ToString()))
                                {
                                    query = string.Format("Update results set r_status = 'D' Where r_id = {0}", (int)fl1[tt]["r_id"]);
                                    ph.genericNonQuery(query);
                                }
                            }
                        }
                        if (isVerified)
                        {
                            // Reloads the rows so the statuses just written are seen, then marks
                            // every row that is not verified as deleted. For example rows V, R and
                            // S for one code leave only the V row live.
                            query = "SELECT rs_code, r_status, r_id, r_sid, r_raw, r_resultinfrom  FROM results " +
                            "LEFT JOIN resultstatic ON rs_id = r_rsid " +
                            string.Format("WHERE r_sid = {0} AND rs_code = '{1}'", (int)dr["s_id"], row["rs_code"].ToString().Replace("'", "''"));
                            dt1 = ph.genericDtQuery(query);
                            foreach (DataRow drr in dt1.Rows)
                            {
                                if (drr["r_status"].ToString() != "V")
                                {
                                    query = string.Format("Update results Set r_status = 'D' Where r_id = {0}", (int)drr["r_id"]);
                                    ph.genericNonQuery(query);
                                }

                            }
                        }
                    }
                    // Reloads the orders after the deletes above so the status step sees the
                    // current set.
                    query = "SELECT o_id, o_testid, o_sid FROM orders " +
                        "LEFT JOIN xtsrs ON x_ts = o_testid " +
                        string.Format("Where o_sid = {0} ", (int)dr["s_id"]) +
                        "GROUP BY o_id";
                    dt2 = ph.genericDtQuery(query);
                    foreach (DataRow row in dt2.Rows)
                    {
                        // Reads the statuses of the sample's live results linked to this order's
                        // test; when no rows come back the order status is left untouched.
                        query = "SELECT r_status FROM results " +
                            string.Format("LEFT JOIN xtsrs ON x_ts = {0} ", (int)row["o_testid"]) + 
                           string.Format("WHERE r_sid = {0} AND r_rsid = x_rs AND r_status != 'D' AND r_status != 'V'", (int)dr["s_id"]);

                        chkDt = ph.genericDtQuery(query);
                        if (chkDt.Rows.Count >= 1)
                        {
                            // Branches are tested in the order written and the first match sets
                            // the order status: 'S' or 'R' map to 'S', then 'C', then 'O', and any
                            // other status found sets 'D'.
                            if (chkDt.Select("r_status = 'V'").Length != 0)
                            {
                                query = string.Format("Update orders Set o_status = 'V' Where o_id = {0}", (int)row["o_id"]);
                                ph.genericNonQuery(query);
                            }
                            else if ((chkDt.Select("r_status = 'S'").Length != 0) || (chkDt.Select("r_status = 'R'").Length != 0))
                            {
                                query = string.Format("Update orders Set o_status = 'S' Where o_id = {0}", (int)row["o_id"]);
                                ph.genericNonQuery(query);
                            }
                            else if (chkDt.Select("r_status = 'C'").Length != 0)
                            {
                                query = string.Format("Update orders Set o_status = 'C' Where o_id = {0}", (int)row["o_id"]);
                                ph.genericNonQuery(query);
                            }
                            else if (chkDt.Select("r_status = 'O'").Length != 0)
                            {
                                query = string.Format("Update orders Set o_status = 'O' Where o_id = {0}", (int)row["o_id"]);
                                ph.genericNonQuery(query);
                            }
                            else
                            {
                                query = string.Format("Update orders Set o_status = 'D' Where o_id = {0}", (int)row["o_id"]);
                                ph.genericNonQuery(query);
                            }
                        }

                    }
                }
            }
            // Finds accessions that have cup tests but no order row at all, where the LEFT JOIN
            // leaves o_testid NULL; GROUP BY s_accno gives one row, and so one new order, per
            // accession.
            if (ckb_16Bug.Checked)
            {
                query = "SELECT ts_code, s_id, s_accno, cup_idx,cup_id, ct_idx, ct_oid, ct_tsid, cont_idx,cont_id, s_collected,s_dtcollected,s_bycollected,s_visit, s_dtordered,s_byordered " +
                    "FROM samples " +
                    "LEFT JOIN orders ON o_sid = s_id " +
                    "LEFT JOIN teststatic ON ts_id = o_testid " +
                    "LEFT JOIN cups ON cup_sid = s_id " +
                    "LEFT JOIN ctests ON ct_cup = cup_idx " +
                    "LEFT JOIN container ON cont_sid = s_id " +
                    "WHERE o_testid IS NULL " +
                    "AND ct_idx IS NOT NULL " +
                    "GROUP BY s_accno";
                dt2 = ph.genericDtQuery(query);
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                resetProgress(dt2.Rows.Count, "Processing Samples");

                foreach (DataRow dr in dt2.Rows)
                {
                    // The new order copies its test from the cup test, its container from the
                    // sample's container, and its dates, users and visit from the sample.
                    Sample s = ph.readSample(Convert.ToInt32(dr["s_id"]));
                    Order o = new Order();
                    o.o_testid.Set(dr["ct_tsid"]);
                    o.o_containerid.Set(dr["cont_idx"]);
                    // A collected sample gives status 'C' plus collection time and collector;
                    // otherwise the order starts as 'O'.
                    if (s.s_collected.Get())
                    {
                        o.o_status.Set("C");
                        o.o_dtcollected.Set(s.s_dtcollected.Get());
                        o.o_collected.Set(true);
                        o.o_collectedby.Set(s.s_bycollected.Get());
                    }
                    else
                    {
                        o.o_status.Set("O");
                    }
                    o.o_dtordered.Set(s.s_dtordered.Get());
                    o.o_orderedby.Set(s.s_byordered.Get());
                    o.o_sid.Set(s.s_id.Get());
                    o.o_vid.Set(s.s_visit.Get());
                    // A return of -1 is treated as a failed insert; only on success is the cup
                    // test re-pointed at the new order id and saved.
                    int newId = ph.InsertOrder(o);
                    if (newId != -1)
                    {
                        ctests c = ph.readCTest(Convert.ToInt32(dr["ct_idx"]));
                        c.ct_oid.Set(newId);
                        ph.updateCTest(c);
                        updateProgressDetail();
                    }
                }
            }
            // Missing Cups pass: picks samples whose status is not 'V', 'O' or 'D' and that have
            // no cup row, then settles their results, their orders and finally the sample, logging
            // each change to misMatches.
            if (ckb_MissingCups.Checked)
            {
                query = "SELECT s_accno, s_id, s_status " +
                    "FROM Samples " +
                    "LEFT JOIN cups ON cup_sid = s_id " +
                    "WHERE s_status NOT IN ('V','O','D') " +
                    "AND cup_idx IS NULL ";
                dt2 = ph.genericDtQuery(query);
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                resetProgress(dt2.Rows.Count, "Processing Samples");
                pb_detail.Visible = true;
                lbl_detail.Text = "Results";
                lbl_detail.Visible = true;
                foreach (DataRow dr in dt2.Rows)
                {
                    // Only results not already 'V', 'O' or 'D' are read; the detail bar is resized
                    // for each sample's result list.
                    query = "Select r_id, rs_code, r_status from results " +
                        " Left Join resultstatic ON rs_id = r_rsid where r_status NOT IN ('V','O','D') " +
                        "AND r_sid = " + Convert.ToInt32(dr["s_id"]).ToString();
                    dt3 = ph.genericDtQuery(query);
                    resetProgressDetail(dt3.Rows.Count, "Processing Results");
                    foreach (DataRow dr1 in dt3.Rows)
                    {
                        string isDel = dr1["r_status"].ToString();
                        // 'C' and 'R' results become deleted with DateTime.MinValue as the time,
                        // 'S' becomes verified now under the current user id, and any other status
                        // is left alone.
                        switch (isDel)
                        {
                            case "C":
                            case "R":
                                misMatches.Add("Accession: " + dr["s_accno"].ToString() + " Setting " + dr1["rs_code"].ToString() +" to Delete");
                                ph.setResult(Convert.ToInt32(dr1["r_id"]), "D", DateTime.MinValue);
                                break;
                            case "S":
                                misMatches.Add("Accession: " + dr["s_accno"].ToString() + " Setting " + dr1["rs_code"].ToString() +" to Verified");
                                ph.setResult(Convert.ToInt32(dr1["r_id"]), "V", DateTime.Now, globalData.mUID);
                                break;
                            default:
                                break;
                        }
                        updateProgressDetail();
                    }
                    // Orders are read in every status; the detail bar is resized again for this
                    // list.
                    query = string.Format("Select o_id, o_status, ts_code from orders Left Join teststatic on ts_id = o_testid Where o_sid = {0}", Convert.ToInt32(dr["s_id"]));
                    dt1 = new DataTable();
                    dt1 = ph.genericDtQuery(query);
                    resetProgressDetail(dt1.Rows.Count, "Processing Orders");
                    int cnt = 0;
                    foreach (DataRow dr2 in dt1.Rows)
                    {
                        string isDel = dr2["o_status"].ToString();
                        // 'C' orders become deleted, 'S' orders become verified and are counted in
                        // cnt, and every other status is skipped.
                        switch (isDel)
                        {
                            case "C":
                                misMatches.Add("Accession: " + dr["s_accno"].ToString() + " Setting " + dr2["ts_code"].ToString() + " to Delete");
                                ph.setOrder(Convert.ToInt32(dr2["o_id"]), "D", DateTime.MinValue);
                                break;
                            case "S":
                                misMatches.Add("Accession: " + dr["s_accno"].ToString() + " Setting " + dr2["ts_code"].ToString() + " to Verified");
                                ph.setOrder(Convert.ToInt32(dr2["o_id"]), "V", DateTime.Now);
                                cnt++;
                                break;
                            default:
                                break;
                        }
                        updateProgressDetail();
                    }
                    // A sample ends verified when at least one of its orders was moved from 'S' to
                    // 'V' in this pass, otherwise deleted. For example orders C and S give cnt 1
                    // and a verified sample; orders C and O give cnt 0 and a deleted sample.
                    if (cnt > 0)
                    {
                        misMatches.Add("Accession: " + dr["s_accno"].ToString() + " Set To Verified ");
                        query = string.Format("Update samples Set s_status = '{0}' Where s_id = {1}", "V", Convert.ToInt32(dr["s_id"]));
                    }
                    else
                    {
                        misMatches.Add("Accession: " + dr["s_accno"].ToString() + " Set To Deleted ");
                        query = string.Format("Update samples Set s_status = '{0}' Where s_id = {1}", "D", Convert.ToInt32(dr["s_id"]));
                    }
                    
                    ph.genericNonQuery(query);
                    updateProgress();
                }
            }
            // Reached on every run that gets this far, checked or not, so a file is created each
            // time, empty when Missing Cups found nothing; each line gets the current user's name
            // appended, and the passes below add nothing to it.
            string createdList = Path.Combine(globalData.programDataPath, DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
            using(StreamWriter sw = new StreamWriter(createdList))
            {
                foreach(string s in misMatches)
                {
                    string newS = s + " By: " + globalData.mUser;
                    sw.WriteLine(newS);
                }
            }
            if (ckb_XtestResult.Checked)
            {
                // Test Cross Reference pass: for each test with more than one xtsrs link, looks
                // for a result id linked to that test more than once.
                query = "SELECT x_ts FROM xtsrs GROUP BY x_ts HAVING COUNT(x_rs) > 1";
                DataTable dt4 = ph.genericDtQuery(query);
                resetProgress(dt4.Rows.Count, "Test Cross Ref");
                lbl_detail.Visible = false;
                pb_detail.Visible = false;
                foreach(DataRow dr in dt4.Rows)
                {
                    query = "SELECT * " +
                        "FROM xtsrs " +
                        "WHERE x_ts = " + Convert.ToInt32(dr["x_ts"]).ToString() + " " +
                        "GROUP BY x_rs " +
                        "HAVING COUNT(x_rs) > 1";
                    dt1 = ph.genericDtQuery(query);
                    // Only the first duplicated result id returned is handled for each test in a
                    // run.
                    if (dt1.Rows.Count > 0)
                    {
                        query = "Select * from xtsrs Where x_ts = " + Convert.ToInt32(dr["x_ts"]).ToString() +
                            " and x_rs = " + Convert.ToInt32(dt1.Rows[0]["x_rs"]).ToString();
                        DataTable dt5 = ph.genericDtQuery(query);
                        // Deletes one row per iteration for all but the last matching row, so
                        // three identical links become one; LIMIT 1 keeps each delete to a single
                        // row even when several rows share the same test, result and order values.
                        for (int i = 0; i < dt5.Rows.Count - 1; i++)
                        {
                            int x_rs = Convert.ToInt32(dt5.Rows[i]["x_rs"]);
                            int order = Convert.ToInt32(dt5.Rows[i]["x_order"]);
                            query = "Delete From xtsrs Where x_ts = " + Convert.ToInt32(dr["x_ts"]).ToString()
                                + " And x_rs = " + x_rs.ToString()
                                + " And x_order = " + order.ToString()
                                + " LIMIT 1";
                            ph.genericNonQuery(query);
                        }
                    }
                    updateProgress();
                }
            }
            // Print Order pass, per print order: drop xtspo rows whose test is gone from
            // teststatic, drop xrspr rows whose result is gone from resultstatic, drop repeated
            // tests, then drop result rows no longer linked to their test in xtsrs.
            if (ckb_PrintOrder.Checked)
            {
                query = "Select po_id From printorder ";
                dt1 = ph.genericDtQuery(query);
                foreach(DataRow dr in dt1.Rows)
                {
                    query = "SELECT x_idx, ts_code, x_ptsorder " +
                        "FROM xtspo " +
                        "LEFT JOIN teststatic ON ts_id = x_pts " +
                        string.Format("WHERE x_pid = {0} AND ts_code IS NULL ", Convert.ToInt32(dr["po_id"]));
                    dt2 = ph.genericDtQuery(query);
                    foreach (DataRow dr3 in dt2.Rows)
                    {
                        ph.genericNonQuery(string.Format("Delete From xtspo Where x_idx = {0}", (int)dr3["x_idx"]));
                    }
                    query = "SELECT x_idx, ts_code, rs_code, x_rsord " +
                        "FROM xrspr " +
                        "LEFT JOIN resultstatic ON rs_id = x_rs " +
                        "LEFT JOIN teststatic ON ts_id = x_tspid " +
                        string.Format(" WHERE x_poid = {0} AND rs_code IS NULL", Convert.ToInt32(dr["po_id"]));
                    dt2 = ph.genericDtQuery(query);
                    foreach (DataRow dr4 in dt2.Rows)
                    {
                        ph.genericNonQuery(string.Format("Delete From xrspr Where x_idx = {0}", (int)dr4["x_idx"]));
                    }
                    // The grouped query returns one row for each x_pts listed more than once, and
                    // that row's x_idx is deleted, so a test listed three times drops to two in
                    // one pass.
                    query = string.Format("SELECT * FROM xtspo WHERE x_pid={0} GROUP BY x_pts HAVING COUNT(*)>1", Convert.ToInt32(dr["po_id"]));
                    dt2 = ph.genericDtQuery(query);
                    foreach (DataRow dr5 in dt2.Rows)
                    {
                        ph.genericNonQuery(string.Format("Delete From xtspo Where x_idx = {0}", (int)dr5["x_idx"]));
                    }
                    query = string.Format("SELECT * FROM xtspo WHERE x_pid={0}", Convert.ToInt32(dr["po_id"]));
                    dt3 = ph.genericDtQuery(query);
                    foreach (DataRow dr6 in dt3.Rows)
                    {
                        // For each test left on the print order, its result rows on the print
                        // order are compared with the test's current xtsrs links.
                        query = string.Format("Select * from xrspr Where x_poid={0} And x_tspid = {1}", Convert.ToInt32(dr["po_id"]), dr6.ToInt("x_pts", true).Value);
                        DataTable dt4 = ph.genericDtQuery(query);
                        query = "SELECT x_rs FROM xtsrs " +
                            string.Format("WHERE x_ts = {0}", dr6.ToInt("x_pts", true).Value);
                        DataTable dt5 = ph.genericDtQuery(query);
                        foreach (DataRow dr7 in dt4.Rows)
                        {
                            // A result row with no matching x_rs among the test's links is deleted
                            // by its x_idx.
                            DataRow[] rows = dt5.Select(string.Format("x_rs = {0}", dr7.ToInt("x_rs", true).Value));
                            if (rows.Length == 0)
                            {
                                ph.genericNonQuery(string.Format("Delete From xrspr Where x_idx = {0} ", dr7.ToInt("x_idx", true).Value));
                            }
                        }
                    }
                }
            }
            UserHelper uh = new UserHelper();
            RaceHelper rh = new RaceHelper();
            if (ckb_Defaults.Checked)
            {
                // Defaults pass: each default that names a lookup type is checked by checkDefault
                // against the table for that type, and a value that is not found is reset through
                // updateDefault.
                query = "SELECT * FROM defaults WHERE def_ptype IS NOT NULL ORDER BY def_ptype ";
                List<DEFAULTS> def = dh.readDefaults(query);
                resetProgress(def.Count, "Defaults");
                foreach (DEFAULTS dd in def)
                {
                    string ptype = dd.def_ptype.Get();
                    switch (ptype)
                    {
                        // Visit type is the one case reset to a fixed value and display value
                        // instead of being cleared to null.
                        case "Vty":
                            string vtquery = "Select Count(*) from visittypestatic Where vt_id =";
                            if (checkDefault(dd, vtquery))
                            {

                            }
                            else
                            {
                                updateDefault(dd, "2", "O");
                            }
                            break;
                        case "Usr":
                            string uquery = "Select Count(*) from users where UID =";
                            if (checkDefault(dd, uquery))
                            {

                            }
                            else
                            {
                                updateDefault(dd, null, null);
                            }
                            break;
                        // 'Spc' and 'Rac' share the same race table check.
                        case "Spc":
                        case "Rac":
                            string rquery = "Select Count(*) from racestatic Where sr_idx = ";
                            if (checkDefault(dd, rquery))
                            {

                            }
                            else
                            {
                                updateDefault(dd, null, null);
                            }
                            break;
                        case "Rel":
                            string relquery = "Select Count(*) from relationships Where rel_id = ";
                            if (checkDefault(dd, relquery))
                            {

                            }
                            else
                            {
                                updateDefault(dd, null, null);
                            }
                            break;
                        case "Phy":
                            string phyquery = "Select Count(*) from Physicians Where doc_id = ";
                            if (checkDefault(dd, phyquery))
                            {

                            }
                            else
                            {
                                updateDefault(dd, null, null);
                            }
                            break;
                        case "Loc":
                            string locquery = "Select Count(*) from locations Where loc_id = ";
                            if (checkDefault(dd, locquery))
                            {

                            }
                            else
                            {
                                updateDefault(dd, null, null);
                            }
                            break;
                        case "Ins":
                            string insquery = "Select Count(*) from insurance Where ins_id = ";
                            if (checkDefault(dd, insquery))
                            {

                            }
                            else
                            {
                                updateDefault(dd, null, null);
                            }
                            break;
                        case "Bil":
                            string billquery = "Select Count(*) From billingtype Where bt_id = ";
                            if (checkDefault(dd, billquery))
                            {

                            }
                            else
                            {
                                updateDefault(dd, null, null);
                            }
                            break;
                        // An ordering physician default of 'P' is left as it is; any other value
                        // must be an existing physician id.
                        case "oPh":
                            if (dd.def_value.Get() != "P")
                            {
                                string ophyquery = "Select Count(*) from Physicians Where doc_id = ";
                                if (checkDefault(dd, ophyquery))
                                {

                                }
                                else
                                {
                                    updateDefault(dd, null, null);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                    // Progress moves for every default row, including types that fall to the
                    // default branch and are not changed.
                    updateProgress();
                }
            }
            // Samples Reviewed pass: builds table t3 holding one output date per sample whose
            // output date is not the minimum date, marks those samples reviewed with that date and
            // a fixed reviewer id, then drops t3.
            if (ckb_SamplesReviewed.Checked)
            {
                query = "CREATE TABLE t3(SELECT so_sid AS sid, so_dt AS dt FROM soutlist WHERE so_dt != '0001-01-01 00:00:00' GROUP BY so_sid )";
                ph.genericNonQuery(query);
                query = "UPDATE samples SET s_reviewed = TRUE, s_reviewedby = 92, s_dtreviewed = (SELECT dt FROM t3 WHERE t3.sid = samples.s_id) " +
                    "WHERE s_id IN(SELECT sid FROM t3);";
                ph.genericNonQuery(query);
                // t3 is an ordinary table, so it has to be dropped before the pass can run again;
                // a CREATE TABLE on an existing name fails.
                ph.genericNonQuery("DROP TABLE t3;");
            }
            // Soutlist pass: for device id 10 only, finds samples with more than one output row
            // and keeps just the newest one.
            if (ckb_Soutlist.Checked)
            {
                query = "SELECT so_sid, so_dt, so_devid FROM soutlist so " +
                    "WHERE(SELECT COUNT(*) FROM soutlist WHERE so_sid = so.so_sid AND so_devid = 10) > 1 " +
                    "AND so_devid = 10 GROUP BY so_sid ORDER BY so_sid";
                DataTable dt = ph.genericDtQuery(query);
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                resetProgress(dt.Rows.Count, "Processing Samples");
                pb_detail.Visible = true;
                lbl_detail.Text = "Results";
                lbl_detail.Visible = true;
                // The detail bar counts samples here, not rows deleted.
                resetProgressDetail(dt.Rows.Count, "Processing Soutlist");
                DateTimeHandler dth = new DateTimeHandler();
                foreach (DataRow dr in dt.Rows)
                {
                    query = "SELECT * FROM soutlist " +
                        string.Format("WHERE so_sid = {0} ", (int)dr["so_sid"]) +
                        "AND so_devid = 10 ORDER BY so_dt DESC";
                    dt1 = ph.genericDtQuery(query);
                    // cnt lets one row through: rows come newest first, the first one drops cnt to
                    // 0 and every later row is deleted. For example dates t3 > t2 > t1 keep t3 and
                    // delete t2 and t1.
                    int cnt = 1;
                    foreach (DataRow dr1 in dt1.Rows)
                    {
                        if (cnt < 1)
                        {
                            // Rows are matched by sample, exact date text and device, because the
                            // query reads no row key.
                            string execDt = dth.returnDBDateTime((DateTime)dr1["so_dt"]);
                            query = "Delete From soutlist where " + string.Format("so_sid = {0} ", (int)dr1["so_sid"]) +
                                "And so_dt = '" + execDt + "' And so_devid = 10";
                            ph.genericNonQuery(query);
                        }
                        else
                        {
                            cnt--;
                        }
                    }
                    updateProgressDetail();
                }
            }
            // Reviewed Consistency pass: each sample with a live order that is not yet reviewed is
            // reset to unreviewed.
            if (ckb_ReviewedConsistancy.Checked)
            {
                query = "SELECT o_sid FROM orders WHERE o_reviewed IS NOT TRUE AND o_status != 'D' GROUP BY o_sid";
                DataTable dt = ph.genericDtQuery(query);
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                resetProgress(dt.Rows.Count, "Processing Samples");
                foreach (DataRow dr in dt.Rows)
                {
                    ph.genericNonQuery(
                        string.Format("Update samples set s_reviewed = FALSE, s_dtreviewed = '0001-01-01 00:00:00', s_reviewedby = NULL Where s_id = {0}",
                        Convert.ToInt32(dr["o_sid"])));
                    // All output rows of that sample get the minimum date, for every device, not
                    // only one.
                    ph.genericNonQuery(
                        string.Format("Update soutlist set so_dt = '0001-01-01 00:00:00' Where so_sid = {0}",
                        Convert.ToInt32(dr["o_sid"])));
                    updateProgress();
                }
            }
            // Order Physician pass: reports, without changing data, samples whose ordering
            // physician or location is missing, or whose physician is not linked to that location
            // in phytolocs.
            if (ckb_OrderPhysician.Checked)
            {
                List<MisMatch> misMatch = new List<MisMatch>();
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                pb_detail.Visible = false;
                lbl_detail.Visible = false;
                // One row per accession; the LEFT JOINs keep samples whose visit, patient,
                // location, physician or creator is missing, with those fields empty.
                query = "SELECT s_id, s_accno, pt_mrn, pt_lname, pt_fname, s_orderlocation,s_orderphysician, loc_name, doc_lname, doc_fname, s_dtreviewed, s_dtreceived,s_dtcollected, UFname, ULname " +
                    "FROM samples " +
                    "LEFT JOIN visit ON v_id = s_visit " +
                    "LEFT JOIN patient ON pt_mrn = v_ptmrn " +
                    "LEFT JOIN locations ON loc_id = s_orderlocation " +
                    "LEFT JOIN physicians ON doc_id = s_orderphysician " +
                    "LEFT JOIN users ON UID = s_bycreated " +
                    "GROUP BY s_accno";
                dt2 = ph.genericDtQuery(query);
                resetProgress(dt2.Rows.Count, "Processing Samples");
                foreach (DataRow dr1 in dt2.Rows)
                {
                    updateProgress();
                    // A missing physician or location is reported at once; only when both are
                    // present is the phytolocs link counted.
                    if ((dr1["s_orderphysician"] == DBNull.Value) || (dr1["s_orderlocation"] == DBNull.Value))
                    {
                        MisMatch mm = new MisMatch
                        {
                            accession = dr1["s_accno"].ToString(),
                            patient = dr1["pt_lname"].ToString() + "," + dr1["pt_fname"].ToString(),
                            mrn = dr1["pt_mrn"].ToString() ?? "",
                            createdby = string.Format("{0} {1}", dr1["UFname"], dr1["ULname"])
                        };
                        if (dr1["s_dtreceived"] != null)
                        {
                            mm.received = dr1["s_dtreceived"].ToString() ?? "";
                        }
                        else
                        {
                            mm.received = "N/A";
                        }
                        if (dr1["s_dtcollected"] != null)
                        {
                            mm.collected = dr1["s_dtcollected"].ToString() ?? "";
                        }
                        else
                        {
                            mm.collected = "N/A";
                        }
                        if (dr1["s_dtreviewed"] != null)
                        {
                            mm.reviewed = dr1["s_dtreviewed"].ToString() ?? "";
                        }
                        else
                        {
                            mm.reviewed = "N/A";
                        }
                        if (dr1["s_orderlocation"] == DBNull.Value)
                        {
                            mm.location = "Not Specified";
                        }
                        else
                        {
                            mm.location = dr1["loc_name"].ToString();
                        }
                        if (dr1["s_orderphysician"] == DBNull.Value)
                        {
                            mm.physician = "Not Specified";
                        }
                        else
                        {
                            mm.physician = dr1["doc_lname"].ToString() + ", " + dr1["doc_fname"].ToString();
                        }
                        mm.comment = "Physician or Location not specified";
                        misMatch.Add(mm);
                    }
                    else
                    {
                        // Zero links for the physician and location pair means the physician is
                        // not assigned to that location, and the sample is reported.
                        query = "Select Count(*) From phytolocs " +
                        string.Format("Where docid = {0} And locid = {1}", (int)dr1["s_orderphysician"], (int)dr1["s_orderlocation"]);
                        int cnt = ph.genericCountQuery(query);
                        if (cnt == 0)
                        {
                            MisMatch mm = new MisMatch
                            {
                                accession = dr1["s_accno"].ToString(),
                                patient = dr1["pt_lname"].ToString() + "," + dr1["pt_fname"].ToString(),
                                mrn = dr1["pt_mrn"].ToString() ?? "",
                                createdby = string.Format("{0} {1}", dr1["UFname"], dr1["ULname"])
                            };
                            if (dr1["s_dtcollected"] != null)
                            {
                                mm.collected = dr1["s_dtcollected"].ToString() ?? "";
                            }
                            else
                            {
                                mm.collected = "N/A";
                            }
                            if (dr1["s_dtreceived"] != null)
                            {
                                mm.received = dr1["s_dtreceived"].ToString() ?? "";
                            }
                            else
                            {
                                mm.received = "N/A";
                            }
                            if (dr1["s_dtreviewed"] != null)
                            {
                                mm.reviewed = dr1["s_dtreviewed"].ToString() ?? "";
                            }
                            else
                            {
                                mm.reviewed = "N/A";
                            }
                            if (dr1["s_orderlocation"] == DBNull.Value)
                            {
                                mm.location = "Not Specified";
                            }
                            else
                            {
                                mm.location = dr1["loc_name"].ToString();
                            }
                            if (dr1["s_orderphysician"] == DBNull.Value)
                            {
                                mm.physician = "Not Specified";
                            }
                            else
                            {
                                mm.physician = dr1["doc_lname"].ToString() + ", " + dr1["doc_fname"].ToString();
                            }
                            mm.comment = "Specified Physician doe not belong to the Specified Location";
                            misMatch.Add(mm);
                        }
                    }
                }
                // The CSV is written only when something was found; its file name is built from
                // the current time, and the label then shows its full path.
                if (misMatch.Count > 0)
                {
                    string csvList = Path.Combine(globalData.programDataPath, DateTime.Now.ToString("yyyyMMddHHmmss_Accessions") + ".csv");
                    using (StreamWriter sw = new StreamWriter(csvList))
                    {
                        sw.WriteLine("Accession,Created By, Received,Collected,Reviewed,MRN,Patient,Physician,Location,Comment");
                        foreach (MisMatch mm in misMatch)
                        {
                            // Every field is wrapped in double quotes so commas inside names or
                            // dates stay in one column; field order matches the header line.
                            StringBuilder sb = new StringBuilder();
                            sb.Append("\"" + mm.accession + "\",");
                            sb.Append("\"" + mm.createdby + "\",");
                            sb.Append("\"" + mm.received + "\",");
                            sb.Append("\"" + mm.collected + "\",");
                            sb.Append("\"" + mm.reviewed + "\",");
                            sb.Append("\"" + mm.mrn + "\",");
                            sb.Append("\"" + mm.patient + "\",");
                            sb.Append("\"" + mm.physician + "\",");
                            sb.Append("\"" + mm.location + "\",");
                            sb.Append("\"" + mm.comment + "\"");
                            
                            sw.WriteLine(sb.ToString());
                        }
                    }
                    lbl_CheckLog.Text = "Check:\n" + csvList;
                    lbl_CheckLog.Visible = true;
                }
            }
            // Output To Reviewed pass: needs a device chosen in the combo box, removes output rows
            // of samples that no longer exist, then sets the chosen device's output date to each
            // verified, reviewed sample's review date.
            if (ckb_OutputToReviewed.Checked)
            {
                if(cb_Device.SelectedIndex == 0)
                {
                    errorProvider1.SetError(cb_Device, "You must select a Device");
                    // Returns at once with the error shown on the combo box, so Sample Fix All and
                    // the final reset do not run and Start stays hidden.
                    return;
                }
                // The LEFT JOIN leaves s_accno NULL for output rows whose sample row is gone; all
                // such rows for that sample id are deleted.
                query = "SELECT s_id, so_sid, so_devid,so_outtype, so_rpttype, s_accno, so_dt FROM soutlist " +
                    "LEFT JOIN samples ON s_id = so_sid WHERE s_accno IS NULL Group By so_sid";
                dt2 = ph.genericDtQuery(query);
                foreach (DataRow dr3 in dt2.Rows)
                {
                    query = "Delete From soutlist "+string.Format("Where so_sid = {0}", (int)dr3["so_sid"]);
                    ph.genericNonQuery(query);
                }

                // The device is found by its display name, so the first device in OutputList with
                // that name is used.
                xDevice outDevice = OutputList.Find(o => { return o.dev_name.Get() == (string)cb_Device.SelectedItem; });
                // Only samples already verified and reviewed that have an output row for the
                // chosen device come back, newest review first.
                query = "SELECT s_id, s_accno, so_dt, so_devid, s_dtcollected, s_dtreviewed, s_status FROM samples " +
                    "LEFT JOIN soutlist ON so_sid = s_id " +
                    $"WHERE s_status = 'V' AND s_reviewed = TRUE AND so_devid = {outDevice.dev_id.Get()} " +
                    "ORDER BY s_dtreviewed DESC" ;
                dt2 = ph.genericDtQuery(query);
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                pb_detail.Visible = false;
                lbl_detail.Visible = false;
                resetProgress(dt2.Rows.Count, "Processing Samples");
                MySQLHelper dbSQL = null;
                DateTimeHandler dth = new DateTimeHandler();
                // Updates go through a separate connection that is disconnected in finally; any
                // exception ends the loop, is shown in a message box, and the passes after this
                // one still run.
                try
                {
                    dbSQL = new MySQLHelper();
                    foreach (DataRow dr in dt2.Rows)
                    {
                        updateProgress();
                        query = string.Format("Select * From soutlist Where so_sid = {0} AND so_devid = {1}", (int)dr["s_id"], outDevice.dev_id.Get());
                        dt3 = ph.genericDtQuery(query);
                        if (dt3.Rows.Count > 0)
                        {
                            // The review date is read back as text and converted to the database
                            // date format before it is written.
                            query = "Update soutlist Set so_dt = " + string.Format("'{0}' Where so_sid = {1} ", dth.ReturnDatabaseDateTime(dr["s_dtreviewed"].ToString()), (int)dr["s_id"]) +
                                string.Format("AND so_devid = {0}", outDevice.dev_id.Get());
                            dbSQL.NonQuery(query);
                        }

                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message);
                }
                finally
                {
                    if (dbSQL != null)
                    {
                        dbSQL.Disconnect();
                    }
                }
            }
            // Sample Fix All pass: passes every sample id to FixSample.SampleFix with the shared
            // log, one sample at a time.
            if (ckb_SampleFixAll.Checked)
            {
                query = "SELECT s_id FROM samples ";
                dt2 = ph.genericDtQuery(query);
                pb_Samples.Visible = true;
                lbl_Samples.Visible = true;
                resetProgress(dt2.Rows.Count, "Processing Samples");
                foreach (DataRow dr in dt2.Rows)
                {
                    updateProgress();
                    xLab.Common.FixSample.SampleFix((int)dr["s_id"], xLab.Common.QSCommonEnv.ws_log);
                }
            }
            // End of run: hides the bars, shows the completion label, and brings back Start and
            // the moved Close button.
            pb_Samples.Visible = false;
            pb_detail.Visible = false;
            lbl_Samples.Visible = false;
            lbl_CheckComplete.Visible = true;
            btn_Go.Visible = true;
            btn_Close.Visible = true;

        }
        /// <summary>
        /// Returns true only when def_value parses as an integer and the count query with that
        /// integer appended finds a row. For example def_value '5' with the visit type query runs
        /// "Select Count(*) from visittypestatic Where vt_id =5"; a non-numeric value returns false
        /// without querying, so the caller resets it.
        /// </summary>
        private bool checkDefault(DEFAULTS def, string query)
        {
            int value = -1;
            int cnt = 0;
            if (int.TryParse(def.def_value.Get(), out value))
            {
                query += value.ToString();
                cnt = ph.genericCountQuery(query);
                if (cnt > 0)
                {
                    return true;
                }
               
            }
            return false;
        }
        /// <summary>
        /// Overwrites both the value and the display value, null for most types, and saves the row
        /// through the defaults helper.
        /// </summary>
        private void updateDefault(DEFAULTS def, string value, string dvalue)
        {
            def.def_value.Set(value);
            def.def_dvalue.Set(dvalue);
            dh.writeDefault(def);
        }
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Sets the main bar to run from 0 to count and relabels it; Refresh repaints now, because
        /// the Start handler keeps the UI thread busy.
        /// </summary>
        private void resetProgress(int count, string label)
        {
            pb_Samples.Minimum = 0;
            pb_Samples.Maximum = count;
            pb_Samples.Value = 0;
            lbl_Samples.Text = label;
            this.Refresh();
        }
        /// <summary>
        /// Stops at Maximum, since a Value above it would throw; calls past the end do nothing.
        /// </summary>
        private void updateProgress()
        {
            if (pb_Samples.Value < pb_Samples.Maximum)
            {
                pb_Samples.Value++;
                pb_Samples.Refresh();
            }
        }
        /// <summary>
        /// Same as resetProgress for the detail bar and its label.
        /// </summary>
        private void resetProgressDetail(int count, string label)
        {
            pb_detail.Minimum = 0;
            pb_detail.Maximum = count;
            pb_detail.Value = 0;
            lbl_detail.Text = label;
            this.Refresh();
        }
        /// <summary>
        /// Same clamp as updateProgress, applied to the detail bar.
        /// </summary>
        private void updateProgressDetail()
        {
            if(pb_detail.Value < pb_detail.Maximum)
            {
                pb_detail.Value++;
                pb_detail.Refresh();
            }
        }

        /// <summary>
        /// Opens the reviewed-setting dialog modally; nothing from this form is passed to it.
        /// </summary>
        private void btn_SetReviewed_Click(object sender, EventArgs e)
        {
            dReviewed dr = new dReviewed();
            dr.ShowDialog();
        }

        private void btn_SetAlreadyOutput_Click(object sender, EventArgs e)
        {
            dSetAlreadyOutput dao = new dSetAlreadyOutput();
            dao.ShowDialog();
        }
        /// <summary>
        /// Counts the parameters first, then removes index 0 that many times, because Count shrinks
        /// with each removal.
        /// </summary>
        private void clearParameters(MySQLHelper dbSQL)
        {
            int parameterCount = dbSQL.command.Parameters.Count;
            for (int int_ParameterCounter = 0; int_ParameterCounter < parameterCount; int_ParameterCounter++)
            {
                dbSQL.command.Parameters.RemoveAt(0);
            }
        }

        /// <summary>
        /// One row of the Order Physician CSV; each field is text and is written in quotes in the
        /// order of the header line.
        /// </summary>
        private class MisMatch
        {
            public string accession {get;set;}
            public string createdby { get; set; }
            public string received { get; set; }
            public string collected { get; set; }
            public string reviewed { get; set; }
            public string patient {get;set;}
            public string mrn { get; set; }
            public string location { get; set; }
            public string physician { get; set; }
            public string comment { get; set; }
        }
    }
}
