/*
 * Imports physicians from an .xlsx file. Browse picks the file and enables Import; Import reads
 * the sheet into a DataTable and lists each sheet column in a grid, where it can be mapped to a
 * PhysicianDto property or to "Ignore"; Save turns every sheet row into a PhysicianDto through
 * that mapping. The three radio buttons decide where doc_code comes from: a mapped sheet column,
 * the doc_upin value, or initials built from the name and made unique against existing physicians.
 * Rows whose doc_upin is already found are not inserted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Reflection;

using xLab.Common;
using prineTia.Framework;
using System.IO;

namespace xLab
{
    public partial class dImportPhysiciansXls : Form
    {
        /// <summary>
        /// Sheet from the last import that returned rows; Save reads column i - 1 for grid row i,
        /// so Import must run before Save.
        /// </summary>
        private DataTable m_DtImport;
        /// <summary>
        /// PhysicianDto property names read by reflection and offered as choices by the mapping
        /// editor.
        /// </summary>
        private List<String> m_FieldNames = new List<string>();
        /// <summary>
        /// True only after Save has processed every row; it stays false on cancel or on an aborted
        /// save.
        /// </summary>
        public Boolean Success;

        public dImportPhysiciansXls()
        {
            InitializeComponent();
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog import = new OpenFileDialog();
            import.DefaultExt = "xlsx";
            import.Filter = "Excel File (*.xlsx)|*.xlsx";

            if (import.ShowDialog() == DialogResult.OK)
            {
                tb_path.Text = import.FileName;
                btn_Import.Enabled = true;
            }
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {

            String fileName = Path.GetDirectoryName(tb_path.Text);
            String filePath = Path.GetFileName(tb_path.Text);

            // The directory and the file name are passed as two separate arguments.
            m_DtImport = ExcelUtils.readXLS(fileName, filePath, true);
            if (m_DtImport.Rows.Count == 0)
                return;

            // Must be filled before InitFgMapping, since GetComboBox copies this list when it
            // builds the editor.
            m_FieldNames = typeof(PhysicianDto).GetProperties().Select(f => f.Name).ToList();

            InitFgMapping(m_DtImport);
        }

        private void InitFgMapping(DataTable dt)
        {
            // One caption row is kept and column 0 is hidden; each sheet column then gets its own
            // grid row, which defaults to "Ignore".
            fg_Mapping.Rows.Count = 1;
            fg_Mapping.Cols.Count = 4;

            fg_Mapping.Cols[1].Name = "Column";
            fg_Mapping.Cols[2].Name = "Physician Field";
            fg_Mapping.Cols[2].Editor = GetComboBox();
            fg_Mapping.Cols[3].Name = "Notes";
            fg_Mapping.Cols[0].Visible = false;

            fg_Mapping.Rows[0]["Column"] = "Column";
            fg_Mapping.Rows[0]["Physician Field"] = "xLab Physician Field";

            for (Int32 i = 0; i < dt.Columns.Count; i++)
            {
                fg_Mapping.Rows.Add();

                fg_Mapping.Rows[fg_Mapping.Rows.Count - 1]["Column"] = dt.Columns[i].ColumnName;
                fg_Mapping.Rows[fg_Mapping.Rows.Count - 1]["Notes"] = String.Empty;
                fg_Mapping.Rows[fg_Mapping.Rows.Count - 1]["Physician Field"] = "Ignore";
            }
        }

        private ComboBox GetComboBox()
        {
            var cb = new ComboBox();
            cb.Items.Add("Ignore");
            foreach (String itm in m_FieldNames)
            {
                cb.Items.Add(itm);
            }
            cb.SelectedIndex = 0;
            return cb;
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Counts three requirements: doc_code, doc_lname and doc_upin. Each matching mapped
            // row lowers the count by one. When the sheet is not the source of the code, each grid
            // row lowers it in place of a doc_code match.
            Int32 valid_fields = 3;
            for (Int32 i = 1; i < fg_Mapping.Rows.Count; i++)
            {
                if (!rb_HasCode.Checked)
                    valid_fields--;
                else if (fg_Mapping.Rows[i]["Physician Field"].OtoString() == "doc_code")
                    valid_fields--;

                if (fg_Mapping.Rows[i]["Physician Field"].OtoString() == "doc_lname")
                    valid_fields--;

                if (fg_Mapping.Rows[i]["Physician Field"].OtoString() == "doc_upin")
                    valid_fields--;

            }
            if (valid_fields > 0)
            {
                MessageBox.Show("doc_lastname, and doc_Upin must be defined.  Select appropriate map");
                return;
            }

            var increment = 1;
            foreach (DataRow dr in m_DtImport.Rows)
            {
                var dto = new PhysicianDto();

                for (Int32 i = 1; i < fg_Mapping.Rows.Count; i++)
                {
                    if (fg_Mapping.Rows[i]["Physician Field"].OtoString() == "Ignore")
                        continue;
                    // Grid row i maps to data column i - 1 because row 0 is the caption row.
                    dto[fg_Mapping.Rows[i]["Physician Field"].ToString()] = ConvertObject(dr[i - 1]);
                }

                // Every imported physician gets doc_facility 1, whatever the sheet holds.
                dto.doc_facility = 1;

                if (rb_UseNpi.Checked)
                    dto["doc_code"] = dto.doc_upin;
                else if (rb_CreateCode.Checked)
                {
                    // Initials are taken in last, middle, first order, so lname "Doe", a blank
                    // middle name and fname "Jane" give "DJ".
                    var doc_code = CreateCode(new string[] {dto.doc_lname, dto.doc_middlename, dto.doc_fname});

                    var base_code = doc_code;
                    // increment is declared outside the row loop, so suffixes keep rising across
                    // rows. For example, if "DJ" exists and "DJ1" is free, a later clash on "AB"
                    // first tries "AB2".
                    while (PhysicianModel.PhysicianExists(doc_code))
                        doc_code = String.Format("{0}{1}", base_code, increment++);

                    dto["doc_code"] = doc_code;
                }  

                // This check runs after the code is chosen, so a blank generated or NPI-derived
                // code also stops the save; physicians inserted for earlier rows remain and
                // Success stays false.
                if (String.IsNullOrWhiteSpace(dto.doc_code) || String.IsNullOrWhiteSpace(dto.doc_lname) || String.IsNullOrWhiteSpace(dto.doc_upin))
                {
                    MessageBox.Show("Imported SbreadSheet Missing Values");
                    return;
                }

                // Physicians whose doc_upin FromNpin already finds are skipped rather than
                // updated.
                var dtoTest = PhysicianModel.FromNpin(dto.doc_upin, false);
                if (dtoTest == null)
                    PhysicianModel.InsertOrUpdate(dto);
            }
            Success = true;
            this.Close();
        }

        /// <summary>
        /// "TRUE" or "false" in any letter case becomes a bool; other values are returned as their
        /// OtoString text.
        /// </summary>
        private object ConvertObject(object itm)
        {
            if (itm.OtoString().ToUpper() == "TRUE")
                return true;
            if (itm.OtoString().ToUpper() == "FALSE")
                return false;
            return itm.OtoString();
        }

        /// <summary>
        /// Joins the first character of each non-blank entry; an empty array or all-blank entries
        /// give an empty string.
        /// </summary>
        private String CreateCode(string[] itms)
        {
            var code = String.Empty;

            if (itms.Length == 0)
                return String.Empty;

            foreach (var itm in itms)
                if (!String.IsNullOrWhiteSpace(itm))
                    code += itm.Substring(0, 1);

            return code;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
