/*
 * A dialog lets the user pick a LOINC code for the xLab result whose code and name are passed to
 * the constructor. When shown, it fills the list with class names from loincclasses. Choosing a
 * class queries loinccodes for that class and rebuilds the grid. A mouse-down on a data row stores
 * that row's loinc_num in selected_Loinc and enables Accept. The caller reads selected_Loinc after
 * the form closes: Accept keeps it, while Cancel clears it first.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using System.Windows;
using C1.Win.C1FlexGrid;

namespace xLab
{
    public partial class dLoinc : Form
    {
        public string selected_Loinc { get; set; }
        xLabShared.PatientHelper ph = new xLabShared.PatientHelper();
        DataTable dt_class = new DataTable();
        public dLoinc(string code_, string name_)
        {
            InitializeComponent();
            tb_xLabCode.Text = code_;
            tb_xLabName.Text = name_;
        }

        private void dLoinc_Shown(object sender, EventArgs e)
        {
            // Reset on every show, so a reused form starts with no pick.
            selected_Loinc = String.Empty;
            dt_class = ph.genericDtQuery("Select * From loincclasses");
            lb_Class.Items.Clear();
          foreach (DataRow dr in dt_class.Rows)
          {
            lb_Class.Items.Add(dr["CLASS"].ToString());
          }
          
            // The grid stays hidden and Accept stays disabled until a class and then a row are
            // chosen.
            fg_LoincCodes.Visible = false;
            btn_Accept.Enabled = false;
        }

        private void lb_Class_SelectedIndexChanged(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            fg_LoincCodes.Visible = false;
            string strClass = lb_Class.SelectedItem.ToString();
            // Backslashes and single quotes are doubled so the class name stays inside the quoted
            // SQL literal; for example, a'b becomes a''b.
            string safeClass = strClass.Replace("\\", "\\\\").Replace("'", "''");
            DataTable dt = ph.genericDtQuery("Select * from loinccodes Where `CLASS` = '" + safeClass + "'");
            initializeFG(dt);
            Cursor.Current = Cursors.Default;
            fg_LoincCodes.Visible = true;
        }

        private void initializeFG(DataTable dtLoinc_)
        {
            // The handler is detached here and attached again at the end, so repeated class
            // changes never subscribe it twice.
            fg_LoincCodes.MouseDown -= Fg_LoincCodes_MouseDown;
            tb_SelectedLOINC.Text = String.Empty;
            selected_Loinc = String.Empty;
            btn_Accept.Enabled = false;
            // Column 0 holds the source DataRow and is hidden by the designer's ColumnInfo.
            // Setting the row count to 1 drops the previous class's rows and keeps only the
            // header.
            fg_LoincCodes.Cols.Count = 5;
            fg_LoincCodes.Rows.Count = 1;

            fg_LoincCodes.Cols[0].Name = "object";
            fg_LoincCodes.Cols[1].Name = "loinc_num";
            fg_LoincCodes.Cols[2].Name = "code";
            fg_LoincCodes.Cols[3].Name = "shortname";
            fg_LoincCodes.Cols[4].Name = "component";
            fg_LoincCodes.Rows[0]["loinc_num"] = "LOINC CODE";
            fg_LoincCodes.Rows[0]["code"] = "Code";
            fg_LoincCodes.Rows[0]["shortname"] = "Short Name";
            fg_LoincCodes.Rows[0]["component"] = "Component";

            foreach (DataRow dr in dtLoinc_.Rows)
            {
              fg_LoincCodes.Rows.Add();
              fg_LoincCodes.Rows[fg_LoincCodes.Rows.Count - 1]["object"] = dr;
              fg_LoincCodes.Rows[fg_LoincCodes.Rows.Count - 1]["loinc_num"] = dr["loinc_num"].ToString();
                fg_LoincCodes.Rows[fg_LoincCodes.Rows.Count - 1]["code"] = dr["code"].ToString();
                fg_LoincCodes.Rows[fg_LoincCodes.Rows.Count - 1]["shortname"] = dr["shortname"].ToString();
                fg_LoincCodes.Rows[fg_LoincCodes.Rows.Count - 1]["component"] = dr["component"].ToString();
            }
            fg_LoincCodes.AutoSizeCols();
            fg_LoincCodes.ExtendLastCol = true;
            fg_LoincCodes.AllowFiltering = true;
            fg_LoincCodes.MouseDown += Fg_LoincCodes_MouseDown;
        }

        private void Fg_LoincCodes_MouseDown(object sender, MouseEventArgs e)
        {
            int iRow = fg_LoincCodes.MouseRow;
            // Clicks on the header row, or where MouseRow is below the first data row, leave the
            // selection unchanged.
            if (iRow < fg_LoincCodes.Rows.Fixed)
                return;
            selected_Loinc = fg_LoincCodes.Rows[iRow]["loinc_num"].ToString();
            tb_SelectedLOINC.Text = selected_Loinc;
            btn_Accept.Enabled = true;
        }

        private void btn_Accept_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Cleared so the caller sees no code even if a row was clicked before Cancel.
            selected_Loinc = String.Empty;
            Close();
        }
    }
}
