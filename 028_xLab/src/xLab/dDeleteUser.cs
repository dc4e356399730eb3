/*
 * Reassigns every reference to one user across a fixed set of database tables to a replacement
 * user picked from a combo box. When the form is shown it builds the table list and fills the
 * combo, and a usable selection enables Proceed. Proceed reads each table's user columns plus its
 * key column and finds rows where any user column holds the departing user's ID. For each such row
 * it sends one UPDATE that sets those columns to the replacement ID. UserDeleted tells the caller
 * whether the whole pass finished without an exception.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;

namespace xLab
{
    public partial class dDeleteUser : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set true only after every table has been processed without an exception; both Cancel and
        /// a failure leave it false.
        /// </summary>
        public bool UserDeleted = false;

        private xLab.Common.UserDto m_UserToReplace;

        /// <summary>
        /// Holds -1 until a combo selection arrives, and Proceed returns without doing anything
        /// while it is below 1.
        /// </summary>
        private int m_ReplacementUser = - 1;

        /// <summary>
        /// Rebuilt in dDeleteUser_Shown, and its order is the order in which tables are scanned and
        /// updated.
        /// </summary>
        private List<UpdateTables> m_Tables = new List<UpdateTables>();

        /// <summary>
        /// Backticked names of the columns in each table that can hold a user ID. They are used as
        /// given in both the SELECT list and the SET clause.
        /// </summary>
        private string[] m_Patient = { "`pt_createby`" };
        private string[] m_Sample = { "`s_bycreated`", "`s_byordered`", "`s_bycollected`", "`s_byreceived`", "`s_reviewedby`" };
        private string[] m_Order = { "`o_editby`", "`o_verifiedby`", "`o_collectedby`", "`o_orderedby`", "`o_reviewedby`" };
        private string[] m_Container = { "`cont_bycollected`", "`cont_shippedby`", "`cont_receivedby`", "`cont_orderedby`", "`cont_byverified`", "`cont_bystored`" };
        private string[] m_Results = { "`r_verifiedby`" };
        private string[] m_ContainerEvents = { "`by`" };
        private string[] m_Hxtech = { "`hxt_UID`" };
        private string[] m_OrderCancelHistory = { "`cancel_by`" };
        private string[] m_Qcresults = { "`qcr_user`" };

        public dDeleteUser(xLab.Common.UserDto user_)
        {
            this.m_UserToReplace = user_;

            InitializeComponent();
        }

        private void dDeleteUser_Shown(object sender, EventArgs e)
        {
            this.lbl_UserToDelete.Text = "Delete " + m_UserToReplace.UFname + " " + m_UserToReplace.ULname;
            this.pb_progress.Visible = false;
            this.lbl_Table.Visible = false;

            // A new list is created on each Shown, so showing the form again does not append
            // duplicate table entries.
            this.m_Tables = new List<UpdateTables>();
            this.m_Tables.Add(new UpdateTables { table = "patient", columns = m_Patient, keyColumn = "`pt_mrn`" });
            // Proceed stays disabled until the combo handler sees a usable selection.
            this.btn_Proceed.Enabled = false;
            this.m_Tables.Add(new UpdateTables { table = "samples", columns = m_Sample, keyColumn = "`s_id`" });
            this.m_Tables.Add(new UpdateTables { table = "orders", columns = m_Order, keyColumn = "`o_id`" });
            this.m_Tables.Add(new UpdateTables { table = "results", columns = m_Results, keyColumn = "`r_id`" });
            this.m_Tables.Add(new UpdateTables { table = "container", columns = m_Container, keyColumn = "`cont_idx`" });
            this.m_Tables.Add(new UpdateTables { table = "containerevents", columns = m_ContainerEvents, keyColumn = "`idx`" });
            this.m_Tables.Add(new UpdateTables { table = "hxtech", columns = m_Hxtech, keyColumn = "`hxt_idx`" });
            this.m_Tables.Add(new UpdateTables { table = "ordercancelhistory", columns = m_OrderCancelHistory, keyColumn = "`idx`" });
            this.m_Tables.Add(new UpdateTables { table = "qcresults", columns = this.m_Qcresults, keyColumn = "`qcr_id`" });
                    
            // The handler is detached while the combo is filled, so loading the options cannot
            // enable Proceed or set m_ReplacementUser. Removing it before adding it back also
            // keeps repeated Shown events from subscribing it twice.
            gcb_Users.SelectedIndexChanged -= Gcb_Users_SelectedIndexChanged;
            xWidgets.ModelBs.SetComboEx(this.gcb_Users, xLab.Common.UserModel.MakeCbOptions(null, null, null, null, new List<xLab.Common.UserDto> { xLab.Common.UserDto.Select }, false), System.Windows.Forms.AutoCompleteMode.SuggestAppend);
            gcb_Users.SelectedIndexChanged += Gcb_Users_SelectedIndexChanged;
        }

        private void Gcb_Users_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A selection reported as -2 disables Proceed and leaves m_ReplacementUser at whatever
            // value it held before.
            if (this.gcb_Users.GetSelected() == -2)
            {
                this.btn_Proceed.Enabled = false;
                return;
            }
            this.m_ReplacementUser = this.gcb_Users.GetSelected();
            this.btn_Proceed.Enabled = true;
        }

        private void btn_Proceed_Click(object sender, EventArgs e)
        {
            if (m_ReplacementUser < 1)
            {
                return;
            }

            try
            {
                using (MySqlClient.MySqlClientProxy mySqlProxy = new MySqlClient.MySqlClientProxy())
                {
                    foreach (var t in m_Tables)
                    {

                        // Joins the user columns with commas and then appends the key column; for
                        // example, the patient entry gives `pt_createby`,`pt_mrn`.
                        string columns = string.Empty;

                        foreach (var c in t.columns)
                        {
                            if (string.IsNullOrWhiteSpace(columns))
                            {
                                columns = c;
                            }
                            else
                            {
                                columns = columns + "," + c;
                            }
                        }

                        if (string.IsNullOrWhiteSpace(columns))
                        {
                            columns = t.keyColumn;
                        }
                        else
                        {
                            columns = columns + "," + t.keyColumn;
                        }

                        // Every row of the table is fetched, and matching against the departing
                        // user is done in memory below rather than in a WHERE clause.
                        string query = @"
SELECT
    " + columns + @"  
FROM
    " + t.table + @"
";


                        System.Data.DataTable rows = mySqlProxy.DtQuery(query);

                        bool break_ = false;


                        // The bar runs from 0 to the current table's row count and is reset for
                        // each table.
                        this.pb_progress.Maximum = rows.Rows.Count;
                        this.pb_progress.Minimum = 0;
                        this.pb_progress.Value = 0;
                        this.pb_progress.Visible = true;
                        this.lbl_Table.Text = "Table: " + t.table;
                        this.lbl_Table.Visible = true;

                        foreach (System.Data.DataRow dr in rows.Rows)
                        {
                            int colCounter = 0;
                            int nc = t.columns.Length;

                            // The arrays are sized to the full column count, and matches fill them
                            // from index 0, so unmatched slots stay null.
                            string[] cols = new string[nc];
                            string[] vals = new string[nc];
                            string keyCol = string.Empty;
                            string keyVal = string.Empty;

                            break_ = false;

                            foreach (var c in t.columns)
                            {
                                // Each user column equal to the departing UID is recorded with the
                                // replacement ID as its new value, and break_ marks the row as
                                // needing an update. The loop keeps checking the remaining columns
                                // after a match.
                                if (dr.ToInt(c, true) == m_UserToReplace.UID)
                                {
                                    break_ = true;
                                    keyCol = t.keyColumn;
                                    keyVal = dr[keyCol.Replace("`", "")].ToString();

                                    cols[colCounter] = c;
                                    vals[colCounter] = m_ReplacementUser.ToString();

                                    colCounter++;
                                }
                            }

                            // Rows with no matching column only advance the progress bar.
                            if (!break_)
                            {
                                if (this.pb_progress.Value < this.pb_progress.Maximum)
                                {
                                    this.pb_progress.Value++;
                                }

                                continue;
                            }

                            string setClause = string.Empty;

                            // Null slots are skipped. For example, a samples row whose s_byordered
                            // and s_reviewedby equal the departing UID, with replacement 7, gives
                            // Set `s_byordered` = 7, `s_reviewedby` = 7.
                            for (int i = 0; i < cols.Length; i++)
                            {
                                if (!string.IsNullOrWhiteSpace(cols[i]))
                                {
                                    if (string.IsNullOrEmpty(setClause))
                                    {
                                        setClause = "Set " + cols[i] + " = " + vals[i];
                                    }
                                    else
                                    {
                                        setClause = setClause + ", " + cols[i] + " = " + vals[i];
                                    }
                                }
                            }

                            // The key value goes inside a quoted literal after backslashes and
                            // single quotes are doubled, and one UPDATE is sent per matching row.
                            string update = @"
UPDATE
    " + t.table + @"
    " + setClause + @"
WHERE 
    " + keyCol + @" = '" + keyVal.Replace("\\", "\\\\").Replace("'", "''") + @"'
";

                            mySqlProxy.Update(update);

                            // The check keeps Value from going past Maximum.
                            if (this.pb_progress.Value < this.pb_progress.Maximum)
                            {
                                this.pb_progress.Value++;
                            }

                        }

                    }


                }
            }
            catch (Exception)
            {
                // Any exception from a query or update ends the pass, and the form closes with
                // UserDeleted false.
                this.UserDeleted = false;
                this.Close();
                return;
            }

            this.UserDeleted = true;
            this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.UserDeleted = false;
            this.Close();
        }

        /// <summary>
        /// Describes one table: its name, the user columns to rewrite and the key column that picks
        /// out a row in the UPDATE.
        /// </summary>
        private class UpdateTables
        {
            public string table { get; set; }
            public string[] columns { get; set; }
            public string keyColumn { get; set; }
        }
    }
}
