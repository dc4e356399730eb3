/*
 * Imports genes and their NCBI result codes from a CSV file into the GeneModel.Persistent list,
 * then creates lab tests for the genes the user picks. The user picks a file with Browse, and
 * Import parses it with ReadGenesCsv and merges it into the persistent list. Both grids are then
 * rebuilt from that list. SetupTests runs on show, after import and on every default-container
 * change, and each run discards any check-box or container edits in the test grid. Save first
 * inserts result records and saves the genes, then creates tests for the selected rows, and then
 * closes the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using prineTia.Framework;

using xLab;
using xLab.Common;
using xLab.Enums;
using xWidgets;
using C1.Win.C1FlexGrid;
using xLab.Xml;

namespace xLab
{
    public partial class dImportGenes : Form
    {
        /// <summary>
        /// Genes parsed by the last Import. Their Status is set during the merge with
        /// GeneModel.Persistent, but both grids are filled from the persistent list, not from this
        /// one.
        /// </summary>
        private List<GeneDto> m_Imported = new List<GeneDto>();

        public dImportGenes()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Rebuilds the gene grid from scratch. Setting Rows.Count to 1 keeps only the header row,
        /// and the hidden object column holds each GeneDto so a row can be mapped back to its gene.
        /// </summary>
        private void GeneFgInitialize(List<GeneDto> list)
        {
            fg_Genes.Rows.Count = 1;
            fg_Genes.Cols.Count = 4;
            fg_Genes.Cols[0].Name = "object";
            fg_Genes.Cols[1].Name = "name";
            fg_Genes.Cols[2].Name = "cpt";
            fg_Genes.Cols[3].Name = "status";
            fg_Genes.Rows[0]["Name"] = "Gene";
            fg_Genes.Rows[0]["cpt"] = "CPT Code";
            fg_Genes.Rows[0]["Status"] = "Status";

            fg_Genes.Cols[0].Visible = false;

            foreach (GeneDto gene in list)
            {
                fg_Genes.Rows.Add();
                fg_Genes.Rows[fg_Genes.Rows.Count-1]["object"] = gene;
                fg_Genes.Rows[fg_Genes.Rows.Count-1]["name"] = gene.name;
                fg_Genes.Rows[fg_Genes.Rows.Count-1]["cpt"] = gene.cpt;
                String msg = String.Empty;
                // Any Status other than New, Existing or Modified leaves the status cell empty.
                switch (gene.Status)
                {
                    case eStatus.New:
                        msg = "New";
                        break;
                    case eStatus.Existing:
                        msg = "Existing";
                        break;
                    case eStatus.Modified:
                        msg = "Modified";
                        break;
                }
                fg_Genes.Rows[fg_Genes.Rows.Count-1]["status"] = msg;
            }

            fg_Genes.AutoSizeCols();
        }

        /// <summary>
        /// Fills the gene grid, loads container options into the default-container combo and hooks
        /// its change event, then builds the test grid. The combo must be filled before SetupTests
        /// runs, because rows for new tests read its SelectedRow.
        /// </summary>
        private void dImportGenes_Shown(object sender, EventArgs e)
        {
            // Genes
            this.GeneFgInitialize(GeneModel.Persistent);

            ModelBs.SetComboEx(
                gcb_DefaultContainer,
                ContainerModel.MakeCbOptions(null),
                AutoCompleteMode.SuggestAppend);
            gcb_DefaultContainer.SelectedIndexChanged += new EventHandler(Gcb_DefaultContainer_SelectedIndexChanged);
            gcb_DefaultContainer.Set(null, eBsAdditions.eBsAll | eBsAdditions.eBsEnter);

            SetupTests(GeneModel.Persistent);
        }

        /// <summary>
        /// Any change of default container rebuilds the whole test grid, so check boxes set by hand
        /// go back to their defaults.
        /// </summary>
        private void Gcb_DefaultContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupTests(GeneModel.Persistent);
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {
            // The path comes straight from the text box and is read with File.ReadAllLines, so a
            // missing or locked file throws here.
            m_Imported = this.ReadGenesCsv( tb_CsvFile.Text);
            
            foreach (GeneDto itm in m_Imported)
            {
                // Genes are matched by exact, case-sensitive name.
                GeneDto local = GeneModel.Persistent.Find(g => g.name == itm.name);
                if (local != null)
                {
                    // Only codes missing from the stored gene are added, so importing the same
                    // file twice adds nothing. Example: the stored gene has codes A and B and the
                    // imported one has B and C, so C is added and both genes are marked Modified.
                    foreach (GeneToResultDto rs in itm.results)
                    {
                        GeneToResultDto ls = local.results.Find(r => r.ncbi == rs.ncbi);
                        if (ls == null)
                        {
                            itm.Status = eStatus.Modified;
                            local.results.Add(new GeneToResultDto() { ncbi = rs.ncbi });
                            local.Status = eStatus.Modified;
                        }
                    }
                    // An imported gene that matched a stored gene but brought no new codes ends up
                    // as Existing.
                    if (itm.Status == eStatus.New)
                    {
                        itm.Status = eStatus.Existing;
                    }
                }
                else
                {
                    // An unmatched gene is copied into a fresh GeneDto with an empty modifier, not
                    // the parsed object, and each of its codes goes into a new GeneToResultDto.
                    GeneDto add = new GeneDto()
                    {
                        name = itm.name,
                        cpt = itm.cpt,
                        modifier = String.Empty,
                        lastmodified = DateTime.Now
                    };

                    foreach (GeneToResultDto rs in itm.results)
                    {
                        GeneToResultDto arsRs = new GeneToResultDto()
                        {
                            ncbi = rs.ncbi
                        };
                        add.results.Add(arsRs);
                    }

                    GeneModel.Persistent.Add(add);
                }
            }
            
            // Update Datagridview
            this.GeneFgInitialize(GeneModel.Persistent);
            // Hiding Import prevents a second merge into the same persistent list while this
            // dialog is open.
            btn_Import.Visible = false;

            // Set Container Default To All Tests
            SetupTests(GeneModel.Persistent);
        }

        /// <summary>
        /// Adds one row per gene. A gene whose name already matches a test code is shown unselected
        /// with that test's primary container; every other gene is preselected with the combo's
        /// default container.
        /// </summary>
        private void SetupTests(List<GeneDto> list)
        {
            fg_Tests.Rows.Count = 1;
            fg_Tests.Cols.Count = 6;
            fg_Tests.Cols[0].Name = "object";
            fg_Tests.Cols[1].Name = "select";
            fg_Tests.Cols[2].Name = "gene";
            fg_Tests.Cols[3].Name = "container";
            fg_Tests.Cols[4].Name = "containerid";
            fg_Tests.Cols[5].Name = "status";

            fg_Tests.Rows[0]["select"] = "Select";
            fg_Tests.Rows[0]["gene"] = "Gene";
            fg_Tests.Rows[0]["container"] = "Container";
            fg_Tests.Rows[0]["status"] = "Status";

            fg_Tests.Cols["object"].Visible = false;
            fg_Tests.Cols["containerid"].Visible = false;
            fg_Tests.Cols["select"].DataType = typeof(bool);

            foreach (GeneDto gene in list)
            {
                fg_Tests.Rows.Add();
                // The gene name is used as the test code, the same key Save uses.
                TestsDto test = TestModel.FromTcode(gene.name, false);
                if (test != null)
                {
                    // Test Exists
                    ContainerDto cont = ContainerModel.FromId(test.ts_primarycontainer);
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["object"] = gene;
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["select"] = false;
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["Status"] = "Existing";
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["containerid"] = cont.Id;
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["container"] = cont.Name;
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["gene"] = gene.name;
                }
                else
                {
                    // New Test
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["object"] = gene;
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["select"] = true;
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["Status"] = "New";
                    fg_Tests.Rows[fg_Tests.Rows.Count-1]["gene"] = gene.name;

                    DataRow r = gcb_DefaultContainer.SelectedRow;
                    int? containerId = r.ToInt("Id", true);
                    // An id below 1 leaves the row with a blank container and id -1, and Save
                    // refuses to run while such a row is selected. Example: id 0 gives containerid
                    // -1, and Save shows "You must select a Default Container".
                    if (containerId < 1)
                    {
                        fg_Tests.Rows[fg_Tests.Rows.Count-1]["container"] = string.Empty;
                        fg_Tests.Rows[fg_Tests.Rows.Count-1]["containerid"] = -1;
                    }
                    else
                    {
                        fg_Tests.Rows[fg_Tests.Rows.Count-1]["container"] = r.ToDbString("Name");
                        fg_Tests.Rows[fg_Tests.Rows.Count-1]["containerid"] = r.ToInt("Id", true);
                    }
                }
            }

            fg_Tests.AutoSizeCols();
        }

        /// <summary>
        /// Builds a standalone combo loaded with the same container options as the
        /// default-container combo.
        /// </summary>
        private GenericComboBoxEx GetGcb()
        {
            GenericComboBoxEx gcb = new GenericComboBoxEx();
            ModelBs.SetComboEx(
                gcb,
                ContainerModel.MakeCbOptions(null),
                AutoCompleteMode.SuggestAppend);
            return gcb;
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            // Choosing a file fills the path box and enables Import; cancelling the dialog leaves
            // both unchanged.
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.DefaultExt = "csv";
            ofd.Filter = "csv Files (*.csv)|*.csv";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                tb_CsvFile.Text = ofd.FileName;
                btn_Import.Enabled = true;
            }
        }

        private List<GeneDto> ReadGenesCsv(string fname)
        {
            List<GeneDto> g_list = new List<GeneDto>();

            // Empty lines are dropped. Every remaining line needs at least three comma-separated
            // fields (name, code, CPT), each trimmed, or indexing row[2] throws.
            string[] csv = File.ReadAllLines(fname);
            csv = csv.Where(x => !string.IsNullOrEmpty(x)).ToArray();

            string[] header = csv[0].Split(',');

            // Lines are grouped by name, giving one GeneDto per distinct name, and its CPT comes
            // from the first line in the group. Example: "G1,c1,100" and "G1,c2,200" give one gene
            // G1 with CPT 100 and codes c1 and c2.
            var q_csv = csv.Select(x =>
            {
                string[] row = x.Split(',');
                return new GeneRef
                {
                    name = row[0].Trim(),
                    ncbi = row[1].Trim(),
                    cpt = row[2].Trim()
                };
            }).OrderBy(row => row.name)
              .GroupBy(u => u.name)
              .Select(grp => new { name = grp.Key, csv = grp.ToList() });

            foreach (var itm in q_csv)
            {
                GeneDto gene = new GeneDto()
                {
                    name = itm.csv[0].name,
                    cpt = itm.csv[0].cpt,
                    lastmodified = DateTime.Now,
                    Status = eStatus.New
                };
                g_list.Add(gene);

                foreach (GeneRef rs in itm.csv)
                {
                    // Codes longer than 15 characters are skipped here, and the same limit is
                    // checked again in Save.
                    if (rs.ncbi.Length <= 15)
                    {
                        GeneToResultDto add = new GeneToResultDto()
                        {
                            ncbi = rs.ncbi
                        };
                        gene.results.Add(add);
                    }
                }

            }

            return g_list;
        }

        /// <summary>
        /// Each selected row must have a container id of at least 1. The first row that fails shows
        /// a message and nothing is saved.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            // Check if all tests selected have containers specified
            for (int i = 1; i < fg_Tests.Rows.Count; i++)
            {
                if (fg_Tests.Rows[i]["select"].OtoBool() == true)
                {
                    if (fg_Tests.Rows[i]["containerid"].OtoInt() < 1)
                    {
                        MessageBox.Show("You must select a Default Container");
                        return;
                    }
                }
            }

            // The bar advances one step for each persistent gene.
            progressBar1.Minimum = 0;
            progressBar1.Maximum = GeneModel.Persistent.Count;
            progressBar1.Value = 0;

            foreach (GeneDto gene in GeneModel.Persistent)
            {
                // Result records are created for genes marked New, and for codes not yet stored
                // on genes marked Modified. Each new id is
                // written into rs.rsid so that GeneModel.InsertOrUpdate below saves the
                // gene-to-result links with their ids.
                if (gene.Status == eStatus.New || gene.Status == eStatus.Modified)
                {
                    foreach (GeneToResultDto rs in gene.results)
                    {
                        if (rs.ncbi.Length <= 15 && rs.Status == eStatus.New)
                        {
                            ResultDto result = new ResultDto()
                            {
                                rs_code = rs.ncbi,
                                rs_name = rs.ncbi,
                                rs_type = 12,
                                rs_dp = 0
                            };

                            // Insert & Get rsid
                            rs.rsid = ResultsModel.Insert(result);
                        }
                    }
                }
                progressBar1.Value++;
            }

            // Runs after the result inserts, so the rsid values written above are saved with the
            // gene links.
            GeneModel.InsertOrUpdate(GeneModel.Persistent);

            // The second phase advances the bar only for selected rows, so it may not reach
            // Maximum.
            progressBar1.Minimum = 0;
            progressBar1.Maximum = fg_Tests.Rows.Count;
            progressBar1.Value = 0;

            // Every new test is placed in the Genetics test group.
            TestGroupDto tgd = TestGroupModel.FromCode(eTestGroup.Genetics);

            for (int rwIdx = 1; rwIdx < fg_Tests.Rows.Count; rwIdx++)
            {
                if (fg_Tests.Rows[rwIdx]["select"].OtoBool() == true)
                {
                    GeneDto gene = (GeneDto)fg_Tests.Rows[rwIdx]["object"];

                    // The row's gene is found again by name in the persistent list, so the test is
                    // built from the stored gene's codes.
                    GeneDto lgene = GeneModel.Persistent.Find(p => p.name == gene.name);

                    TestsDto ts = TestModel.FromTcode(lgene.name, false);

                    // Selected rows whose test already exists are left unchanged; only missing
                    // tests are created.
                    if (ts == null)
                    {
                        ts = new TestsDto()
                        {
                            ts_code = lgene.name,
                            ts_name = lgene.name,
                            ts_type = (int)xLabShared.TestType.NORMAL_TEST,
                            ts_primarycontainer = fg_Tests.Rows[rwIdx]["containerid"].OtoInt(),
                            ts_group = tgd.idx,
                            ts_lastmodified = DateTime.Now
                        };

                        foreach (GeneToResultDto rs in lgene.results)
                        {
                            // Codes are linked by matching rs_code in ResultsModel.Persistent, and
                            // codes with no match are left off the test.
                            ResultsDto local = ResultsModel.Persistent.Find(p => p.rs_code == rs.ncbi);
                            if (local != null)
                            {
                                ts.resultsList.Add(local);
                            }
                        }

                        TestModel.InsertOrUpdate(ts);
                    }

                    progressBar1.Value++;
                }
            }

            this.Close();
        }

        /// <summary>
        /// Closes without saving. Genes and codes that Import added to GeneModel.Persistent stay in
        /// that in-memory list.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
