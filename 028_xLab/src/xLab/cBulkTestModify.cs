/*
 * A user control that loads all test and result definitions into two editable grids, flags the
 * rows the user edits and writes only flagged rows back when Save is clicked. InitControl must run
 * before the grids hold data: it turns test records into TestRow objects and binds them through a
 * DataTable, and binds ResultRow objects directly as a list. The edit handlers set each row's
 * hidden Changed column, and LOINC code edits are checked against LoincModel, which may open
 * dAddLoinc and reject the edit if that dialog returns no short name. Save reloads each flagged
 * record by its id, copies the editable columns onto it and updates it.
 */
using C1.Win.C1FlexGrid;
using C1.Win.C1Command;

using CommonLib;
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using prineTia.Framework;
using xLab.Common;
using xWidgets;
using xLab.Enums;

namespace xLab
{
    public partial class cBulkTestModify : UserControl, IControlInit
    {
        #region Class Data
        /// <summary>
        /// One grid row per test; the grid code looks columns up by these property names as
        /// strings, so renaming a property means changing those lookups too.
        /// </summary>
        class TestRow 
        {
            public int ts_id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string SampleType { get; set; }
            public string Container { get; set; }
            public string LoincCode { get; set; }
            public string CPTCodes { get; set; }
            public string TestNotes { get; set; }
            public bool Confidential { get; set; }
            public bool DOHReportable { get; set; }
            public bool Preliminary { get; set; }
            public bool CollectRequired { get; set; }

            /// <summary>
            /// Hidden flag set by the edit handlers; it starts false, and Save writes only rows
            /// where it is true.
            /// </summary>
            public bool Changed { get; set; }
        }
        /// <summary>
        /// One grid row per result definition; InitControl hides result column 1 by index rather
        /// than by name, so reordering these properties changes which column is hidden.
        /// </summary>
        class ResultRow
        {
            public int rs_id { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
            public string Units { get; set; }
            public string LoincCode { get; set; }
            public string LoincText { get; set; }
            public bool Changed { get; set; }
        }
        #endregion

        #region Construction
        public cBulkTestModify()
        {
            InitializeComponent();
        }
        #endregion
        #region Interface
        /// <summary>
        /// Rebuilds both grids from the models on every call, clearing each DataSource first, so
        /// any unsaved edits and Changed flags are dropped.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            BackColor = Color.Transparent;

            c1DockingTab1.SelectedTab = tab_Tests;

            List<TestRow> testRows = new List<TestRow>();
            fg_Tests.DataSource = null;
            #region Tests
            foreach (TestsDto testsDto in TestModel.Read())
            {
                ContainerDto cntrDto = ContainerModel.FromId(testsDto.ts_primarycontainer);
                // A test whose primary container id finds no container is skipped, so it never
                // appears in the grid and is never saved from here.
                if (cntrDto != null)
                {
                    SampleTypeDto sampleTypeDto = SampleTypeModel.FromId(cntrDto.SampleType);
                    TestRow testRow = new TestRow
                    {
                        ts_id = testsDto.ts_id.Value,
                        Code = testsDto.ts_code,
                        Name = testsDto.ts_name,
                        SampleType = sampleTypeDto.st_desc,
                        Container = cntrDto.Code,
                        LoincCode = testsDto.ts_loinc,
                        CPTCodes = testsDto.ts_cpt,
                        TestNotes = testsDto.ts_note,
                        Confidential = testsDto.ts_confidential,
                        DOHReportable = testsDto.ts_DOHreporting,
                        Preliminary = testsDto.ts_preliminary,
                        CollectRequired = testsDto.ts_bloodcoll_required
                    };
                    testRows.Add(testRow);
                }
            }

            // Test rows go into a DataTable inside a DataSet, and the grid binds to it through a
            // DataViewManager; the result grid binds to its list directly.
            DataTable dt = testRows.ToDataTable("Bulk");
            DataSet ds = new DataSet();
            ds.Tables.Add(dt);
            DataViewManager dsm = new DataViewManager();
            dsm.DataSet = ds;
            fg_Tests.SetDataBinding(dsm, "bulk");

            // ts_id and Changed stay in the grid but hidden, because Save reads both back from
            // each row.
            fg_Tests.Cols[0].Visible = false;
            fg_Tests.Cols["ts_id"].Visible = false;
            fg_Tests.Cols["Changed"].Visible = false;

