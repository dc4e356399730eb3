/*
 * Manages, for each US state, which ICD codes are accepted with each CPT code, using two tabs. On
 * the manual tab, picking a state loads its stored rows into fg_Manual; clicking a row or "Add"
 * opens the edit panel, and saving checks each ICD with IcdModel, writes through
 * MedicalNecessityModel and reloads the grid. On the import tab, the vendor, file and state are
 * checked, the state's stored map is loaded, and the first sheet of the .xlsx is parsed on a
 * background task. New CPT/ICD pairs are merged into that map and shown in fg_Maping, where
 * frequency and the experimental flag can be edited before Save writes the list back. InitControl
 * must run first, since it fills the state combos and hooks the manual-tab load handler.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using CommonControls;
using CommonLib;
using Extensions;
using ExcelDataReader;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xWidgets;

namespace xLab
{
    public partial class cMedicalNecessity : UserControl, IControlInit
    {
        /// <summary>
        /// One parsed spreadsheet row. ParseBytes fills only cpt and icd, so frequency and
        /// experimental keep their default values.
        /// </summary>
        private class ImportMedicalNecessity {
            public string cpt { get; set; }
            public string icd { get; set; }
            public int frequency { get; set; }
            public bool experimental { get; set; }
        }

        /// <summary>
        /// Replaced on each import run by the result of ParseBytes.
        /// </summary>
        private List<ImportMedicalNecessity> m_ImportedList = new List<ImportMedicalNecessity>();
        /// <summary>
        /// The stored maps for the import state, loaded when an import starts. EvaluateImport
        /// appends pairs not yet present, and btn_save_Click passes the whole list to
        /// InsertOrUpdate.
        /// </summary>
        private List<MedicalNecessityMapDto> m_ExistingMap = new List<MedicalNecessityMapDto>();
        /// <summary>
        /// Set only by the Browse dialog; this path, not the text box, is the file ParseBytes
        /// reads.
        /// </summary>
        private string m_ImportFile = string.Empty;
        /// <summary>
        /// The data behind fg_Manual, rebuilt on every state load or refresh. The duplicate-CPT
        /// check in btn_SaveUpdate_Click queries its Tables[0].
        /// </summary>
        private DataSet m_ds = new DataSet();
        /// <summary>
        /// State code chosen on the manual tab; every manual insert or edit is written under it.
        /// </summary>
        private string m_State = string.Empty;
        /// <summary>
        /// The CPT being edited. Null puts the edit panel in add mode, which turns on the duplicate
        /// check and the insert-only save path in btn_SaveUpdate_Click.
        /// </summary>
        private MedicalNecessityMapDto m_CurrentMap = null;

        public cMedicalNecessity()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            BackColor = System.Drawing.Color.Transparent;
            cb_ImportVendor.Items.Clear();
            cb_ImportVendor.Items.Add("Select");
            cb_ImportVendor.Items.Add("CodeMap");

            ModelBs.SetComboEx(gcb_State, UsStateModel.MakeCbOptions("", "", "", null), AutoCompleteMode.SuggestAppend);
            // The handler is detached while the combo is filled so that populating it does not
            // trigger a load, then reattached.
            gcb_LoadState.SelectedIndexChanged -= Gcb_LoadState_SelectedIndexChanged;
            ModelBs.SetComboEx(gcb_LoadState, UsStateModel.MakeCbOptions("", "", "", null), AutoCompleteMode.SuggestAppend);
            gcb_LoadState.SelectedIndexChanged += Gcb_LoadState_SelectedIndexChanged;
            lbl_LoadingData.Visible = false;
            gb_CptIcd.Visible = false;
            // The manual grid starts hidden at full width (960). It shrinks to 412 while the edit
            // panel is open and returns to 960 when the panel closes.
            gb_CptIcd.Location = new System.Drawing.Point(465, 42);
            gb_CptIcd.Size = new System.Drawing.Size(518, 516);
            fg_Manual.Location = new System.Drawing.Point(15, 42);
            fg_Manual.Size = new System.Drawing.Size(960, 516);
            fg_Manual.Visible = false;
            fg_Maping.Visible = false;
            // The mapping grid is placed near the top of the Import tab, over the area gb_Setup
            // uses. EvaluateImport hides gb_Setup when it shows this grid.
            fg_Maping.Location = new System.Drawing.Point(22, 34);
            fg_Maping.Size = new System.Drawing.Size(904, 496);
            gb_Setup.Visible = true;
            gb_Setup.Location = new System.Drawing.Point(6,6);
            gb_Setup.Size = new System.Drawing.Size(955, 228);
            rtb_Progress.Clear();
            pb_reading.Visible = false;
    }

        /// <summary>
        /// A result of -2 from GetSelected is treated as no state chosen, so nothing is loaded.
        /// </summary>
        private void Gcb_LoadState_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(gcb_LoadState.GetSelected(eBsAdditions.NotSelected) == -2) return;
            // The click handler is detached while the grid is rebound and reattached once the new
            // data is in place.
            fg_Manual.MouseUp -= Fg_Manual_MouseUp;
            m_State = gcb_LoadState.SelectedRow["code"].OtoString();
            var list = MedicalNecessityModel.Persistent.FindAll(g => g.state == m_State);
            m_ds = new DataSet();
            DataTable dt = list.ToDataTable("dt");
            m_ds.Tables.Add(dt);
            DataViewManager dataViewManager1 = new DataViewManager(m_ds);
            fg_Manual.SetDataBinding(dataViewManager1, "dt");
            // The first two bound columns are hidden so that only the later columns show.
            fg_Manual.Cols[0].Visible = false;
            fg_Manual.Cols[1].Visible = false;
            fg_Manual.AutoSizeCols();
            fg_Manual.MouseUp += Fg_Manual_MouseUp;
            fg_Manual.Visible = true;
        }

        private void Fg_Manual_MouseUp(object sender, MouseEventArgs e)
        {
            // MouseRow is 0 on the header row and negative off the rows, so only clicks on data
            // rows open the editor.
            int m_row = fg_Manual.MouseRow;
            if(m_row < 1) return;
            var cpt = fg_Manual.Rows[m_row]["cpt"].OtoString();
            var row = m_ds.Tables[0].Select("cpt = '" + cpt.Replace("'", "''") + "'");
            // Builds the edit target from the clicked row, taking the comma list from its "icds"
            // column. Disabling tb_CPT keeps the typed CPT equal to m_CurrentMap.cpt, which
            // BuildMap later looks up.
            m_CurrentMap = new MedicalNecessityMapDto();
            m_CurrentMap.state = m_State;
            m_CurrentMap.cpt = cpt;
            m_CurrentMap.icd = fg_Manual.Rows[m_row]["icds"].OtoString();
            m_CurrentMap.Status = eStatus.Active;
            fg_Manual.Location = new System.Drawing.Point(15, 42);
            fg_Manual.Size = new System.Drawing.Size(412, 516);
            gb_CptIcd.Text = "Edit CPT " + cpt;
            tb_CPT.Text = cpt;
            tb_Icd.Text = fg_Manual.Rows[m_row]["icds"].OtoString();
            tb_CPT.Enabled = false;
            tb_Icd.Focus();
            err.SetError(tb_CPT, "");
            err.SetError(tb_Icd, "");
            gb_CptIcd.Visible = true;
        }

        /// <summary>
        /// Repeats the binding done on state load but leaves the mouse handler and visibility
        /// alone. It runs after a manual save so the grid shows what was stored.
        /// </summary>
        private void RefreshFgManual()
        {
            var list = MedicalNecessityModel.Persistent.FindAll(g => g.state == m_State);
            m_ds = new DataSet();
            DataTable dt = list.ToDataTable("dt");
            m_ds.Tables.Add(dt);
            DataViewManager dataViewManager1 = new DataViewManager(m_ds);
            fg_Manual.SetDataBinding(dataViewManager1, "dt");
            fg_Manual.Cols[0].Visible = false;
            fg_Manual.Cols[1].Visible = false;
            fg_Manual.AutoSizeCols();
        }

        /// <summary>
        /// Always reports no unsaved changes.
        /// </summary>
        public bool isDirty() { return false; }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = "c:\\";
                openFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                openFileDialog.FilterIndex = 1;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    m_ImportFile = openFileDialog.FileName;
                    tb_ImportFile.Text = m_ImportFile;
                }
            }
        }

        /// <summary>
        /// Reads the file into memory and takes the first sheet through ExcelDataReader. Row 0 is
        /// the header: each header text maps to its column index as a string, so headers
        /// "CPT","ICD" give Columns["CPT"]="0" and Columns["ICD"]="1". Each later row becomes one
        /// item. Progress updates go through InvokeIfRequired because this runs inside Task.Run.
        /// Any exception shows its message and returns an empty list, which the caller reports as
        /// no data.
        /// </summary>
        private async Task<List<ImportMedicalNecessity>> ParseBytes(string file_)
        {
            var ImportList = new List<ImportMedicalNecessity>();
            try
            {
                using (var stream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(file_)))
                using (var reader = ExcelReaderFactory.CreateReader(stream))
                {
                    var app = reader.AsDataSet();
                    var dt = app.Tables[0];
                    this.InvokeIfRequired(code =>
                    {
                        pb_reading.Minimum = 0;
                        pb_reading.Maximum = dt.Rows.Count;
                        pb_reading.Value = 0;
                        pb_reading.Visible = true;
                    });
                    xParamDictionary Columns = new xParamDictionary();
                    int row_ = 0;
                    for (int i = 0; i < dt.Rows[row_].ItemArray.Length; i++)
                        Columns.Add(dt.Rows[row_][i].ToString(), i.ToString());
                    for (int i = 1; i < dt.Rows.Count; i++)
                    {
                        this.InvokeIfRequired(code =>
                        {
                            pb_reading.Value = pb_reading.Value + 1;
                        });
                        var row = dt.Rows[i];
                        ImportMedicalNecessity item = new ImportMedicalNecessity();
                        item.cpt = GetItemValue(row, Columns, "CPT");
                        item.icd = GetItemValue(row, Columns, "ICD");
                        ImportList.Add(item);
                    }
                }
                return ImportList;
            }
            catch (Exception ex)
            {
                this.InvokeIfRequired(code =>
                {
                    MessageBox.Show(ex.Message ?? "", "Error");
                });
                return new List<ImportMedicalNecessity>();
            }
        }

        /// <summary>
        /// Runs on a background task. Each imported pair with no exact cpt and icd match in
        /// m_ExistingMap is appended with the selected state's code. Because an appended pair is
        /// found on later iterations, a pair repeated in the sheet adds only one map.
        /// </summary>
        private async Task<bool> EvaluateImport()
        {
            DataRow dr = gcb_State.SelectedRow;
            this.InvokeIfRequired(code =>
            {
                pb_reading.Minimum = 0;
                pb_reading.Maximum = m_ImportedList.Count;
                pb_reading.Value = 0;
                pb_reading.Visible = true;
            });
            foreach (var ImportedItem in m_ImportedList)
            {
                this.InvokeIfRequired(code =>
                {
                    pb_reading.Value = pb_reading.Value + 1;
                });
                // String equality with no trimming or case folding, so " A01" and "A01" count as
                // different codes.
                var MapItem = m_ExistingMap.Find(m => m.cpt == ImportedItem.cpt && m.icd == ImportedItem.icd);
                if (MapItem == null)
                {
                    MedicalNecessityMapDto map = new MedicalNecessityMapDto();
                    map.cpt = ImportedItem.cpt;
                    map.icd = ImportedItem.icd;
                    map.state = dr["code"].ToString();
                    m_ExistingMap.Add(map);
                }
            }
            this.InvokeIfRequired(code => {
                // Setting the count to 1 keeps only the header row and drops rows from an earlier
                // evaluation.
                fg_Maping.Rows.Count = 1;
                fg_Maping.Cols.Count = 5;
                // Hidden column 0 holds the map object itself, which btn_save_Click reads back to
                // find the matching entry.
                fg_Maping.Cols[0].Name = "object";
                fg_Maping.Cols[1].Name = "cpt";
                fg_Maping.Cols[2].Name = "icd";
                fg_Maping.Cols[3].Name = "frequency";
                fg_Maping.Cols[3].Editor = new ageTextBox.ageTextBox();
                fg_Maping.Cols[4].Name = "experimental";
                fg_Maping.Cols[4].DataType = typeof(bool);
                fg_Maping.Rows[0][1] = "CPT Code";
                fg_Maping.Rows[0][2] = "ICD Code";
                fg_Maping.Rows[0][3] = "frequency";
                fg_Maping.Rows[0][4] = "experimental";
                fg_Maping.Cols[0].Visible = false;
                foreach (var map in m_ExistingMap)
                {
                    Row f = fg_Maping.Rows.Add();
                    f["object"] = map;
                    f["cpt"] = map.cpt;
                    f["icd"] = map.icd;
                    // Frequency is shown as text via ToAge and edited with ageTextBox. Saving
                    // turns it back with FromAge(true).
                    f["frequency"] = map.frequency.ToAge(false);
                    f["experimental"] = map.experimental;
                }
                gb_Setup.Visible = false;
                fg_Maping.Visible = true;
                pb_reading.Visible = false;
            });
            return true;
        }

        /// <summary>
        /// Finds the column index by header name. A sheet without that header yields an empty
        /// string for every row, for example empty icd values when no "ICD" column exists.
        /// </summary>
        private string GetItemValue(DataRow row, xParamDictionary Columns, string itm)
        {
            if (Columns.ContainsKey(itm))
                return row[Columns.ParamInt(itm, null)].ToString();
            return string.Empty;
        }

        /// <summary>
        /// Every missing input gets its error set before returning, so the user sees all the
        /// problems at once.
        /// </summary>
        private async void btn_Import_Click(object sender, EventArgs e)
        {
            bool err = false;
            if (cb_ImportVendor.SelectedIndex < 0)
            {
                this.err.SetError(cb_ImportVendor, "You must select a Vendor");
                err = true;
            }
            if (string.IsNullOrWhiteSpace(tb_ImportFile.Text))
            {
                this.err.SetError(tb_ImportFile, "You must select a .xlsx file to import");
                err = true;
            }
            if (gcb_State.GetSelected(eBsAdditions.NotSelected) == -2)
            {
                this.err.SetError(gcb_State, "You must select a State");
                err = true;
            }
            if (err) return;
            this.InvokeIfRequired(code =>
            {
                btn_Browse.Enabled = false;
                btn_Import.Enabled = false;
                rtb_Progress.Clear();
            });
            // The stored map is loaded before parsing so that EvaluateImport merges against it.
            DataRow dr = gcb_State.SelectedRow;
            this.InvokeIfRequired(code =>
            {
                rtb_Progress.RtbAdd("Reading any existing mapping");
            });
            m_ExistingMap = MedicalNecessityModel.FromState(dr["code"].OtoString());

            this.InvokeIfRequired(code =>
            {
                rtb_Progress.RtbAdd("Parsing Imported File.  This can take several minutes, please be patient");
            });
            // Parsing runs off the UI thread, and execution resumes here once it ends.
            await Task.Run(async () => {
                m_ImportedList = await ParseBytes(m_ImportFile);
            });
            // An empty list covers both an empty sheet and a parse failure. The buttons are
            // re-enabled so the user can try again.
            if (m_ImportedList.Count == 0)
            {
                this.InvokeIfRequired(code =>
                {
                    MessageBox.Show("Import contains no data", "Warning");
                    btn_Browse.Enabled = true;
                    btn_Import.Enabled = true;
                });
                return;
            }
            this.InvokeIfRequired(code =>
            {
                rtb_Progress.RtbAdd("Evaluating imported file.  This can take considerable time, please be patient");
            });
            await Task.Run(async () => {
                await EvaluateImport();
            });
        }

        /// <summary>
        /// These three handlers clear an input's error as soon as that input changes.
        /// </summary>
        private void cb_ImportVendor_SelectedIndexChanged(object sender, EventArgs e)
        {
            err.SetError(cb_ImportVendor, "");
        }

        private void tb_ImportFile_TextChanged(object sender, EventArgs e)
        {
            err.SetError(tb_ImportFile, "");
        }

        private void gcb_State_SelectedIndexChanged(object sender, EventArgs e)
        {
            err.SetError(gcb_State, "");
        }

        /// <summary>
        /// Starts at 1 to skip the header row. Each grid row's stored object finds its entry in
        /// m_ExistingMap by cpt and icd. An Active entry whose frequency or experimental flag
        /// differs from the grid is marked Changed, then all grid values are copied onto it. The
        /// whole list, including newly added pairs, goes to InsertOrUpdate.
        /// </summary>
        private void btn_save_Click(object sender, EventArgs e)
        {
            for (int i = 1; i < fg_Maping.Rows.Count; i++)
            {
                var obj = (MedicalNecessityMapDto)fg_Maping.Rows[i]["object"];
                var item = m_ExistingMap.Find(m => m.cpt == obj.cpt && m.icd == obj.icd);
                if (item != null)
                {
                    if (item.Status == eStatus.Active)
                    {
                        if (item.frequency != fg_Maping.Rows[i]["frequency"].OtoString().FromAge(true) || item.experimental != fg_Maping.Rows[i]["experimental"].OtoBool())
                            item.Status = eStatus.Changed;
                    }
                    item.experimental = fg_Maping.Rows[i]["experimental"].OtoBool();
                    item.frequency = fg_Maping.Rows[i]["frequency"].OtoString().FromAge(true);
                    item.cpt = fg_Maping.Rows[i]["cpt"].OtoString();
                    item.icd = fg_Maping.Rows[i]["icd"].OtoString();
                }
            }
            MedicalNecessityModel.InsertOrUpdate(m_ExistingMap);
        }

        /// <summary>
        /// Clearing m_CurrentMap puts the panel in add mode, and the CPT box is enabled so a new
        /// code can be typed.
        /// </summary>
        private void btn_AddNew_Click(object sender, EventArgs e)
        {
            m_CurrentMap = null;
            fg_Manual.Location = new System.Drawing.Point(15, 42);
            fg_Manual.Size = new System.Drawing.Size(412, 516);
            gb_CptIcd.Text = "New CPT";
            tb_CPT.Text = string.Empty;
            tb_Icd.Text = string.Empty;
            tb_CPT.Enabled = true;
            tb_CPT.Focus();
            err.SetError(tb_CPT, "");
            err.SetError(tb_Icd, "");
            gb_CptIcd.Visible = true;
        }

        /// <summary>
        /// Earlier errors are cleared first, then the ICD text is split on commas. "A01, B02" gives
        /// "A01" and " B02", and each part is trimmed before use.
        /// </summary>
        private void btn_SaveUpdate_Click(object sender, EventArgs e)
        {
            this.err.SetError(tb_CPT, "");
            this.err.SetError(tb_Icd, "");
            var icds = tb_Icd.Text.Split(',');
            bool err = false;
            if(string.IsNullOrWhiteSpace(tb_CPT.Text))
            {
                err = true;
                this.err.SetError(tb_CPT, "The CPT code cannot be empty.");
            }
            // The duplicate check applies only in add mode and compares against the cpt column of
            // the grid's loaded table.
            if(!string.IsNullOrWhiteSpace(tb_CPT.Text) && m_CurrentMap == null && m_ds.Tables[0].AsEnumerable().Where(myRow => myRow.Field<string>("cpt") == tb_CPT.Text).Any())
            {
                err = true;
                this.err.SetError(tb_CPT, "The CPT code has already been entered.");
            }
            if(string.IsNullOrWhiteSpace(tb_Icd.Text))
            {
                err = true;
                this.err.SetError(tb_Icd, "You have not entered any ICD codes.");
            }
            StringBuilder sb = new StringBuilder();
            foreach (var icd in icds)
            {
                // An entry of "0" is not checked against IcdModel.
                if (icd.Trim() == "0") continue;
                // Each unknown code is collected. With "A01, X99" and X99 unknown, msg becomes
                // "X99," and is shown on tb_Icd.
                if (!IcdModel.Exists(icd.Trim()))
                {
                    sb.Append(icd.Trim() + ",");
                    err = true;
                }
            }
            if (err)
            {
                var msg = sb.ToString();
                // When the only errors are an empty field or a duplicate CPT, their messages are
                // already set, so the method returns without the ICD message.
                if (string.IsNullOrWhiteSpace(msg)) return;
                this.err.SetError(tb_Icd, "The following ICD codes are not valid in you xLab.\r\nYou will need to define them before you can add them to a CPT\r\n" + msg);
                return;
            }

            //  Edit existing CPT code
            if (m_CurrentMap != null)
            {
                // The edit path merges with the stored rows through BuildMap instead of inserting
                // the typed list alone. That lets ICDs that are no longer listed be deleted.
                var fullMap = BuildMap(m_State, m_CurrentMap.cpt);
                foreach (var icd in icds)
                {
                    string workingIcd = icd.Trim();
                    // Example: stored A01 and B02, typed "A01, C03". BuildMap marks A01 and B02
                    // Delete, A01 is set back to Active, and C03 is added new. B02 stays Delete,
                    // and the whole list is written at once.
                    var map = fullMap.Find(i => i.icd == workingIcd);
                    if (map != null)
                    {
                        map.Status = eStatus.Active;
                    }
                    else
                    {
                        map = new MedicalNecessityMapDto();
                        map.state = m_State;
                        map.cpt = tb_CPT.Text;
                        map.icd = workingIcd;
                        fullMap.Add(map);
                    }
                }
                MedicalNecessityModel.InsertOrUpdate(fullMap);
            }
            else
            {
                // In add mode each ICD is inserted as its own map, one call per code.
                foreach (var icd in icds)
                {
                    MedicalNecessityMapDto map = new MedicalNecessityMapDto();
                    map.state = m_State;
                    map.cpt = tb_CPT.Text;
                    map.icd = icd.Trim();
                    MedicalNecessityModel.InsertOrUpdate(map);
                }
            }
            // After saving, the panel closes, the edit target is cleared, and the grid is reloaded
            // from storage and widened again.
            gb_CptIcd.Visible = false;
            m_CurrentMap = null;
            RefreshFgManual();
            fg_Manual.Location = new System.Drawing.Point(15, 42);
            fg_Manual.Size = new System.Drawing.Size(960, 516);
        }

        /// <summary>
        /// Closes the panel without saving and restores the grid to full width.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            gb_CptIcd.Visible = false;
            fg_Manual.Location = new System.Drawing.Point(15, 42);
            fg_Manual.Size = new System.Drawing.Size(960, 516);
        }

        /// <summary>
        /// Loads every stored ICD for this state and CPT and marks each one Delete. The caller
        /// then sets back to Active only the ICDs still listed, so an ICD removed from the text box
        /// is deleted rather than left Active.
        /// </summary>
        private List<MedicalNecessityMapDto> BuildMap(string state_, string cpt_)
        {
            var fullMaps = MedicalNecessityModel.ByCpt(state_, cpt_);
            foreach (var map in fullMaps)
            {
                map.Status = eStatus.Delete;
            }
            return fullMaps;
        }

        private void updateICDLinksToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var list = MedicalNecessityModel.FromState("TX");
        }
    }
}
