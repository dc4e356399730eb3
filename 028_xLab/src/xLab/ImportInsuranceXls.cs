/*
 * Lets the user pick an .xlsx file, loads it into a DataTable, and shows a grid with one row per
 * spreadsheet column, where each column is mapped to an insurance property name or left as
 * "Ignore". Browse enables Import, Import reads the sheet and builds the grid, and Save walks
 * every sheet row, fills an InsuranceCompanyDto through the mapping and inserts the companies
 * whose carrier code is not already found. The DataTable and the property-name list are shared
 * between these steps, so Import must run before Save.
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
using xLab.Xml;

namespace xLab
{
    public partial class ImportInsuranceXls : Form
    {
        /// <summary>
        /// Sheet contents from the last import that returned rows; Save reads column i - 1 of each
        /// data row for grid row i.
        /// </summary>
        private DataTable m_DtImport;
        /// <summary>
        /// Public property names of InsuranceCompanyDto, read by reflection; they become the
        /// choices in the mapping editor.
        /// </summary>
        private List<String> m_FieldNames = new List<string>();
        /// <summary>
        /// Set to true only when Save gets through every row; it stays false on cancel or on an
        /// aborted save.
        /// </summary>
        public Boolean Success;
        public ImportInsuranceXls()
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

            // The directory and the file name are passed to readXLS as two separate arguments.
            String fileName = Path.GetDirectoryName(tb_path.Text);
            String filePath = Path.GetFileName(tb_path.Text);

            m_DtImport = ExcelUtils.readXLS(fileName, filePath, true);
            // An empty sheet leaves the mapping grid as it was and does not rebuild it.
            if (m_DtImport.Rows.Count == 0)
                return;

            // Filled before InitFgMapping because GetComboBox copies this list when it builds the
            // editor; with the list empty, the editor would offer only "Ignore".
            m_FieldNames = typeof(InsuranceCompanyDto).GetProperties().Select(f => f.Name).ToList();

            InitFgMapping(m_DtImport);
        }

        private void InitFgMapping(DataTable dt)
        {
            // Resetting to one row clears any earlier mapping and keeps row 0 as the caption row;
            // column 0 is hidden, so columns 1 to 3 hold the column name, the chosen field and the
            // notes.
            fg_Mapping.Rows.Count = 1;
            fg_Mapping.Cols.Count = 4;

            fg_Mapping.Cols[1].Name = "Column";
            fg_Mapping.Cols[2].Name = "Insurance Field";
            fg_Mapping.Cols[2].Editor = GetComboBox();
            fg_Mapping.Cols[3].Name = "Notes";
            fg_Mapping.Cols[0].Visible = false;

            fg_Mapping.Rows[0]["Column"] = "Column";
            fg_Mapping.Rows[0]["Insurance Field"] = "xLab Insurance Field";

            // Grid row i + 1 stands for sheet column i. For example, a sheet with three columns
            // gives grid rows 1 to 3, and each starts as "Ignore".
            for (Int32 i = 0; i < dt.Columns.Count; i++)
            {
                fg_Mapping.Rows.Add();

                fg_Mapping.Rows[fg_Mapping.Rows.Count - 1]["Column"] = dt.Columns[i].ColumnName;
                fg_Mapping.Rows[fg_Mapping.Rows.Count - 1]["Notes"] = String.Empty;
                fg_Mapping.Rows[fg_Mapping.Rows.Count - 1]["Insurance Field"] = "Ignore";
            }
        }

        private ComboBox GetComboBox()
        {
            var cb = new ComboBox();
            cb.Items.Add("Ignore");
            foreach(String itm in m_FieldNames)
            {
                cb.Items.Add(itm);
            }
            cb.SelectedIndex = 0;
            return cb;
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Lowered by one for each grid row mapped to ins_carriercode or ins_name; any value
            // above zero means one of them is unmapped.
            Int32 valid_fields = 2;
            for (Int32 i = 1; i < fg_Mapping.Rows.Count; i++)
            {
                if (fg_Mapping.Rows[i]["Insurance Field"].OtoString() == "ins_carriercode")
                    valid_fields--;

                if (fg_Mapping.Rows[i]["Insurance Field"].OtoString() == "ins_name")
                    valid_fields--;

            }
            if(valid_fields > 0)
            {
                MessageBox.Show("ins_carrier and ins_name must be defined.  Select appropriate map");
                return;
            }

            foreach(DataRow dr in m_DtImport.Rows)
            {
                var dto = new InsuranceCompanyDto();

                for (Int32 i = 1; i < fg_Mapping.Rows.Count; i++)
                {
                    if (fg_Mapping.Rows[i]["Insurance Field"].OtoString() == "Ignore")
                        continue;
                    // Row 0 is the caption row, so grid row i maps to data column i - 1.
                    dto[fg_Mapping.Rows[i]["Insurance Field"].ToString()] = ConvertObject(dr[i - 1]);
                }

                var dto_test = InsuranceCompanyModel.FromCarrierCode(dto.ins_carriercode);
                // Only carrier codes that FromCarrierCode does not find are inserted; rows whose
                // code already exists are skipped.
                if(dto_test == null)
                {
                    if(String.IsNullOrWhiteSpace(dto.ins_carriercode) || String.IsNullOrWhiteSpace(dto.ins_name))
                    {
                        // Returning here stops the import at this row, while companies inserted
                        // for earlier rows stay saved and Success stays false.
                        MessageBox.Show("Imported SbreadSheet Missing Values");
                        return;
                    }
                    InsuranceCompanyModel.InsertOrUpdate(dto);
                }
            }
            Success = true;
            this.Close();
        }

        /// <summary>
        /// Text equal to "true" or "false" in any letter case becomes a bool, so "False" gives
        /// false; anything else is returned as its OtoString text.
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
        /// Joins the first character of each non-blank entry, so {"Doe", " ", "Jane"} gives "DJ";
        /// an empty array gives an empty string.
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
