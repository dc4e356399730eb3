/*
 * Borderless popup for picking an ICD code. It places itself over an owner control, loads every
 * code and description from the icd table into an in-memory DataSet, and binds a grid to a
 * filtered view of it. Typing rebuilds a prefix RowFilter on Code or Description. Tab or Return
 * accepts the typed text and a grid click accepts that row's code; both store it in selectedICD
 * and close. Escape closes with no choice made. setupfgICD9 runs in Shown and must come before any
 * refresh, because refreshfgICD9 binds the DataSet it creates.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using xLabShared;

namespace CommonLib
{
    public partial class ICDSelector : Form
    {
        /// <summary>
        /// icd prefills the search when the form is shown. selectedICD starts empty so a caller can
        /// tell that no choice was made.
        /// </summary>
        public ICDSelector(System.Windows.Forms.Control control, string icd)
        {
            InitializeComponent();
            OwnerControl = control;
            selectedICD = string.Empty;
            sICD = icd;
        }

        private void ICDSelector_Load(object sender, EventArgs e)
        {
            // PointToScreen of the origin puts the form's top-left corner on the owner control's
            // top-left corner on screen.
            this.Location = OwnerControl.PointToScreen(new Point());
        }

        private void ICDSelector_Shown(object sender, EventArgs e)
        {
            setupfgICD9();

            filterICD9 = string.Empty;

            // With no starting text the method returns here, leaving the unfiltered grid that
            // setupfgICD9 bound.
            if (sICD == null || sICD.Length < 1) { return; }

            if (sICD.Length > 0)
            {
                tb_SelectICD.Text = sICD;
                // For sICD "250" the filter becomes Code LIKE '250*' OR Description LIKE '250*', a
                // prefix match on either column.
                filterICD9 = string.Format("Code LIKE '{0}*' OR Description LIKE '{1}*'", escapeFilter(sICD), escapeFilter(sICD));
            }
            else { tb_SelectICD.Text = string.Empty; }

            refreshfgICD9();
            this.ActiveControl = tb_SelectICD;
        }

        private void setupfgICD9()
        {
            string query = "Select icd_code as Code, icd_desc as Description From icd";
            MySQLHelper NDB = null;

            try
            {
                NDB = new MySQLHelper();
                dtICD9 = NDB.dtQuery(query);
            }
            catch (Exception x)
            {
                logger.logEvnt(xLogger.ErrorType.Error, "cOrderEntry", x.Message.ToString());
                // On failure an empty table with the two expected columns is built, so the binding
                // and the Description width below still work.
                dtICD9 = new DataTable();
                dtICD9.Columns.Add("Code");
                dtICD9.Columns.Add("Description");
            }
            finally
            {
                if (NDB != null) { NDB.Disconnect(); }
            }

            // refreshfgICD9 uses the name ICD9 both for the view settings and as the data member.
            dtICD9.TableName = "ICD9";

            dsICD9 = new DataSet();
            dsICD9.Tables.Add(dtICD9);

            refreshfgICD9();
        }

        private void refreshfgICD9()
        {
            // A new view manager is built on each refresh and the grid is rebound with the current
            // filterICD9; an empty filter shows all rows.
            DataViewManager dvm = new DataViewManager(dsICD9);
            dvm.DataViewSettings["ICD9"].RowFilter = filterICD9;

            this.fg_icd.SetDataBinding(dvm, "ICD9");
            this.fg_icd.Cols["Description"].Width = 400;
            this.fg_icd.ExtendLastCol = true;
        }

        //Escapes quotes and wildcard characters so typed text is matched literally in the row filter
        private static string escapeFilter(string text)
        {
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                // Example: O'Brien becomes O''Brien, and a typed * becomes [*] so it is matched
                // literally rather than as a wildcard.
                if (c == '\'') { sb.Append("''"); }
                else if (c == '*' || c == '%' || c == '[' || c == ']') { sb.Append('[').Append(c).Append(']'); }
                else { sb.Append(c); }
            }
            return sb.ToString();
        }

        private void tb_SelectICD_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape) { tb_SelectICD.Text = string.Empty; return; }

            // KeyData equality means a bare Tab or Return with no modifier. The raw typed text,
            // not a grid row, becomes the selection, and empty text is ignored.
            if (e.KeyData == Keys.Tab || e.KeyData == Keys.Return)
            {
                if (tb_SelectICD.Text.Length == 0) { return; }

                selectedICD = tb_SelectICD.Text;
                this.Close();
            }

            // A single character leaves the previous filter in place.
            if (tb_SelectICD.Text.Length > 1)
            {
                filterICD9 = string.Format("Code LIKE '{0}*' OR Description LIKE '{1}*'", escapeFilter(tb_SelectICD.Text), escapeFilter(tb_SelectICD.Text));
                refreshfgICD9();
            }
        }

        private void tb_SelectICD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                this.Close();
            }
            if (e.KeyCode == Keys.Delete)
            {
                tb_SelectICD.Text = string.Empty;
            }
        }

        private void fg_icd_MouseUp(object sender, MouseEventArgs e)
        {
            int iRow = fg_icd.MouseRow;
            int iCol = fg_icd.MouseCol;

            // Row 0 is the header and column 0 is hidden in the designer, so clicks there or
            // outside the row and column ranges are ignored.
            if (iRow < 1 || iCol < 1 || iRow > this.fg_icd.Rows.Count - 1 || iCol > this.fg_icd.Cols.Count - 1) { return; }

            selectedICD = fg_icd.Rows[iRow]["Code"].ToString();
            this.Close();
        }
        public Control OwnerControl
        {
            get;
            set;
        }
        public string selectedICD
        {
            get;
            set;
        }

        string sICD;
        string filterICD9;
        DataTable dtICD9;
        DataSet dsICD9;
        xLogger logger = xLogger.Instance;
    }
}
