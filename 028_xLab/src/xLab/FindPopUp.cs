/*
 * A lookup popup that lists rows in a grid at the owner control's screen origin and hands back the
 * row the user clicks. The query constructor runs its SQL on load as a Test lookup. The table
 * constructor shows a caller-filled DataTable, and its LookupType decides the width and which id
 * and date columns are hidden. A click stores the DataRow in Selected and closes the form, so the
 * caller reads Selected after closing; it stays null if nothing was picked.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using xLabShared;

namespace xLab
{
    public partial class FindPopUp : Form
    {
        public DataRow Selected { get; set; }
        /// <summary>
        /// Picks the load layout; the query constructor always sets Test.
        /// </summary>
        private LookupType type;
        public string Title { get; set; }
        public string Query { get; set; }
        public DataTable dt { get; set; }
        public Point Loc { get; set; }
        public Control OwnerControl { get; set; }

        private xLogger logger = xLogger.Instance;
        private DataTable dtDGV = new DataTable();

        public enum LookupType
        {
            Test, Name, Mrn, Accession, QC, Sample
        };

        public FindPopUp(string query, string title, Control owner)
        {
            InitializeComponent();
            this.Query = query;
            this.Title = title;
            this.Selected = null;
            this.OwnerControl = owner;
            type = LookupType.Test;
        }

        public FindPopUp(DataTable dtq, string title, Control owner, LookupType qtype)
        {
            InitializeComponent();
            this.Title = title;
            this.Selected = null;
            this.OwnerControl = owner;
            dt = dtq;
            type = qtype;
        }

        /// <summary>
        /// Only the Test case can close the popup during load. The other cases expect dt to hold
        /// the columns hidden by name here: pt_dob, s_dtcollected and s_id for patient lookups,
        /// qcm_id for QC, and s_id for Sample.
        /// </summary>
        private void form_Load(object sender, EventArgs e)
        {
            
            lbl_InqPrompt.Visible = false;
            switch (type)
            {
                case LookupType.Test:
                    this.Width = 350;
                    // Starts empty so that a query that throws leaves zero rows for the check
                    // after finally.
                    dt = new DataTable();
                    MySQLHelper dbSQL = null;
                    try
                    {
                        dbSQL = new MySQLHelper();
                        dt = dbSQL.dtQuery(Query);
                        if (dt.Rows.Count != 0)
                        {
                            fg.DataSource = dt;
                            fg.Width = 325;
                            fg.ExtendLastCol = true;
                            fg.AutoSizeCols();
                            this.Text = Title;
                            this.Location = OwnerControl.PointToScreen(new Point(0, 0));
                        }
                    }
                    catch (Exception ex)
                    { logger.logEvnt(xLogger.ErrorType.Fatal, "FindPopUp", ex.Message.ToString()); }
                    finally
                    {
                        // Disconnects whether the query succeeded or threw.
                        if (dbSQL != null)
                            dbSQL.Disconnect(); 
                    }

                    // Checked outside the try, so an empty result and a failed query both close
                    // the popup with Selected still null.
                    if (dt.Rows.Count == 0)
                    {
                        this.Close();
                        return;
                    }
                    break;
                case LookupType.Name:
                case LookupType.Mrn:
                case LookupType.Accession:
                    this.Width = 750;
                    fg.DataSource = dt;
                    fg.Cols["pt_dob"].Visible = false;
                    fg.Cols["s_dtcollected"].Visible = false;
                    fg.Cols["s_id"].Visible = false;
                    fg.Width = 725;
                    fg.ExtendLastCol = true;
                    fg.AutoSizeCols();
                    this.Text = Title;
                    this.Location = OwnerControl.PointToScreen(new Point(0, 0));
                    lbl_InqPrompt.Text = "O=Ordered, C=Collected, S=Started, V=Verified";
                    lbl_InqPrompt.Visible = true;
                    break;
                case LookupType.QC:
                    fg.DataSource = dt;
                    fg.Cols["qcm_id"].Visible = false;
                    fg.ExtendLastCol = true;
                    fg.AutoSizeCols();
                    this.Width = 400;
                    this.Text = Title;
                    this.Location = OwnerControl.PointToScreen(new Point(0, 0));
                    break;
                case LookupType.Sample:
                    fg.DataSource = dt;
                    fg.Cols["s_id"].Visible = false;
                    fg.Width = 400;
                    fg.ExtendLastCol = true;
                    fg.AutoSizeCols();
                    this.Width = 600;
                    this.Text = Title;
                    this.Location = OwnerControl.PointToScreen(new Point(0, 0));
                    break;

            }
        }

        /// <summary>
        /// Closes without a choice, so Selected keeps its null.
        /// </summary>
        private void label1_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Grid row 0 is the header, so grid row n maps to dt.Rows[n - 1]. For example, a click on
        /// grid row 3 selects dt.Rows[2]. Header clicks and clicks below the rows, where MouseRow
        /// is below 1, are ignored.
        /// </summary>
        private void fg_MouseDown(object sender, MouseEventArgs e)
        {
            int row = fg.MouseRow;
            if (row < 1) return;
            Selected = dt.Rows[row - 1];
            this.Close();
        }
    }
}