            // SampleType is read-only because it follows the Container choice through
            // fg_Tests_AfterEdit; Container is edited through a combo of container codes.
            fg_Tests.Cols["Code"].AllowEditing = false;
            fg_Tests.Cols["Name"].AllowEditing = false;
            fg_Tests.Cols["SampleType"].AllowEditing = false;
            fg_Tests.Cols["Container"].Editor = GetContainerGcb();

            fg_Tests.AllowFiltering = true;
            fg_Tests.AutoSizeCols();
            #endregion

            #region Results

            List<ResultRow> resultRows = new List<ResultRow>();
            #region Convert To List
            fg_Results.DataSource = null;
            foreach (ResultsDto resultsDto in ResultsModel.Read())
            {
                ResultRow resultRow = new ResultRow
                {
                    rs_id = resultsDto.rs_id.Value,
                    Code = resultsDto.rs_code,
                    Name = resultsDto.rs_name,
                    LoincCode = resultsDto.rs_loinc,
                    LoincText = resultsDto.rs_loinctext,
                    Units = resultsDto.rs_units
                };
                resultRows.Add(resultRow);
            }
            #endregion
            fg_Results.DataSource = resultRows;
            fg_Results.Cols[0].Visible = false;
            fg_Results.Cols[1].Visible = false;
            fg_Results.Cols["Changed"].Visible = false;

            fg_Results.AllowFiltering = true;
            fg_Results.AutoSizeCols();

            #endregion

            lbl_ChangesSaved.Visible = false;
        }
        /// <summary>
        /// Builds the Container cell editor from options made with "Code", matching Save, which
        /// resolves the cell text with ContainerModel.FromCode.
        /// </summary>
        GenericComboBoxEx GetContainerGcb()
        {
            GenericComboBoxEx ggcb = new GenericComboBoxEx();
            var list = ContainerModel.MakeCbOptions(null, "Code");
            ModelBs.SetComboEx(ggcb, list, AutoCompleteMode.SuggestAppend);
            ggcb.Set(null, xLab.Enums.eBsAdditions.Undefined);
            return ggcb;
        }
        public bool isDirty()
        {
            return false;
        }
        #endregion

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            #region Tests
            // Starts at 1, skipping row 0, the grid's top row; Changed flags are not reset
            // afterwards, so a second save writes the same rows again.
            for (int i = 1; i < fg_Tests.Rows.Count; i++)
            {
                if (fg_Tests.Rows[i]["Changed"].OtoBool())
                {
                    // The full record is reloaded by id and only the grid's editable fields are
                    // overwritten, so fields not shown, and the read-only Code and Name, keep
                    // their stored values.
                    TestsDto testsDto = TestModel.FromTid(fg_Tests.Rows[i]["ts_id"].OtoInt());
                    testsDto.ts_loinc = fg_Tests.Rows[i]["LoincCode"].OtoString();
                    testsDto.ts_cpt = fg_Tests.Rows[i]["CPTCodes"].OtoString();
                    testsDto.ts_note = fg_Tests.Rows[i]["TestNotes"].OtoString();
                    testsDto.ts_confidential = fg_Tests.Rows[i]["Confidential"].OtoBool();
                    testsDto.ts_DOHreporting = fg_Tests.Rows[i]["DOHReportable"].OtoBool();
                    testsDto.ts_preliminary = fg_Tests.Rows[i]["Preliminary"].OtoBool();
                    testsDto.ts_bloodcoll_required = fg_Tests.Rows[i]["CollectRequired"].OtoBool();
                    ContainerDto cntrDto = ContainerModel.FromCode(fg_Tests.Rows[i]["Container"].OtoString());
                    // If the cell's code matches no container, the stored primary container is
                    // left as it was.
                    if (cntrDto != null)
                        testsDto.ts_primarycontainer = cntrDto.Id;

                    testsDto.Status = Enums.eStatus.Updated;
                    TestModel.InsertOrUpdate(testsDto);
                }
            }
            #endregion

