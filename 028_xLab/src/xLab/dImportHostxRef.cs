/*
 * Imports a lab compendium from an Excel workbook and merges its LOINC cross-references into a
 * host's order and result mappings. The compendium menu item resets the grid and reads the chosen
 * file through ParseBytes into test entries, each with nested results. PopulateTestFg then lays
 * each test out as one row followed by its result rows. Save walks those grid rows and updates or
 * adds entries on the host's x_order and x_result lists, matched by local test or result id, then
 * persists the host and closes. Save reads only the grid and the host, so parsed data that never
 * reaches a grid column is not saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Types;
using C1.Win.C1FlexGrid;
using xLab.Enums;
using System.IO;
using ExcelDataReader;

namespace xLab
{
    public class dImportHostxRef : Form
    {
        xParamDictionary fields;
        /// <summary>
        /// One parsed compendium test: the local test id found for its order code, its LOINC and
        /// CPT text, a running order number, and the results read from its rows.
        /// </summary>
        class ImportTestCrossReference
        {
            public string test_code { get; set; }
            public int? hxo_host { get; set; }
            public int? hxo_tsid { get; set; }
            public string hxo_code { get; set; }
            public int? hxo_order { get; set; }
            public string cpt_code { get; set; }
            /// <summary>
            /// Initialized inline so ParseBytes can add results without a null check.
            /// </summary>
            public List<ImportResultCrossReference> results = new List<ImportResultCrossReference>();
        }
        /// <summary>
        /// One parsed result row, resolved to a local result id; hxr_order counts across the whole
        /// file, not per test.
        /// </summary>
        class ImportResultCrossReference
        {
            public int? hxr_host { get; set; }
            public int? hxr_rsid { get; set; }
            public string hxr_code { get; set; }
            public int? hxr_order { get; set; }
            public string result_code { get; set; }
        }
        /// <summary>
        /// Host passed in by the caller; ParseBytes stamps its host_id on parsed entries, and Save
        /// merges into it and persists it.
        /// </summary>
        private HostDto m_Host;
        private CellStyle csError;
        private CellStyle csNormal;
        private CellStyle csEmpty;

        /// <summary>
        /// True only after Save has handed the host to HostModel; Cancel sets it false, and it
        /// stays false if the form is closed any other way.
        /// </summary>
        public bool Success;
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem importToolStripMenuItem;
        private ToolStripMenuItem testAndResultsCompendiumToolStripMenuItem;
        private ToolStripMenuItem physiciansToolStripMenuItem;
        private ToolStripMenuItem locationsToolStripMenuItem;
        private C1FlexGrid fg_Import;
        private Button btn_Cancel;

        public dImportHostxRef(HostDto host_)
        {
            fields = new xParamDictionary {
                { "OrderCode", "Order Code"},
                { "OrderName", "Order Name"},
                { "ResultCode", "Result Code"},
                { "ResultName", "Result Name"},
                { "Units", "Units"},
                { "OrderLoinc", "Order Loinc"},
                { "ResultLoinc", "Result Loinc"},
                { "CPT", "CPT"}
            };

            // InitializeComponent creates fg_Import, so it must run before the styles below are
            // added to the grid.
            InitializeComponent();

            m_Host = host_;

            #region RawResultsStyles

            csError = fg_Import.Styles.Add("Error");
            csError.BackColor = Color.Red;
            csError.ForeColor = Color.White;

            csNormal = fg_Import.Styles.Add("Normal");
            csNormal.BackColor = Color.White;
            csNormal.ForeColor = Color.Black;

            // Gray style marks cells that do not apply to a row kind, such as the result columns
            // on a test row.
            csEmpty = fg_Import.Styles.Add("Empty");
            csEmpty.BackColor = Color.Gray;

            #endregion
        }

        /// <summary>
        /// Resets the grid to its header row and defines nine named columns. Type and Id have no
        /// header text, but Save reads them to tell test rows from result rows and to find the
        /// local id. Sorting is turned off so each result row stays under its test row.
        /// </summary>
        private void InitializeTestFg()
        {
            fg_Import.Rows.Count = 1;
            fg_Import.Cols.Count = 9;
            fg_Import.Cols[0].Name = "Type";
            fg_Import.Cols[1].Name = "OrderCode";
            fg_Import.Cols[2].Name = "OrderName";
            fg_Import.Cols[3].Name = "ResultCode";
            fg_Import.Cols[4].Name = "ResultName";
            fg_Import.Cols[5].Name = "OrderLoinc";
            fg_Import.Cols[6].Name = "ResultLoinc";
            fg_Import.Cols[7].Name = "CptCodes";
            fg_Import.Cols[8].Name = "Id";

            fg_Import.Rows[0][1] = "Order Code";
            fg_Import.Rows[0][2] = "Order Name";
            fg_Import.Rows[0][3] = "Result Code";
            fg_Import.Rows[0][4] = "Result Name";
            fg_Import.Rows[0][5] = "Order LOINC";
            fg_Import.Rows[0][6] = "Result Loinc";
            fg_Import.Rows[0][7] = "CPT Code";

            fg_Import.AllowSorting = AllowSortingEnum.None;
            fg_Import.AllowDelete = false;
            fg_Import.AllowFiltering = false;
        }

        private void PopulateTestFg(List<ImportTestCrossReference> list)
        {
            // Keep only the header row so a repeated import replaces the earlier rows instead of
            // appending to them.
            fg_Import.Rows.Count = 1;

            foreach (ImportTestCrossReference test_in in list)
            {
                // The test is looked up again here; a test that is not found is skipped together
                // with all its results.
                var test_found = TestModel.FromTcode(test_in.test_code) as TestsDto;

                if (test_found != null)
                {
                    fg_Import.Rows.Add();
                    fg_Import.Rows[fg_Import.Rows.Count - 1]["Type"] = "Test";
                    // Id holds the local test id on test rows and the local result id on result
                    // rows; Save matches existing mappings on it.
                    fg_Import.Rows[fg_Import.Rows.Count - 1]["Id"] = test_found.ts_id;
                    fg_Import.Rows[fg_Import.Rows.Count - 1]["OrderCode"] = test_in.test_code;
                    fg_Import.Rows[fg_Import.Rows.Count - 1]["OrderName"] = test_found.ts_name;
                    fg_Import.Rows[fg_Import.Rows.Count - 1]["OrderLoinc"] = test_in.hxo_code;
                    fg_Import.Rows[fg_Import.Rows.Count - 1]["CptCodes"] = test_in.cpt_code;

                    fg_Import.SetCellStyle(fg_Import.Rows.Count - 1, fg_Import.Cols.IndexOf("ResultCode"), csEmpty);
                    fg_Import.SetCellStyle(fg_Import.Rows.Count - 1, fg_Import.Cols.IndexOf("ResultName"), csEmpty);
                    fg_Import.SetCellStyle(fg_Import.Rows.Count - 1, fg_Import.Cols.IndexOf("ResultLoinc"), csEmpty);

                    foreach (var result_in in test_in.results)
                    {
                        // A result whose code is not found is skipped on its own; its test row is
                        // still shown.
                        var result_found = TestModel.FromResCode(result_in.result_code) as ResultsDto;

                        if (result_found != null)
                        {
                            fg_Import.Rows.Add();
                            fg_Import.Rows[fg_Import.Rows.Count - 1]["Type"] = "Result";
                            fg_Import.Rows[fg_Import.Rows.Count - 1]["Id"] = result_found.rs_id;
                            fg_Import.Rows[fg_Import.Rows.Count - 1]["ResultCode"] = result_in.result_code;
                            fg_Import.Rows[fg_Import.Rows.Count - 1]["ResultName"] = result_found.rs_name;
                            fg_Import.Rows[fg_Import.Rows.Count - 1]["ResultLoinc"] = result_in.hxr_code;

                            fg_Import.SetCellStyle(fg_Import.Rows.Count - 1, fg_Import.Cols.IndexOf("OrderCode"), csEmpty);
                            fg_Import.SetCellStyle(fg_Import.Rows.Count - 1, fg_Import.Cols.IndexOf("OrderName"), csEmpty);
                            fg_Import.SetCellStyle(fg_Import.Rows.Count - 1, fg_Import.Cols.IndexOf("OrderLoinc"), csEmpty);
                            fg_Import.SetCellStyle(fg_Import.Rows.Count - 1, fg_Import.Cols.IndexOf("CptCodes"), csEmpty);
                        }
                    }
                }
            }
            fg_Import.AutoSizeCols();
        }

        /// <summary>
        /// Reads the first worksheet of the file into test entries. Row 0 is the header: each
        /// non-empty header cell maps its text to its column index. Data rows are then read through
        /// the header names Order Code, ORDER LOINC, CPT, Result Code and Result LOINC. Any
        /// exception raised while reading or parsing is shown in a message box, and an empty list
        /// is returned.
        /// </summary>
        private List<ImportTestCrossReference> ParseBytes(string file_)
        {
            var list = new List<ImportTestCrossReference>();

            try
            {
                // ReadAllBytes opens and closes the file itself; the Excel reader then parses the
                // in-memory copy.
                byte[] bytes = File.ReadAllBytes(file_);
                {
                    using (var reader = ExcelReaderFactory.CreateReader(new MemoryStream(bytes)))
                    {
                        DataSet result = reader.AsDataSet();

                        DataTable contentTable = result.Tables[0];
                        DataRow headerRow;
                        var header_columns = new xParamDictionary();

                        int rowIndex = 0;
                        headerRow = contentTable.Rows[rowIndex];

                        for (int index = 0; index < headerRow.ItemArray.Length; index++)
                        {
                            if (headerRow[index] != DBNull.Value)
                            {
                                header_columns.Add(headerRow[index].ToString(), index.ToString());
                            }
                        }

                        // Starting from an empty code means a data row whose Order Code cell is
                        // empty falls to the else branch while no test is open, and is dropped.
                        string current_test = string.Empty;
                        // hxo_order_ counts tests as they are created. hxr_order_ is never reset
                        // per test: test A with two results gets 1 and 2, and the first result of
                        // test B gets 3.
                        int hxo_order_ = 1;
                        int hxr_order_ = 1;
                        ImportTestCrossReference current_import_test = null;
                        ImportResultCrossReference current_import_result = null;

                        for (int idx = 1; idx < contentTable.Rows.Count; idx++)
                        {
                            DataRow row = contentTable.Rows[idx];

                            // Rows are grouped only by consecutive Order Code, and a change closes
                            // the previous test. Codes A, A, B, A produce three entries: A with
                            // two results, then B, then a second A.
                            if (row[header_columns.ParamInt("Order Code")].ToString() != current_test)
                            {
                                if (current_import_test != null)
                                {
                                    list.Add(current_import_test);
                                    current_import_test = null;
                                }
                                current_test = row[header_columns.ParamInt("Order Code")].ToString();
                                // An unknown test code leaves current_import_test null, so
                                // following rows with the same code fall to the else branch and
                                // are dropped.
                                var test_local = TestModel.FromTcode(current_test) as TestsDto;

                                if (test_local != null)
                                {
                                    current_import_test = new ImportTestCrossReference
                                    {
                                        test_code = current_test,
                                        hxo_tsid = test_local.ts_id,
                                        hxo_code = row[header_columns.ParamInt("ORDER LOINC")].ToString(),
                                        hxo_host = m_Host.host_id,
                                        hxo_order = hxo_order_++,
                                        cpt_code = row[header_columns.ParamInt("CPT")].ToString()
                                    };
                                    // The row that opens a test also carries that test's first
                                    // result.
                                    var result_local = TestModel.FromResCode(row[header_columns.ParamInt("Result Code")].ToString()) as ResultsDto;

                                    if (result_local != null)
                                    {
                                        current_import_result = new ImportResultCrossReference
                                        {
                                            result_code = row[header_columns.ParamInt("Result Code")].ToString(),
                                            hxr_rsid = result_local.rs_id,
                                            hxr_code = row[header_columns.ParamInt("Result LOINC")].ToString(),
                                            hxr_host = m_Host.host_id,
                                            hxr_order = hxr_order_++
                                        };

                                        current_import_test.results.Add(current_import_result);
                                    }
                                }
                            }
                            else
                            {
                                var result_local = TestModel.FromResCode(row[header_columns.ParamInt("Result Code")].ToString()) as ResultsDto;

                                // Results are added only under a test that resolved locally;
                                // unknown result codes are skipped.
                                if (result_local != null && current_import_test != null)
                                {
                                    current_import_result = new ImportResultCrossReference
                                    {
                                        result_code = row[header_columns.ParamInt("Result Code")].ToString(),
                                        hxr_rsid = result_local.rs_id,
                                        hxr_code = row[header_columns.ParamInt("Result LOINC")].ToString(),
                                        hxr_host = m_Host.host_id,
                                        hxr_order = hxr_order_++
                                    };

                                    current_import_test.results.Add(current_import_result);
                                }
                            }
                        }

                        // The last test is added here, because no later code change closes it
                        // inside the loop.
                        if (current_import_test != null)
                        {
                            list.Add(current_import_test);
                        }
                    }
                }
                return list;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Error");
                return new List<ImportTestCrossReference>();
            }
        }

        /// <summary>
        /// The grid is reset before the dialog opens, so cancelling the dialog also clears earlier
        /// rows. After a file is chosen, the grid is hidden and a wait cursor shown while parsing.
        /// If the list is empty, only the header row remains when the grid is shown again.
        /// </summary>
        private void testAndResultsCompendiumToolStripMenuItem_Click(object sender, EventArgs e)
        {
            InitializeTestFg();

            using (OpenFileDialog open_file_dialog_ = new OpenFileDialog())
            {
                open_file_dialog_.InitialDirectory = "c:\\";
                open_file_dialog_.Filter = "Excel files (*.xlsx)|*.xlsx";
                open_file_dialog_.FilterIndex = 1;
                if (open_file_dialog_.ShowDialog() == DialogResult.OK)
                {
                    fg_Import.Visible = false;
                    Cursor.Current = Cursors.WaitCursor;

                    fg_Import.Visible = false;
                    //Import the compendium
                    List<ImportTestCrossReference> list = ParseBytes(open_file_dialog_.FileName);

                    if (list.Count != 0)
                    {
                        PopulateTestFg(list);
                        Cursor.Current = Cursors.Default;
                    }
                    Cursor.Current = Cursors.Default;
                    fg_Import.Visible = true;
                }
            }
        }

        /// <summary>
        /// Closes without touching the host; Success false tells the caller nothing was saved.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Success = false;
            this.Close();
        }

        /// <summary>
        /// Walks every grid row after the header and merges it into the host. A row whose Type is
        /// Test updates or adds an x_order entry keyed by hxo_tsid; any other row is treated as a
        /// result and keyed by hxr_rsid. Only the Type, Id and LOINC columns are read, and new
        /// entries get order 0.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int idx = 1;
            HxOrderDto test_cross_ref;
            hxResultDto result_cross_ref;

            while (idx < fg_Import.Rows.Count)
            {
                if (fg_Import.Rows[idx]["Type"].OtoString() == "Test")
                {
                    // Find returns the first mapping with that test id. If the grid holds the same
                    // test twice, the first row adds an entry and the second finds and updates it,
                    // so the last LOINC wins.
                    test_cross_ref = m_Host.x_order.Find(x => x.hxo_tsid == fg_Import.Rows[idx]["Id"].OtoInt());

                    if (test_cross_ref != null)
                    {
                        test_cross_ref.hxo_code = fg_Import.Rows[idx]["OrderLoinc"].OtoString();
                        test_cross_ref.Status = eStatus.Dirty;
                    }
                    else
                    {
                        test_cross_ref = new HxOrderDto
                        {
                            hxo_host = m_Host.host_id,
                            hxo_tsid = fg_Import.Rows[idx]["Id"].OtoInt(),
                            hxo_code = fg_Import.Rows[idx]["OrderLoinc"].OtoString(),
                            hxo_order = 0
                        };
                        m_Host.x_order.Add(test_cross_ref);
                    }
                }
                else
                {
                    result_cross_ref = m_Host.x_result.Find(x => x.hxr_rsid == fg_Import.Rows[idx]["Id"].OtoInt());

                    if (result_cross_ref != null)
                    {
                        // Existing result mappings with status NotUsed keep their code and status
                        // unchanged.
                        if (result_cross_ref.Status != eStatus.NotUsed)
                        {
                            result_cross_ref.hxr_code = fg_Import.Rows[idx]["ResultLoinc"].OtoString();
                            result_cross_ref.Status = eStatus.Dirty;
                        }
                    }
                    else
                    {
                        result_cross_ref = new hxResultDto
                        {
                            hxr_host = m_Host.host_id,
                            hxr_code = fg_Import.Rows[idx]["ResultLoinc"].OtoString(),
                            hxr_rsid = fg_Import.Rows[idx]["Id"].OtoInt(),
                            hxr_order = 0
                        };
                        m_Host.x_result.Add(result_cross_ref);
                    }
                }

                idx++;
            }

            // The host is marked Dirty before it is handed to HostModel.InsertOrUpdate, and
            // Success is set only after that call returns.
            m_Host.Status = eStatus.Dirty;

            HostModel.InsertOrUpdate(m_Host);
            Success = true;
            Close();
        }

        /// <summary>
        /// Disposes the designer components only when disposing is true, then lets Form release the
        /// rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a menu with Save (F10) and an Import Excel drop-down of three items,
        /// the grid, and a Cancel button. Here only Save, the compendium item and Cancel get Click
        /// handlers; Physicians and Locations have none.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.testAndResultsCompendiumToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.physiciansToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.locationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fg_Import = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Import)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.importToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(9, 9);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(289, 24);
            this.menuStrip1.TabIndex = 8;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // importToolStripMenuItem
            // 
            this.importToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.testAndResultsCompendiumToolStripMenuItem,
            this.physiciansToolStripMenuItem,
            this.locationsToolStripMenuItem});
            this.importToolStripMenuItem.Name = "importToolStripMenuItem";
            this.importToolStripMenuItem.Size = new System.Drawing.Size(85, 20);
            this.importToolStripMenuItem.Text = "Import Excel";
            // 
            // testAndResultsCompendiumToolStripMenuItem
            // 
            this.testAndResultsCompendiumToolStripMenuItem.Name = "testAndResultsCompendiumToolStripMenuItem";
            this.testAndResultsCompendiumToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.testAndResultsCompendiumToolStripMenuItem.Text = "Test and Results Compendium";
            this.testAndResultsCompendiumToolStripMenuItem.Click += new System.EventHandler(this.testAndResultsCompendiumToolStripMenuItem_Click);
            // 
            // physiciansToolStripMenuItem
            // 
            this.physiciansToolStripMenuItem.Name = "physiciansToolStripMenuItem";
            this.physiciansToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.physiciansToolStripMenuItem.Text = "Physicians";
            // 
            // locationsToolStripMenuItem
            // 
            this.locationsToolStripMenuItem.Name = "locationsToolStripMenuItem";
            this.locationsToolStripMenuItem.Size = new System.Drawing.Size(234, 22);
            this.locationsToolStripMenuItem.Text = "Locations";
            // 
            // fg_Import
            // 
            this.fg_Import.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Import.Location = new System.Drawing.Point(30, 111);
            this.fg_Import.Name = "fg_Import";
            this.fg_Import.Rows.DefaultSize = 19;
            this.fg_Import.Size = new System.Drawing.Size(936, 500);
            this.fg_Import.TabIndex = 9;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(891, 82);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 10;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // dImportHostxRef
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 671);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.fg_Import);
            this.Controls.Add(this.menuStrip1);
            this.Name = "dImportHostxRef";
            this.Text = "dImportHostxRef";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Import)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
