/*
 * Loads each order code with its result codes into a grid and lets the user save that grid as a
 * CSV file. The constructor runs the query once and sets the public error flag when nothing comes
 * back. Export walks the grid rows, skips the header row, and writes each value through a quoting
 * helper so commas and quotes in names keep the columns aligned.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;

using xLabShared;

namespace xLab
{
    public partial class dTestCompendium : Form
    {
        /// <summary>
        /// True when the query returned null or no rows; it is set during construction, so it can
        /// be checked before the form is shown.
        /// </summary>
        public bool error { get; set; }
        public dTestCompendium()
        {
            InitializeComponent();
            error = false;
            setupFG();
        }

        private void setupFG()
        {
            DataTable dt = new DataTable();

            // The aliases become the DataTable column names, which the export later uses to read
            // cells by name, so renaming an alias here breaks exportList. The null checks drop
            // link rows whose test or result found no match in the LEFT JOINs.
            string query = "SELECT ts_code AS 'Order Code', " 
                + "ts_name AS 'Order Name' , " 
                + "rs_code AS 'Result Code', " 
                + "rs_name AS 'Result Name', "
                + "rs_units as 'Units' "
                + "FROM xtsrs " 
                + "LEFT JOIN teststatic ON ts_id = x_ts "
                + "LEFT JOIN resultstatic ON rs_id = x_rs " +
                "Where ts_code IS NOT NULL AND rs_code IS NOT NULL " +
                "ORDER BY ts_code, rs_code";

            PatientHelper ph = new PatientHelper();
            dt = ph.genericDtQuery(query);
            if (dt == null || dt.Rows.Count == 0)
            {
                error = true;
                this.Close();
            }
            fg_Compendium.DataSource = dt;
            fg_Compendium.AutoSizeCols();
        }

        private void btn_Export_Click(object sender, EventArgs e)
        {
            exportList();
        }
        private void exportList()
        {
            lbl_exportSuccess.Visible = false;
            FolderBrowserDialog fd = new FolderBrowserDialog();
            fd.Description = "Select path to save Compendium.csv";
            fd.ShowNewFolderButton = true;
            if (fd.ShowDialog() != DialogResult.OK)
                return;
            // The file name is fixed, so an existing Compendium.csv in the chosen folder is
            // deleted first; if that fails, the export stops with a message.
            string fileName = fd.SelectedPath + "\\Compendium.csv";
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Cannot delete old file: " + ex.Message);
                    return;
                }
            }
            TextWriter tw = new StreamWriter(fileName);
            string headerline = "Order Code,Order Name,Result Code,Result Name,Units";
            tw.WriteLine(headerline);
            foreach (C1.Win.C1FlexGrid.Row row in fg_Compendium.Rows)
            {
                // Row 0 is the grid's header row, and the header line has already been written
                // above.
                if (row.Index == 0)
                    continue;
                headerline = null2space(row["Order Code"]) + "," + null2space(row["Order Name"])
                    + "," + null2space(row["Result Code"]) + "," + null2space(row["Result Name"])
                    + "," + null2space(row["Units"]);
                tw.WriteLine(headerline);
            }
            tw.Close();
            lbl_exportSuccess.Visible = true;
        }

        /// <summary>
        /// Turns a cell value into one CSV field: null becomes empty, and text with a comma, quote
        /// or line break is wrapped in quotes with inner quotes doubled, e.g. a,"b" becomes
        /// "a,""b""".
        /// </summary>
        private string null2space(object item)
        {
            if (item == null)
                return "";
            string s = item.ToString();
            if (s.IndexOfAny(new[] { ',', '"', '\r', '\n' }) >= 0)
                return "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }


    }
}
