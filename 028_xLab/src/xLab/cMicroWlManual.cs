/*
 * Shows the cups of one workstation in a grid and starts instrument downloads for them. GetCups
 * queries the cups joined to their tests, sample, patient and physician, keeps one row per cup
 * whose container has a receive date, folds the test codes into one column and maps the cup status
 * to a result label. It stores that table as "AccList" in dsRev and then calls setUpfgSamplelist,
 * which filters, binds and colours fg_Cups. When rows exist, addDownload shows or hides a Download
 * menu item by the workstation's download type, and download_Click either passes the visible grid
 * rows to a re-download dialog or sends pending cups through DownloadAstm. GetCups, addDownload
 * and download_Click all read m_Workstation, so it must be set before any of them runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLab.Common;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;

using prineTia.Framework;
using System.Xml.Serialization;
using System.IO.Ports;
using C1.Win.C1Document;
using xLab.Xml;
using CommonLib;
namespace xLab
{
    public class cMicroWlManual : UserControl, IControlInit
    {
        /// <summary>
        /// Created by addDownload the first time rows load for a workstation with a manual,
        /// external or in-app download type. After that it is only shown or hidden, so its Click
        /// handler is attached once.
        /// </summary>
        private ToolStripMenuItem download;
        
        /// <summary>
        /// Refilled on each manual download with the workstation's cups read by status "O".
        /// </summary>
        private List<CupDto> thisCupList;
        /// <summary>
        /// One row per received cup. Each GetCups call rebuilds it and stores it in dsRev under the
        /// name AccList, and the grid reads it through dvm.
        /// </summary>
        private DataTable dtDisplayCups;
        private WorkstationDto m_Workstation;
        /// <summary>
        /// Holds the AccList table. GetCups swaps that table on every load, and setUpfgSamplelist
        /// builds a new DataViewManager over this set each time.
        /// </summary>
        private DataSet dsRev;
        /// <summary>
        /// Separate copy of dtDisplayCups taken after each load. DataTable.Copy duplicates the
        /// rows, so later changes to the displayed table do not reach it.
        /// </summary>
        private DataTable m_dtDisplayCupsClone;
        /// <summary>
        /// Grid cell styles that setUpfgSamplelist registers on fg_Cups and uses to colour the
        /// ResComposit column by its label.
        /// </summary>
        private CellStyle csAbnormal, csCritical, csInstError, csNormal,
                          csResultsIn, csVerified, csUnmatched, csDeleted, csSelected,csSelectedRun, csLocation, csTestSelected, csTestNotSelected;
                              
        /// <summary>
        /// Distinct result labels met while loading, kept in the order first seen; AddToComposits
        /// keeps duplicates out.
        /// </summary>
        private List<string> m_Composits = new List<string>();
        /// <summary>
        /// DataView RowFilter expressions; an empty string means that column is not filtered. When
        /// both are set, setUpfgSamplelist joins them with AND.
        /// </summary>
        private string resCompositFilter = string.Empty;
        private string sampleTypeFilter = string.Empty;
        private string testfilter = "";
      
        public cMicroWlManual()
        {
            InitializeComponent();
        }

        #region IControlInit Members

        /// <summary>
        /// Applies the shared menu colours to the strip and makes the control background
        /// transparent.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            BackColor = Color.Transparent;
        }


        #endregion

  

        /// <summary>
        /// Always returns false, so this screen never reports pending edits.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        private void GetCups()
        {
            DataTable dtCups = new DataTable();
            // Starts as an empty table so that, when the query returns no rows, the loop below has
            // nothing to walk. CopyToDataTable is never called on an empty sequence, where it
            // would throw.
            DataTable dtAccLst = new DataTable();

            // first get sample data for m_Workstation

            dtDisplayCups = new DataTable("AccList");
            // The grid, the hide list in setUpfgSamplelist and download_Click all look up these
            // column names as strings, so a rename has to be made in every place.
            dtDisplayCups.Columns.Add("cup_idx", typeof(int));
            dtDisplayCups.Columns.Add("Container ID", typeof(string));
            dtDisplayCups.Columns.Add("Accession", typeof(string));
            dtDisplayCups.Columns.Add("MRN", typeof(string));
            dtDisplayCups.Columns.Add("Patient", typeof(string));
            dtDisplayCups.Columns.Add("Sample Type", typeof(string));
            dtDisplayCups.Columns.Add("Collected", typeof(string));
            dtDisplayCups.Columns.Add("ResComposit", typeof(string));
            dtDisplayCups.Columns.Add("DOB", typeof(string));
            dtDisplayCups.Columns.Add("Sex", typeof(string));
            dtDisplayCups.Columns.Add("Race", typeof(int));
            dtDisplayCups.Columns.Add("Tests", typeof(string));
            dtDisplayCups.Columns.Add("cup_sid", typeof(int));
            dtDisplayCups.Columns.Add("oDoctor", typeof(string));
            dtDisplayCups.Columns.Add("oPhone", typeof(string));
            dtDisplayCups.Columns.Add("pDoctor", typeof(string));
            dtDisplayCups.Columns.Add("pPhone", typeof(string));
            dtDisplayCups.Columns.Add("oDocID", typeof(int));
            dtDisplayCups.Columns.Add("pDocID", typeof(int));
            dtDisplayCups.Columns.Add("batch_verified", typeof(bool));
            dtDisplayCups.Columns.Add("pt_facility", typeof(int));

            // The left joins return one row per cup and test pair, so a cup with three tests comes
            // back three times. Cups with status 'O' are left out, and the workstation id is
            // written straight into the SQL text.
            string ssql = $@"
SELECT 
ts.ts_code, 
sa.s_accno AS 'Accession', sa.s_id, sa.s_dtcollected, 
ct.ct_tsid,
pt.pt_mrn,CONCAT(pt.pt_lname,',',pt.pt_fname) AS 'patname', pt.pt_dob, pt.pt_sex, pt.pt_facility,
CONCAT(ph.doc_fname,' ', ph.doc_lname) AS 'oDoctor',ph.doc_phone AS 'oPhone',
 cu.*,
 st.st_code
FROM
m_cups cu
LEFT JOIN m_ctests ct ON ct.ct_cup = cu.cup_idx
LEFT JOIN m_tests ts ON ts.ts_id = ct.ct_tsid 
LEFT JOIN samples sa ON sa.s_id = cu.cup_sid
LEFT JOIN containerstatic cs ON cs.cs_id = cu.cup_container 
LEFT JOIN sampletype st ON st.st_idx = cs.cs_type 
LEFT JOIN physicians ph ON ph.doc_id = sa.s_orderphysician 
LEFT JOIN visit vs ON vs.v_id = sa.s_visit 
LEFT JOIN patient pt ON pt.pt_mrn = vs.v_ptmrn 
WHERE 
cu.cup_wid ={m_Workstation.Id} AND cu.cup_status !='O'
";

            DataTable dtTsCups = GenericQueryModel.DtQuery(ssql);

            if (dtTsCups.Rows.Count > 0)
            {
                // Reduces the result to one row per cup_idx for the outer loop, while dtTsCups
                // keeps every row for the test lookup below.
                dtAccLst = dtTsCups.AsEnumerable().Distinct(new xLab.Common.DataRowComparer("cup_idx")).CopyToDataTable();
            }

            foreach (DataRow rw in dtAccLst.Rows)
            {
                // Skips a cup unless its container row has a receive date other than 0001-01-01
                // 00:00:00.
                var dtResult = GenericQueryModel.DtQuery("SELECT cont_dtReceived FROM container Where cont_idx = " + rw.ToDbString("cup_containerid") + " and cont_dtreceived != '0001-01-01 00:00:00'");

                if (dtResult.Rows.Count == 0)
                    continue;

                DataRow drCup = dtDisplayCups.NewRow();
                // Filter text such as "cup_idx=42", used to select this cup's rows from the full
                // query result.
                string dw = $"cup_idx={Convert.ToInt32(rw["cup_idx"])}";
                // concatenate Tests into cup row
                foreach (DataRow dwtest in dtTsCups.Select(dw).Distinct(new xLab.Common.DataRowComparer("ct_tsid")).CopyToDataTable().Rows)
                {
                    drCup["Tests"] = drCup["Tests"].ToString() + "[" + dwtest["ts_code"].ToString() + "]";
                }

                drCup.FromDbItem("cup_sid", Convert.ToInt32(rw["cup_sid"]));
                drCup.FromDbItem("cup_idx", Convert.ToInt32(rw["cup_idx"]));
                drCup.FromDbItem("Accession", rw["Accession"].ToString());
                drCup.FromDbItem("MRN", rw["pt_mrn"].ToString());
                drCup.FromDbItem("Patient", rw["patname"].ToString());
                drCup.FromDbItem("Sample Type", rw["st_code"].ToString());
                drCup.FromDbItem("Sex", rw["pt_sex"].ToString());
                drCup.FromDbItem("oDoctor", rw["oDoctor"].ToString());
                drCup.FromDbItem("oPhone", rw["oPhone"].ToString());
                // The pDoctor and pPhone columns are filled from the ordering doctor's name and
                // phone.
                drCup.FromDbItem("pDoctor", rw.ToDbString("oDoctor"));
                drCup.FromDbItem("pPhone", rw.ToDbString("oPhone"));
                drCup.FromDbItem("batch_verified", false);
                drCup.FromDbItem("pt_facility", Convert.ToInt32(rw["pt_facility"]));
                string status = rw["cup_status"].ToString();
                // Writes into the query row, not into drCup; the label shown in the grid comes
                // from the branches below.
                rw["res_composit"] = "No Result";


                // V sets Verified, U sets Unmatched and C sets No Result. The V test stands apart
                // from the if-else chain, so a V cup also reaches the final else, which loads the
                // cup model while drCup keeps Verified. Any other status leaves ResComposit empty.
                if (status == "V")
                {
                    drCup.FromDbItem("ResComposit", "Verified");
                    AddToComposits("Verified");
                }

                if (status == "U")
                {
                    drCup.FromDbItem("ResComposit", "Unmatched");
                    AddToComposits("Unmatched");
                }
                else if (status == "C" || status == "O")
                {
                    drCup.FromDbItem("ResComposit", "No Result");
                    AddToComposits("No Result");
                }
                else
                {
                    var  thiscup = CupModel.FromId(rw.ToInt("cup_idx"));
                }

                string s_composit = drCup["ResComposit"].ToString();

                // Picks the identifier shown in the grid: the accession number for AccessionNo,
                // and the query's cup_id for the other three listed modes. Any other value leaves
                // Container ID empty.
                switch (m_Workstation.ReferenceBy)
                {
                    case WorkstationRefBy.AccessionNo:
                        drCup.FromDbItem("Container ID", drCup["Accession"]);
                        break;

                    case WorkstationRefBy.ContainerId:
                        drCup.FromDbItem("Container ID", rw["cup_id"]);
                        break;

                    case WorkstationRefBy.SpecimenCupNo:
                        drCup.FromDbItem("Container ID", rw["cup_id"]);
                        break;

                    case WorkstationRefBy.Barcode:
                        drCup.FromDbItem("Container ID", rw["cup_id"]);
                        break;

                }

                dtDisplayCups.Rows.Add(drCup);
            }

            // A DataSet cannot hold two tables with the same name, so a reload removes the
            // previous AccList before adding the new table.
            if (dsRev.Tables.Count == 0)
            {
                dsRev.Tables.Add(dtDisplayCups);
            }
            else
            {
                dsRev.Tables.Remove("AccList");
                dsRev.Tables.Add(dtDisplayCups);
            }

            // With zero rows, addDownload is not called and the Download item keeps whatever
            // visibility it had before.
            if (dtDisplayCups.Rows.Count > 0)
            {
                addDownload();
            }

            m_dtDisplayCupsClone = dtDisplayCups.Copy();
            Cursor.Current = Cursors.Default;

            // Binding comes last, after the AccList table has been replaced in dsRev.
            setUpfgSamplelist();
        }

        /// <summary>
        /// Set up fg_Cups with updated datasource
        /// </summary>
        private void setUpfgSamplelist()
        {
            // Hides the grid while it is rebound and styled, and shows it again at the end.
            fg_Cups.Visible = false;
           
            csLocation = fg_Cups.Styles.Add("Location");
            csLocation.BackColor = Color.LightYellow;
            csLocation.ForeColor = Color.Gray;

   

            // Example: resCompositFilter "ResComposit='Verified'" and sampleTypeFilter "[Sample
            // Type]='URN'" give "(ResComposit='Verified') AND ([Sample Type]='URN')". A
            // sample-type filter on its own is used without brackets.
            string rowFilter = string.Empty;

            if (resCompositFilter != string.Empty)
                rowFilter = $"({resCompositFilter})";

            if (sampleTypeFilter != string.Empty)
            {
                if (rowFilter == string.Empty)
                    rowFilter = $"{sampleTypeFilter}";
                else
                    rowFilter = $"{rowFilter} AND ({sampleTypeFilter})";
            }

            // Builds a new manager over dsRev each time. The filter is set on its AccList view
            // before binding, so the grid only ever shows the filtered rows.
            dvm = new DataViewManager(this.dsRev);


            fg_Cups.AutoResize = true;
            fg_Cups.ExtendLastCol = true;
            dvm.DataViewSettings["AccList"].RowFilter = rowFilter;
            this.fg_Cups.SetDataBinding(dvm, "AccList");

            // These columns stay in the bound data for download_Click to read; they are only
            // hidden from view.
            fg_Cups.Cols["cup_idx"].Visible = false;
            fg_Cups.Cols["cup_sid"].Visible = false;
            fg_Cups.Cols["Race"].Visible = false;
            fg_Cups.Cols["oDoctor"].Visible = false;
            fg_Cups.Cols["pDoctor"].Visible = false;
            fg_Cups.Cols["oPhone"].Visible = false;
            fg_Cups.Cols["pPhone"].Visible = false;
            fg_Cups.Cols["oDocID"].Visible = false;
            fg_Cups.Cols["pDocID"].Visible = false;
            fg_Cups.Cols["batch_verified"].Visible = false;

            csAbnormal = this.fg_Cups.Styles.Add("Abnormal");

            csAbnormal.BackColor = Color.Yellow;
            csCritical = this.fg_Cups.Styles.Add("Critical");
            csCritical.BackColor = Color.Red;
            csCritical.ForeColor = Color.White;
            csInstError = this.fg_Cups.Styles.Add("InstError");
            csInstError.BackColor = Color.DeepPink;

            csNormal = this.fg_Cups.Styles.Add("Normal");
            csNormal.BackColor = Color.White;
            csNormal.ForeColor = Color.Black;

            csResultsIn = this.fg_Cups.Styles.Add("ResultIn");
            csResultsIn.BackColor = Color.Green;
            csResultsIn.ForeColor = Color.White;

            csVerified = this.fg_Cups.Styles.Add("Verified");
            csVerified.BackColor = Color.Black;
            csVerified.ForeColor = Color.White;
            csUnmatched = this.fg_Cups.Styles.Add("Unmatched");
            csUnmatched.BackColor = Color.Indigo;
            csUnmatched.ForeColor = Color.White;
            // Column position used below to style the ResComposit cell of each row.
            int resCompositIndex = fg_Cups.Cols.IndexOf("resComposit");
            // Row 0 is the header, so styling starts at index 1. Only the seven labels listed get
            // a style; an empty or other label keeps the grid default.
            foreach (Row x in fg_Cups.Rows)
            {
                if (x.Index != 0)
                {
                    switch (fg_Cups.Rows[x.Index]["ResComposit"].OtoString())
                        {
                            case "No Result":
                                fg_Cups.SetCellStyle(x.Index, resCompositIndex, csNormal);
                                break;

                            case "Results In":
                                fg_Cups.SetCellStyle(x.Index, resCompositIndex, csResultsIn);
                                break;

                            case "Abnormals":
                                fg_Cups.SetCellStyle(x.Index, resCompositIndex, csAbnormal);
                                break;

                            case "Criticals":
                                fg_Cups.SetCellStyle(x.Index, resCompositIndex, csCritical);
                                break;

                            case "Instrument Error":
                                fg_Cups.SetCellStyle(x.Index, resCompositIndex, csInstError);
                                break;

                            case "Verified":
                                fg_Cups.SetCellStyle(x.Index, resCompositIndex, csVerified);
                                break;

                            case "Unmatched":
                                fg_Cups.SetCellStyle(x.Index, resCompositIndex, csUnmatched);
                                break;
                        }
                }

            }

            fg_Cups.Visible = true;
        }

        /// <summary>
        /// Adds the label only if it is not in the list yet, so each label appears once.
        /// </summary>
        private void AddToComposits(string itm_)
        {
            if (m_Composits.Contains(itm_))
                return;

            m_Composits.Add(itm_);
        }

        /// <summary>
        /// Manually, ExternalApplication and InAppProtocol show the Download item, creating it on
        /// first use. Automatic, None and any other value hide it if it exists.
        /// </summary>
        private void addDownload()
        {

            switch (m_Workstation.DownloadType)
            {
                case WorkstationDownloadType.Manually:
                case WorkstationDownloadType.ExternalApplication:
                case WorkstationDownloadType.InAppProtocol:
                    // On the first call download is still null and is not in the strip, so a new
                    // item is created; later calls only set it visible again.
                    if (!menuStrip1.Items.Contains(download))
                    {
                        download = new ToolStripMenuItem();
                        download.ForeColor = System.Drawing.Color.White;
                        download.Text = "Download";
                        download.Click += new EventHandler(download_Click);
                        menuStrip1.Items.Add(download);
                    }
                    else
                        menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = true;

                    break;
                case WorkstationDownloadType.Automatic:
                case WorkstationDownloadType.None:
                default:
                    if (menuStrip1.Items.Contains(download))
                        menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = false;
                    break;

            }
        }

        /// <summary>
        /// Hides the Download item if it has been created; the item stays in the strip for reuse.
        /// </summary>
        private void removeDownload()
        {
            if (menuStrip1.Items.Contains(download))
                menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = false;
        }

        /// <summary>
        /// The action follows the workstation's download type; None, Automatic and any other value
        /// do nothing.
        /// </summary>
        private void download_Click(object sender, EventArgs e)
        {
            switch (m_Workstation.DownloadType)
            {
                
                case WorkstationDownloadType.InAppProtocol:
                case WorkstationDownloadType.ExternalApplication:
                    List<ReDownload> redwnLst = new List<ReDownload>();
                    // Starts at 1 to skip the header row. The grid is bound to the filtered view,
                    // so only rows that pass the current filters are sent.
                    for (int x = 1; x < fg_Cups.Rows.Count; x++)
                    {
                       
                         // The direct casts need each of these cells to hold a value, while DOB
                         // and Collected use as, which gives null for an empty cell.
                         ReDownload reDwn = new ReDownload()
                        {
                            cup_idx = (int)fg_Cups.Rows[x]["cup_idx"],
                            cup_sid = (int)fg_Cups.Rows[x]["cup_sid"],
                            Accession = (string)fg_Cups.Rows[x]["Accession"],
                            Patient = (string)fg_Cups.Rows[x]["Patient"],
                            DOB = fg_Cups.Rows[x]["DOB"] as string,
                            Sex = (string)fg_Cups.Rows[x]["Sex"],
                            Collected = fg_Cups.Rows[x]["Collected"] as string,
                            ContainerId= (string)fg_Cups.Rows[x]["Container ID"],
                            Tests = (string)fg_Cups.Rows[x]["Tests"],
                        };

                        redwnLst.Add(reDwn);
                
                
                    }

                    // Opens the dialog modally with the collected rows.
                    dReDownload dw = new dReDownload(redwnLst);
                    dw.ShowDialog();


                    break;

                case WorkstationDownloadType.Manually:
                    // Shows a wait cursor during the download and resets it afterwards.
                    Cursor.Current = Cursors.WaitCursor;
                    // DownloadAstm is created with a null logger.
                    DownloadAstm dwnLed = new DownloadAstm((prineTia.Framework.Logger)null);
                    // Reads the workstation's cups with status "O", the ones GetCups leaves out of
                    // the grid.
                    thisCupList = CupModel.ReadWorkstationCups(m_Workstation, "O");

                    foreach (CupDto cdto in thisCupList)
                    {
                        // Sends a cup only if at least one crlist entry still has cr_dtdwn at
                        // DateTime.MinValue; Find returns null when every entry has a date, and
                        // the cup is skipped.
                        if (cdto.crlist.Find(cr => cr.cr_dtdwn == DateTime.MinValue) != null)
                        {
                            dwnLed.DownloadCup(cdto);
                        }
                    }
                    Cursor.Current = Cursors.Default;

                    break;

                case WorkstationDownloadType.None:
                case WorkstationDownloadType.Automatic:
                default:
                    break;
            }
        }


        /// <summary>
        /// Joins Containers to Orders on cont_idx and binds fg_Results to Containers, giving each
        /// row an empty detail panel. The cont_idx key column is hidden and the column widths are
        /// sized to fit.
        /// </summary>
        private void ResetDataInTreeView()
        {
            DataSet ds = GetData();

            // The relation needs both a Containers table and an Orders table with cont_idx columns
            // in the set that GetData returns.
            ds.Relations.Add("Containers_Orders",
                ds.Tables["Containers"].Columns["cont_idx"], ds.Tables["Orders"].Columns["cont_idx"]);

            this.fg_Results.DataSource = ds;
            this.fg_Results.DataMember = "Containers";

            // The provider returns a new, empty row-detail object for every row asked for.
            this.fg_Results.RowDetailProvider =
              delegate (C1.Win.C1FlexGrid.C1FlexGridBase g, int r)
              {
                  return new C1.Win.C1FlexGrid.C1FlexGridRowDetail();
              };
            this.fg_Results.AreRowDetailsFrozen = false;

             this.fg_Results.Cols["cont_idx"].Visible = false;

                 this.fg_Results.AutoSizeCols();
        }


        /// <summary>
        /// Creates and returns a new DataSet; no tables are added here.
        /// </summary>
        private DataSet GetData()
        {
            DataSet clinicalData = new DataSet();


            return clinicalData;
        }

        /// <summary>
        /// Disposes designer components only when called from Dispose and when the container
        /// exists, then lets the base class release the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            fg_Cups = new C1.Win.C1FlexGrid.C1FlexGrid();
            fg_Results = new C1.Win.C1FlexGrid.C1FlexGrid();
            menuStrip1 = new System.Windows.Forms.MenuStrip();
            saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
            lookUpF3ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            label4 = new System.Windows.Forms.Label();
            lbl_WorklistInfo = new System.Windows.Forms.Label();
            btn_SaveCupResults = new System.Windows.Forms.Button();
            ckb_Preliminary = new System.Windows.Forms.CheckBox();
            tb_CurrentPatient = new System.Windows.Forms.TextBox();
            tb_currentContainer = new System.Windows.Forms.TextBox();
            btn_ValidateAll = new System.Windows.Forms.Button();
            btn_Next = new System.Windows.Forms.Button();
            btn_Previous = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)fg_Cups).BeginInit();
            ((System.ComponentModel.ISupportInitialize)fg_Results).BeginInit();
            menuStrip1.SuspendLayout();
            SuspendLayout();
            // 
            // fg_Cups
            // 
            fg_Cups.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            fg_Cups.Location = new System.Drawing.Point(801, 54);
            fg_Cups.Name = "fg_Cups";
            fg_Cups.Size = new System.Drawing.Size(68, 48);
            fg_Cups.TabIndex = 0;
            // 
            // fg_Results
            // 
            fg_Results.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            fg_Results.Location = new System.Drawing.Point(224, 265);
            fg_Results.Name = "fg_Results";
            fg_Results.Size = new System.Drawing.Size(240, 150);
            fg_Results.TabIndex = 1;
            // 
            // menuStrip1
            // 
            menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { saveToolStripMenuItem, printToolStripMenuItem, helpF1ToolStripMenuItem1, lookUpF3ToolStripMenuItem });
            menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            menuStrip1.Location = new System.Drawing.Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new System.Drawing.Size(301, 24);
            menuStrip1.TabIndex = 18;
            menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            saveToolStripMenuItem.Text = "Save (F10)";
            saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // printToolStripMenuItem
            // 
            printToolStripMenuItem.Name = "printToolStripMenuItem";
            printToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F2;
            printToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            printToolStripMenuItem.Text = "Print (F2)";
            // 
            // helpF1ToolStripMenuItem1
            // 
            helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
            helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
            helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
            helpF1ToolStripMenuItem1.Text = "Help (F1)";
            // 
            // lookUpF3ToolStripMenuItem
            // 
            lookUpF3ToolStripMenuItem.Name = "lookUpF3ToolStripMenuItem";
            lookUpF3ToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F3;
            lookUpF3ToolStripMenuItem.Size = new System.Drawing.Size(83, 20);
            lookUpF3ToolStripMenuItem.Text = "LookUp (F3)";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label4.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
            label4.Location = new System.Drawing.Point(20, 34);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(103, 16);
            label4.TabIndex = 36;
            label4.Text = "Micro Review";
            // 
            // lbl_WorklistInfo
            // 
            lbl_WorklistInfo.AutoSize = true;
            lbl_WorklistInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            lbl_WorklistInfo.Location = new System.Drawing.Point(129, 34);
            lbl_WorklistInfo.Name = "lbl_WorklistInfo";
            lbl_WorklistInfo.Size = new System.Drawing.Size(282, 17);
            lbl_WorklistInfo.TabIndex = 37;
            lbl_WorklistInfo.Text = "Selected Worklist Full text information";
            // 
            // btn_SaveCupResults
            // 
            btn_SaveCupResults.Location = new System.Drawing.Point(23, 54);
            btn_SaveCupResults.Name = "btn_SaveCupResults";
            btn_SaveCupResults.Size = new System.Drawing.Size(111, 23);
            btn_SaveCupResults.TabIndex = 38;
            btn_SaveCupResults.Text = "Save Results";
            btn_SaveCupResults.UseVisualStyleBackColor = true;
            btn_SaveCupResults.Visible = false;
            // 
            // ckb_Preliminary
            // 
            ckb_Preliminary.AutoSize = true;
            ckb_Preliminary.Location = new System.Drawing.Point(23, 83);
            ckb_Preliminary.Name = "ckb_Preliminary";
            ckb_Preliminary.Size = new System.Drawing.Size(76, 17);
            ckb_Preliminary.TabIndex = 71;
            ckb_Preliminary.Text = "Preliminary";
            ckb_Preliminary.UseVisualStyleBackColor = true;
            // 
            // tb_CurrentPatient
            // 
            tb_CurrentPatient.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tb_CurrentPatient.Location = new System.Drawing.Point(23, 135);
            tb_CurrentPatient.Name = "tb_CurrentPatient";
            tb_CurrentPatient.Size = new System.Drawing.Size(622, 23);
            tb_CurrentPatient.TabIndex = 73;

            // 
            // tb_currentContainer
            // 
            tb_currentContainer.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            tb_currentContainer.Location = new System.Drawing.Point(23, 106);
            tb_currentContainer.Name = "tb_currentContainer";
            tb_currentContainer.Size = new System.Drawing.Size(622, 23);
            tb_currentContainer.TabIndex = 72;
            // 
            // btn_ValidateAll
            // 
            btn_ValidateAll.Location = new System.Drawing.Point(657, 97);
            btn_ValidateAll.Name = "btn_ValidateAll";
            btn_ValidateAll.Size = new System.Drawing.Size(75, 23);
            btn_ValidateAll.TabIndex = 76;
            btn_ValidateAll.Text = "Validate All";
            btn_ValidateAll.UseVisualStyleBackColor = true;
            // 
            // btn_Next
            // 
            btn_Next.Location = new System.Drawing.Point(648, 68);
            btn_Next.Name = "btn_Next";
            btn_Next.Size = new System.Drawing.Size(75, 23);
            btn_Next.TabIndex = 75;
            btn_Next.Text = "Next";
            btn_Next.UseVisualStyleBackColor = true;

            // 
            // btn_Previous
            // 
            btn_Previous.Location = new System.Drawing.Point(565, 68);
            btn_Previous.Name = "btn_Previous";
            btn_Previous.Size = new System.Drawing.Size(75, 23);
            btn_Previous.TabIndex = 74;
            btn_Previous.Text = "Previous";
            btn_Previous.UseVisualStyleBackColor = true;
            // 
            // cMicroWlManual
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(btn_ValidateAll);
            Controls.Add(btn_Next);
            Controls.Add(btn_Previous);
            Controls.Add(tb_CurrentPatient);
            Controls.Add(tb_currentContainer);
            Controls.Add(ckb_Preliminary);
            Controls.Add(btn_SaveCupResults);
            Controls.Add(lbl_WorklistInfo);
            Controls.Add(label4);
            Controls.Add(menuStrip1);
            Controls.Add(fg_Results);
            Controls.Add(fg_Cups);
            Name = "cMicroWlManual";
            Size = new System.Drawing.Size(1024, 710);
            ((System.ComponentModel.ISupportInitialize)fg_Cups).EndInit();
            ((System.ComponentModel.ISupportInitialize)fg_Results).EndInit();
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private C1FlexGrid fg_Cups;
        private C1FlexGrid fg_Results;
        /// <summary>
        /// Recreated by each setUpfgSamplelist call; it carries the AccList row filter that the
        /// grid binds through.
        /// </summary>
        private DataViewManager dvm;
         private MenuStrip menuStrip1;
         private ToolStripMenuItem saveToolStripMenuItem;
         private ToolStripMenuItem printToolStripMenuItem;
         private ToolStripMenuItem helpF1ToolStripMenuItem1;
         private ToolStripMenuItem lookUpF3ToolStripMenuItem;
         private Label label4;
         private Label lbl_WorklistInfo;
         private Button btn_SaveCupResults;
         private CheckBox ckb_Preliminary;
         private TextBox tb_CurrentPatient;
         private TextBox tb_currentContainer;
         private Button btn_ValidateAll;
         private Button btn_Next;
         private Button btn_Previous;
    }


}