            #region Results
            for (int i = 1; i < fg_Results.Rows.Count; i++)
            {
                if (fg_Results.Rows[i]["Changed"].OtoBool())
                {
                    // Only Units, LoincCode and LoincText are copied; Code and Name edits in this
                    // grid are not written back.
                    ResultsDto resultsDto = ResultsModel.FromId(fg_Results.Rows[i]["rs_id"].OtoInt());
                    resultsDto.rs_units = fg_Results.Rows[i]["Units"].OtoString();
                    resultsDto.rs_loinc = fg_Results.Rows[i]["LoincCode"].OtoString();
                    resultsDto.rs_loinctext = fg_Results.Rows[i]["LoincText"].OtoString();
                    resultsDto.Status = Enums.eStatus.Updated;
                    ResultsModel.Update(resultsDto);
                }
            }
            #endregion
            // Shown only after both loops finish; it stays visible until InitControl hides it
            // again.
            lbl_ChangesSaved.Text = "Changes have been saved!";
            lbl_ChangesSaved.ForeColor = Color.Green;
            lbl_ChangesSaved.Visible = true;
        }

        /// <summary>
        /// Flags the row on any cell value change, not only on user edits that pass ValidateEdit.
        /// </summary>
        private void fg_Tests_CellChanged(object sender, RowColEventArgs e)
        {
            fg_Tests.Rows[e.Row]["Changed"] = true;

        }
        private void fg_Results_CellChanged(object sender, RowColEventArgs e)
        {
            fg_Results.Rows[e.Row]["Changed"] = true;

        }

        /// <summary>
        /// Runs before the typed value is committed, so Editor.Text holds the new text; a blank
        /// LOINC code is accepted without a lookup.
        /// </summary>
        private void fg_Tests_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            if (e.Col == fg_Tests.Cols.IndexOf("LoincCode"))
            {
                if (!string.IsNullOrWhiteSpace(fg_Tests.Editor.Text))
                {
                    LoincDto loincDto = LoincModel.FromCode(fg_Tests.Editor.Text);
                    if (loincDto == null)
                    {
                        // For example, typing a code that LoincModel does not know opens dAddLoinc
                        // with that code and the row's test name and code; closing it with a blank
                        // short name cancels the edit, keeps the old cell value and leaves the row
                        // unflagged.
                        dAddLoinc dAddLoinc = new dAddLoinc(
                            fg_Tests.Editor.Text,
                            fg_Tests.Rows[e.Row]["Name"].OtoString(),
                            fg_Tests.Rows[e.Row]["Code"].OtoString());
                        dAddLoinc.ShowDialog();
                        if (string.IsNullOrWhiteSpace(dAddLoinc.ShortName))
                        {
                            e.Cancel = true;
                            return;
                        }
                    }
                }
            }
            
            // Reached for every other column and for accepted LOINC edits.
            fg_Tests.Rows[e.Row]["Changed"] = true;
        }
        /// <summary>
        /// Same check as fg_Tests_ValidateEdit, but a new code's short name is also written into
        /// LoincText; for a code LoincModel already knows, LoincText is left as it was.
        /// </summary>
        private void fg_Results_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            if (e.Col == fg_Results.Cols.IndexOf("LoincCode"))
            {
                if (!string.IsNullOrWhiteSpace(fg_Results.Editor.Text))
                {
                    LoincDto loincDto = LoincModel.FromCode(fg_Results.Editor.Text);
                    if (loincDto == null)
                    {
                        dAddLoinc dAddLoinc = new dAddLoinc(
                            fg_Results.Editor.Text,
                            fg_Results.Rows[e.Row]["Name"].OtoString(),
                            fg_Results.Rows[e.Row]["Code"].OtoString());
                        dAddLoinc.ShowDialog();
                        if (string.IsNullOrWhiteSpace(dAddLoinc.ShortName))
                        {
                            e.Cancel = true;
                            return;
                        }
                        else
                            fg_Results.Rows[e.Row]["LoincText"] = dAddLoinc.ShortName;
                    }
                }
            }

            fg_Results.Rows[e.Row]["Changed"] = true;
        }

        /// <summary>
        /// After a Container pick, copies the chosen option's "SampleTypeName" into the SampleType
        /// cell so the row shows the new sample type; Save never writes SampleType, since it
        /// follows from the saved container.
        /// </summary>
        private void fg_Tests_AfterEdit(object sender, RowColEventArgs e)
        {
            if (fg_Tests.Cols[e.Col].Name == "Container") 
            {
                GenericComboBoxEx gcb = (GenericComboBoxEx)fg_Tests.Cols[e.Col].Editor;
                fg_Tests.Rows[e.Row]["SampleType"] = gcb.SelectedRow.ToDbString("SampleTypeName");
                fg_Tests.Rows[e.Row]["Changed"] = true;
            }
        }
    }
}
