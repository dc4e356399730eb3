/*
 * Lets the user pick an AOE compendium layout, load an .xlsx sheet into a grid, and then create
 * AOE questions from its rows and link them to tests and to an outbound host. Showing the form
 * fills the layout combo, and changing the layout re-enables Start. Start parses the first
 * worksheet into m_RawDt and binds it to fg_Import, and Import Selected then reads fg_Import
 * through the chosen compendium's column map. The import makes two passes over the grid: the first
 * saves questions whose codes are new, and the second links every stored code to the tests and the
 * host and extends DD options. The host is then saved, a portal global update runs and the form
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;
using ExcelDataReader;
using xLab.Common;
using xLab.Enums;
using xWidgets;

namespace xLab
{
    public partial class dImportAOE : Form
    {
        /// <summary>
        /// Holds the parsed worksheet, with its first row taken as column names. It is replaced on
        /// each parse, and Start checks its column count to tell whether the parse gave anything.
        /// </summary>
        public DataTable m_RawDt = new DataTable();
        /// <summary>
        /// Test ids passed in by the caller. Each one gets a link to every imported question that
        /// has no link to it yet.
        /// </summary>
        public List<int?> m_Tests = new List<int?>();
        public bool Success = true;

        /// <summary>
        /// Outbound host whose x_aoeq list gains an entry for each imported question; it is saved
        /// at the end of the import.
        /// </summary>
        HostDto m_OutboundHost;
        /// <summary>
        /// The tests list is kept by reference, so the caller and this form share the same list.
        /// </summary>
        public dImportAOE(HostDto outboundhost_, List<int?> tests_)
        {
            InitializeComponent();
            m_OutboundHost = outboundhost_;
            m_Tests = tests_;
        }

        private void dImportAOE_Shown(object sender, EventArgs e)
        {
            // The handler is detached while the combo is filled, so any selection change during
            // filling doesn't run gcb_CompendiumType_SelectedIndexChanged, and it is attached
            // again afterwards.
            gcb_CompendiumType.SelectedIndexChanged -= gcb_CompendiumType_SelectedIndexChanged;
            gcb_CompendiumType.SetComboEx(CompendiumImportModel.MakeCbOptions(null,null,null,null,null, CompendiumType.Aoe), AutoCompleteMode.SuggestAppend);
            lbl_TypeOfCompendium.Visible = true;
            gcb_CompendiumType.Visible = true;
            gcb_CompendiumType.SelectedIndexChanged += gcb_CompendiumType_SelectedIndexChanged;
        }

        private void gcb_CompendiumType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A new layout choice hides any loaded grid and forces Start to be run again before an
            // import is possible.
            fg_Import.Visible = false;
            btn_Start.Enabled = true;
            btn_ImportSelected.Enabled = false;

        }

        private void btn_Start_Click(object sender, EventArgs e)
        {
            using (var openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = "c:\\";
                openFileDialog.Filter = "Excel files (*.xlsx)|*.xlsx";
                openFileDialog.FilterIndex = 1;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    fg_Import.Visible = false;

                    Cursor.Current = Cursors.WaitCursor;
                    fg_Import.Visible = false;
                    ParseXlsxFile(openFileDialog.FileName);
                    // A table with no columns means nothing was read. The grid stays hidden and
                    // the buttons keep their state.
                    if (m_RawDt.Columns.Count == 0)
                    {
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    // The Select flag is inserted as column 0, and the grid hides it below. Rows
                    // from index 1 are set to false, while row 0 keeps DBNull.
                    m_RawDt.Columns.Add("Select",typeof(bool)).SetOrdinal(0);
                    for (var i = 1; i < m_RawDt.Rows.Count; i++)
                    {
                        m_RawDt.Rows[i][0] = false;
                    }
                    // Binding makes the grid's columns follow the table, so grid column 0 is the
                    // Select column.
                    fg_Import.DataSource = m_RawDt;
                    fg_Import.Cols[0].Visible = false;
                    fg_Import.AutoSizeCols();
                    Cursor.Current = Cursors.Default;
                    fg_Import.Visible = true;
                    // Start stays disabled until the layout is changed again, and Import Selected
                    // becomes available.
                    btn_Start.Enabled = false;
                    btn_ImportSelected.Enabled = true;
                }

            }

        }

        private void ParseXlsxFile(string file_)
        {
            try
            {
                // The whole file is read into memory first, so ExcelDataReader works on a
                // MemoryStream rather than on the file.
                using (var stream = new MemoryStream(File.ReadAllBytes(file_)))
                {
                    using (var reader = ExcelDataReader.ExcelReaderFactory.CreateReader(stream))
                    {
                        // UseHeaderRow turns the first worksheet row into column names, which the
                        // compendium map's columnname values must later match. Empty header cells
                        // get names starting with Column, and every sheet, row and column is
                        // accepted.
                        var result = reader.AsDataSet(new ExcelDataSetConfiguration
                        {
                            UseColumnDataType = true,

                            FilterSheet = (tableReader, sheetIndex) => true,
                            ConfigureDataTable = (tableReader) => new ExcelDataTableConfiguration
                            {
                                EmptyColumnNamePrefix = "Column",
                                UseHeaderRow = true,
                                ReadHeaderRow = (rowReader) =>
                                {
                                },
                                FilterRow = (rowReader) =>
                                {
                                    return true;
                                },
                                FilterColumn = (rowReader, columnIndex) =>
                                {
                                    return true;
                                }
                            }
                        });

                        // Only the first worksheet is kept. Any further sheets are read by
                        // AsDataSet and then discarded.
                        m_RawDt = result.Tables[0];
                    }

                }
            }
            catch (Exception ex)
            {
                // Read errors are shown here and not rethrown, and m_RawDt is left as an empty
                // table.
                m_RawDt = new DataTable();
                MessageBox.Show(ex.Message ?? "","Error");
            }
        }

        private void btn_ImportSelected_Click(object sender, EventArgs e)
        {
            btn_ImportSelected.Enabled = false;

            // A value of -2 from GetSelected is treated as no layout chosen.
            if (gcb_CompendiumType.GetSelected() == -2)
            {
                MessageBox.Show("You must select a type of compendium to import", "Error");
                return;
            }
          
            // The compendium map ties xlabtype codes to sheet column names. VC gives the question
            // code, VQ the question text, VT the type, DV the list values, VP the DD options, VR
            // the required flag, TQ a question code and TV a value.
            var compendium = CompendiumImportModel.ReadByIdx((int)gcb_CompendiumType.GetSelected());
            var device_id = m_OutboundHost.device.dev_id;
            var importedAoes = new List<AoeQuestionDto>();

            // Grid row 0 is the bound grid's header row, so data rows start at 1, and every data
            // row is handled whatever its Select value. The map must hold VC and DV entries, plus
            // VQ and VT for new codes and VP for new DD codes, and each named column must exist,
            // or the lookups below throw.
            for (var i = 1; i < fg_Import.Rows.Count; i++)
            {
                var vcmap = compendium.map.Find(m => m.xlabtype == "VC");
                var vqmap = compendium.map.Find(m => m.xlabtype == "VQ");
                var vpmap = compendium.map.Find(m => m.xlabtype == "VP");
                var vrrmap = compendium.map.Find(m => m.xlabtype == "VR");
                var vtypemap = compendium.map.Find(m => m.xlabtype == "VT");
                var tqmap = compendium.map.Find(m => m.xlabtype == "TQ");
                var tvmap = compendium.map.Find(m => m.xlabtype == "TV");
                var list_values_map = compendium.map.Find(m => m.xlabtype == "DV");

                var listValues = fg_Import.Rows[i][list_values_map.columnname].ToString() ?? "";
                // Codes that are already stored are left untouched in this pass; only new codes
                // are built and saved.
                var aoe = AoeModel.FromCode(fg_Import.Rows[i][vcmap.columnname].ToString());

                if (aoe == null)
                {
                    aoe = new AoeQuestionDto
                    {
                        aoecode = fg_Import.Rows[i][vcmap.columnname].ToString(),
                        aoequestion = fg_Import.Rows[i][vqmap.columnname].ToString(),
                        aoetype = fg_Import.Rows[i][vtypemap.columnname].ToString(),
                        aoeshared = true
                    };

                    // Only the seven listed type codes are saved. A new row of any other type is
                    // neither saved nor recorded, so the second pass finds no question for it and
                    // skips it.
                    switch (fg_Import.Rows[i][vtypemap.columnname].ToString())
                    {
                        // TX and RTB take the DV list values as options when those are not blank,
                        // DD takes VP, and the remaining types get no options.
                        case "TX":
                            {
                                if (!string.IsNullOrWhiteSpace(listValues))
                                    aoe.aoeoptions = listValues;

                                AoeModel.InsertOrUpdate(aoe);
                                importedAoes.Add(aoe);
                                break;
                            }
                        case "RTB":
                            {

                                if (!string.IsNullOrWhiteSpace(listValues))
                                    aoe.aoeoptions = listValues;

                                AoeModel.InsertOrUpdate(aoe);
                                importedAoes.Add(aoe);
                                break;
                            }
                        case "DD":
                            {
                                // The VP text becomes the options, and the second pass may append
                                // more to it.
                                aoe.aoeoptions = fg_Import.Rows[i][vpmap.columnname].ToString();

                                AoeModel.InsertOrUpdate(aoe);
                                importedAoes.Add(aoe);
                                break;
                            }
                        case "DT":
                            {

                                AoeModel.InsertOrUpdate(aoe);
                                importedAoes.Add(aoe);
                                break;                            
                            }
                        case "TM":
                            {

                                AoeModel.InsertOrUpdate(aoe);
                                importedAoes.Add(aoe);
                                break;                            
                            }
                        case "CK":
                            {

                                AoeModel.InsertOrUpdate(aoe);
                                importedAoes.Add(aoe);
                                break;                     
                            }
                        case "PH":
                            {

                                AoeModel.InsertOrUpdate(aoe);
                                importedAoes.Add(aoe);
                                break;                                       
                            }
                    }
                }
            }


            // Because every new question is saved in the first pass, FromCode can return it here,
            // and a TQ code may name a question from any row of the sheet. Rows whose code was
            // neither saved now nor stored before are skipped. This pass needs VR, TQ, TV, VT, VC
            // and DV entries in the map.
            for (var i = 1; i < fg_Import.Rows.Count; i++)
            {
                var vcmap = compendium.map.Find(m => m.xlabtype == "VC");
                var vqmap = compendium.map.Find(m => m.xlabtype == "VQ");
                var vpmap = compendium.map.Find(m => m.xlabtype == "VP");
                var vrrmap = compendium.map.Find(m => m.xlabtype == "VR");
                var tqmap = compendium.map.Find(m => m.xlabtype == "TQ");
                var tvmap = compendium.map.Find(m => m.xlabtype == "TV");
                var list_values_map = compendium.map.Find(m => m.xlabtype == "DV");

                var listValues = fg_Import.Rows[i][list_values_map.columnname].ToString() ?? "";
                // Only the exact text R marks a question as required. The flag is used only for
                // newly made test links.
                var required = (fg_Import.Rows[i][vrrmap.columnname].ToString() == "R");
                var aoeq = AoeModel.FromCode(fg_Import.Rows[i][vcmap.columnname].ToString());
                if (aoeq == null)
                    continue;
                var tq = fg_Import.Rows[i][tqmap.columnname].ToString();
                var tv = fg_Import.Rows[i][tvmap.columnname].ToString();
                var vt = compendium.map.Find(m => m.xlabtype == "VT");

                // For DD rows of questions created by this import that have a TV value and a TQ
                // question that exists, four pipe-separated parts are added to the
                // options: list values, TV, the text of the question coded TQ, and TQ. Example:
                // "A|B" with DV "X", TV "Y", TQ "Q1" ("Fasting?") becomes "A|B|X|Y|Fasting?|Q1".
                if (fg_Import.Rows[i][vt.columnname].ToString() == "DD" && !string.IsNullOrWhiteSpace(tv)
                    && importedAoes.Exists(a => a.aoecode == aoeq.aoecode))
                {
                    var tvaoeq = AoeModel.FromCode(tq);
                    if (tvaoeq != null)
                    {
                        aoeq.aoeoptions += "|" + listValues;
                        aoeq.aoeoptions += "|" + tv;
                        aoeq.aoeoptions += "|" + tvaoeq.aoequestion;
                        aoeq.aoeoptions += "|" + tq;
                        aoeq.Status = eStatus.Editing;
                        AoeModel.InsertOrUpdate(aoeq);
                    }
                }
                // Links that already exist are left as they are, so their required flag doesn't
                // change. Only new links are collected and saved in one call.
                var aoeTestDtos = new List<AoeTestDto>();

                foreach (var test in m_Tests)
                {
                    // aoeq.idx.Value relies on FromCode returning a stored question with idx set,
                    // and test.Value needs each m_Tests entry to be non-null when a new link is
                    // built.
                    var testdto = AoeTestModel.FromAoe(aoeq.idx.Value, test);
                    if (testdto == null)
                    {
                        testdto = new AoeTestDto
                        {
                            testid = test.Value,
                            aoeq_idx = aoeq.idx.Value,
                            required = required
                        };
                        aoeTestDtos.Add(testdto);
                    }
                }

                AoeTestModel.InsertOrUpdate(aoeTestDtos);

                // The host gets one entry per question idx, and a question already listed is not
                // added again. These entries are saved together with the host after the loop.
                var hxAoeqDto = m_OutboundHost.x_aoeq.Find(x => x.hxaoe_aoeidx == aoeq.idx);
                if (hxAoeqDto == null)
                {
                    hxAoeqDto = new hxAoeqDto
                    {
                        hxaoe_aoeidx = aoeq.idx,
                        hxaoe_code = aoeq.aoecode
                    };
                    m_OutboundHost.x_aoeq.Add(hxAoeqDto);
                }

            }
            // The host is saved once, after all rows, so a throw earlier leaves it unsaved even
            // though the questions and test links stored so far remain.
            m_OutboundHost.Status = eStatus.Editing;

            HostModel.InsertOrUpdate(m_OutboundHost, false);
            Common.WebPortalAccess.PortalGlobalAoeUpdateModel.GlobalUpdate();
            Close();

        }
    }
}
