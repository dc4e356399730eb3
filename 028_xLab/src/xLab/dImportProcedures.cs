/*
 * A wizard that reads a LabPak export folder's Procedures.exp file, lists the tests it finds in a
 * grid for review, and then saves the chosen tests, results and panel links through TestHelper.
 * Control moves through button handlers: the intro leads to the Step 1 path entry, which parses
 * the file into the shared lists listof and listofPanels. The progress Next builds the grid from
 * those lists. Step 2 Next saves in three passes, and Finish may open dImportCalc before closing.
 * Grid edits write straight back into the TestData objects in listof, matched by code, and the
 * save passes read only those objects. The flag initialize mutes the grid handlers while the grid
 * is being filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using prineTia.Framework;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using C1.Win.C1FlexGrid;
using System.Data;
using xLab.Enums;

namespace xLab
{
    public partial class dImportProcedures : Form
    {
        #region Public Properties
       /// <summary>
       /// Set by the caller before showing: "LabPak" (the default), "CSV" or "Excel".
       /// </summary>
       public String FileType { get; set; } = "LabPak";
       /// <summary>
       /// Set false by Cancel and true by Finish just before the form closes, so the caller can
       /// read it after ShowDialog returns.
       /// </summary>
       public bool success { get; set; }
        #endregion

        #region private data
        private GlobalData globalData = GlobalData.Instance;
        /// <summary>
        /// A file-dialog filter string ("description|pattern") chosen in the Shown handler from
        /// FileType.
        /// </summary>
        private string ftype = string.Empty;
        /// <summary>
        /// Container rows bound to the default-container combo; the Step 2 save passes read its
        /// cs_id through SelectedValue.
        /// </summary>
        private DataTable dtContainer;
        /// <summary>
        /// True only while btn_ProgressNext_Click fills the grid, so that the cell and mouse
        /// handlers ignore the SetCellCheck and value writes made during the fill.
        /// </summary>
        private bool initialize;
        private const int TEST_CONFIDENTIAL = 3;
        private const int TEST_CODE = 4;
        private const int TEST_NAME = 5;
        /// <summary>
        /// ts_type given to panel-derived tests by processPNL; rows of this type are shown as
        /// orderable and are skipped by the first save pass.
        /// </summary>
        private const int TESTTYPE_PANELTEST = 99;
        /// <summary>
        /// Return codes of validateFile, switched on in btn_Step1Next_Click.
        /// </summary>
        private const int ERROR_OK = 0;
        private const int ERROR_FOLDER = 1;
        private const int ERROR_FILE = 2;
        /// <summary>
        /// The only file read from the chosen folder; validateFile checks it exists and Step 1
        /// opens it.
        /// </summary>
        private const string IMPORT_FILENAME = "Procedures.exp";
        /// <summary>
        /// Values of field 2 on the result line after an OBR record; processOBR switches on them.
        /// </summary>
        private const int RESULTTYPE_NUMERIC = 1;
        private const int RESULTTYPE_ALPHA = 2;
        private const int RESULTTYPE_CALCULATED = 5;
        /// <summary>
        /// Flag values from field 5 of ARC lines; processOBR maps each to a flag code string, and
        /// any other value is treated like NORMAL.
        /// </summary>
        private const int ALPHAFLAG_NORMAL = 0;
        private const int ALPHAFLAG_CRITICALLOW = 64;
        private const int ALPHAFLAG_LOW = 256;
        private const int ALPHAFLAG_HIGH = 512;
        private const int ALPHAFLAG_CRITICALHIGH = 2048;

        private PanelHelper ph;
        private TestHelper helper;
        private RaceHelper rh;
        /// <summary>
        /// Container ID and code pairs built in btn_ProgressNext_Click; fg_List_CellChanged looks
        /// up a chosen code here to get the ID stored on the test.
        /// </summary>
        private DataTable dtcontainers;
        /// <summary>
        /// Every PNL record parsed, whether or not it became a test; the Step 2 save uses their IBX
        /// codes to link results to panel tests.
        /// </summary>
        private List<lpPanel> listofPanels;
        /// <summary>
        /// Every test parsed from PNL and OBR records; grid rows map back to these objects by
        /// ts_code, taking the first match if codes repeat.
        /// </summary>
        private List<TestData> listof;
        /// <summary>
        /// Grey row style given to rows whose test or first result is already found by TestHelper.
        /// </summary>
        private CellStyle csExists;
        #endregion

        public dImportProcedures()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs once when the form appears: it sets up the path label for FileType, creates the
        /// helpers, loads the container combo and shows only the intro box.
        /// </summary>
        private void dImportProcedures_Shown(object sender, EventArgs e)
        {
            // An unrecognised FileType matches no case and leaves the label and filter as they
            // were.
            switch (FileType)
            {
                case "LabPak":
                    lbl_path.Text = "LabPak Import File";
                    ftype = "LabPak HL7 file|*exp";
                    break;
                case "CSV":
                    lbl_path.Text = "Comma Separated CSV File Path";
                    ftype = "Comma Separated|*.cvs";
                    break;
                case "Excel":
                    lbl_path.Text = "Excel File Path";
                    ftype = "Excel 97-2003 Workbook|*.xls|Excell Workbook|*.xlsx";
                    break;
            }

            helper = new TestHelper();
            rh = new RaceHelper();
            ph = new PanelHelper();
            // Default volume used by the save passes for orderable tests that never got a Volume
            // cell.
            tb_DefaultVol.Text = "1";
            ContainerHelper h = new ContainerHelper();

            dtContainer = new DataTable();
            dtContainer = h.readDTContainersAll();

            cb_DefaultContainer.DataSource = dtContainer;
            cb_DefaultContainer.DisplayMember = "cs_name";
            cb_DefaultContainer.ValueMember = "cs_id";
            // SelectedIndex 0 needs at least one container row in the table.
            cb_DefaultContainer.SelectedIndex = 0;

            // Attached after the index is set, so the initial selection does not raise the
            // handler.
            cb_DefaultContainer.SelectedIndexChanged += cb_DefaultContainer_SelectedIndexChanged;

            // Every box starts hidden except the intro; each later step turns its own box on and
            // the previous one off.
            instructionsOFF();
            progressOFF();
            step1OFF();
            step2OFF();
            introON();

        }

        private void cb_DefaultContainer_SelectedIndexChanged(object sender, EventArgs e)
        {
        }
        #region GUI control
        /// <summary>
        /// Progress and Step 1 share the same position, so only one of them should be visible at a
        /// time; Refresh paints it at once because the callers keep working on the UI thread.
        /// </summary>
        private void progressON()
        {
            gb_Progress.Location = new System.Drawing.Point(21, 174);
            gb_Progress.Visible = true;
            gb_Progress.Refresh();
        }

        private void progressOFF()
        {
            gb_Progress.Visible = false;
        }

        /// <summary>
        /// Appends one line to the log and scrolls to it. With prompt "Result Saved: " and text
        /// "GLU" the new line reads " - Result Saved:  GLU" (two spaces, since the prompt ends with
        /// one).
        /// </summary>
        private void updateProgress(string prompt, string text)
        {
            rtb_progress.Text = string.Format("{0} - {3} {1}{2}", rtb_progress.Text, text, Environment.NewLine, prompt);
            rtb_progress.SelectionStart = rtb_progress.Text.Length;
            rtb_progress.ScrollToCaret();
            rtb_progress.Refresh();
        }

        /// <summary>
        /// Moves and resizes the intro box into the main work area, because its designer position
        /// lies to the right of the form.
        /// </summary>
        private void introON()
        {
           
            gb_Intro.Location = new System.Drawing.Point(15, 47);
            gb_Intro.Size = new System.Drawing.Size(829, 263);
            gb_Intro.Visible = true;
        }

        private void introOFF()
        {
            gb_Intro.Visible = false;
        }

        private void instructionsON()
        {
            gb_Instructions.Visible = true;
        }

        private void instructionsOFF()
        {
            gb_Instructions.Visible = false;
        }

        /// <summary>
        /// Places Step 1 at the same spot later used by the progress and Step 2 boxes.
        /// </summary>
        private void step1ON()
        {
            gb_Step1.Location = new System.Drawing.Point(21, 174);
            gb_Step1.Visible = true;
        }

        private void step1OFF()
        {
            gb_Step1.Visible = false;
        }

        private void step2ON()
        {
            // The form has been scaled to its font (by AutoScaleDimensions / 6x13), so the box's
            // place is scaled the same way and holds Next.
            gb_Step2.Location = (Point)this.Scaled(21, 174);
            gb_Step2.Size = this.Scaled(824, 461);
            gb_Step2.Visible = true;
            gb_Step2.BringToFront();
            Refresh();
        }

        private void step2OFF()
        {
            gb_Step2.Visible = false;
        }

        /// <summary>
        /// Resets the bar to 0..max; callers then step Value by one per item and must stay at or
        /// below max.
        /// </summary>
        private void progressBarON(int max)
        {
            pb_Progress.Maximum = max;
            pb_Progress.Minimum = 0;
            pb_Progress.Value = 0;
            pb_Progress.Visible = true;
        }

        private void progressBarOFF()
        {
            pb_Progress.Visible = false;
        }

        #endregion

        #region Event Handlers
        /// <summary>
        /// Leaves the intro, writes the three-line Step 1 instructions and shows the path entry.
        /// </summary>
        private void btn_WebNext_Click(object sender, EventArgs e)
        {
            introOFF();
            tb_Instructions.Text = "Step one is to tell us where to find the LabPakExport folder.";
            tb_Instructions.Text = string.Format("{1}{0}You may enter the complete path in the field provided below or", Environment.NewLine, tb_Instructions.Text);
            tb_Instructions.Text = string.Format("{1}{0}Browse using the Browse Button.  Click on Next to continue", Environment.NewLine, tb_Instructions.Text);
            instructionsON();
            step1ON();
            
        }

        /// <summary>
        /// Checks the folder and file, then, for LabPak only, reads Procedures.exp into listof and
        /// listofPanels and shows the progress box with Next once at least one test was found. For
        /// other file types it only stores the path.
        /// </summary>
        private void btn_Step1Next_Click(object sender, EventArgs e)
        {
            switch (validateFile())
            {
                case dImportProcedures.ERROR_FOLDER:
                    MessageBox.Show(string.Format("{0} cannot be found, check your entry", tb_path.Text));
                    return;
                case dImportProcedures.ERROR_FILE:
                    MessageBox.Show(string.Format("{0} has been found but the required file: {1} is missing", tb_path.Text,
                        IMPORT_FILENAME));
                    return;
                default:
                    // The path is saved globally as soon as the folder and file are found, even if
                    // parsing later stops.
                    globalData.importPath = tb_path.Text;
                    if (FileType == "LabPak")
                    {
                        string[] fields;
                        string path = string.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME);
                        string line = string.Empty;
                        StreamReader sr;

                        try
                        {
                            sr = new StreamReader(path);
                        }
                        catch (Exception err)
                        {
                            MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}", tb_path.Text, IMPORT_FILENAME, Environment.NewLine, err.Message));
                            // Leaves the switch, so the wizard stays on Step 1 after the message.
                            break;
                        }

                        // The first line is a header; an empty file stops here.
                        if ((line = sr.ReadLine()) == null)
                        {
                            MessageBox.Show(string.Format("{0} is Empty", IMPORT_FILENAME));
                            return;
                        }

                        fields = line.Split('|');

                        // The header must have more than five fields with field 3 equal to TEST
                        // (any case), which also makes field 5 safe to read below.
                        if (fields.Length <= 5 || fields[3].ToUpper() != "TEST")
                        {
                            MessageBox.Show(string.Format("{0}: The contents of {1} are not valid. ", tb_path.Text, IMPORT_FILENAME));
                            return;
                        }

                        step1OFF();
                        // Header field 5 sets the bar's maximum; a value that is not an integer
                        // makes Convert.ToInt32 throw.
                        progressBarON(Convert.ToInt32(fields[5]));
                        btn_Finish.Visible = false;
                        instructionsOFF();
                        progressOFF();
                        rtb_progress.Clear();
                        rtb_progress.Text = string.Format("Parsing Procedures.exp.  This may take some time, please be patient{0}", Environment.NewLine);
                        btn_ProgressNext.Visible = false;
                        btn_Finish.Visible = false;

                        progressON();

                        listofPanels = new List<lpPanel>();
                        listof = new List<TestData>();

                        // The header is consumed, so parsing starts at the second line.
                        line = sr.ReadLine();
                        // processPNL and processOBR return the next unconsumed line; any other
                        // line is skipped.
                        while (line != null)
                        {
                            // One step per PNL or OBR record or skipped line, up to Maximum
                            // (header field 5).
                            if (pb_Progress.Value < pb_Progress.Maximum)
                                pb_Progress.Value++;
                            fields = line.Split('|');

                            // Record type is field 0, compared in upper case; a line without '|'
                            // gives one field, so it is simply skipped.
                            switch (fields[0].ToUpper())
                            {
                                case "PNL":
                                    line = processPNL(sr, line);
                                    break;
                                case "OBR":
                                    line = processOBR(sr, line);
                                    break;
                                default:
                                    line = sr.ReadLine();
                                    break;
                            }
                        }

                        // Panels with no IBX lines never reach listof, so a file holding only such
                        // panels also ends here.
                        if (listof.Count == 0)
                        {
                            MessageBox.Show(string.Format("{0}: There are no records in {1} to Import. ", tb_path.Text, IMPORT_FILENAME));
                            return;
                        }

                        rtb_progress.Text = string.Format("{0}PARSING COMPLETE.  Press 'Next' to continue{1}", rtb_progress.Text, Environment.NewLine);
                        rtb_progress.Refresh();
                        progressBarOFF();
                        btn_ProgressNext.Visible = true;
                    }
                break;
            }
        }

        private void btn_ExpCVS_Click(object sender, EventArgs e)
        {
            exportList();
        }

        /// <summary>
        /// Writes the grid rows to LabPakTests.csv in the chosen folder, replacing any earlier
        /// copy, with one line per row after the header row.
        /// </summary>
        private void exportList()
        {
            string outfile = tb_path.Text + "\\LabPakTests.csv";
            TextWriter tw;
            string thisLine;

            // If the old file cannot be deleted, the export stops before anything is written.
            if (File.Exists(outfile))
            {
                try
                {
                    File.Delete(outfile);
                }
                catch (Exception err)
                {
                    MessageBox.Show("Cannot delete old file: " + err.Message);
                    return;
                }
            }

            // Create a file to write to.
            tw = new StreamWriter(outfile);

            thisLine = "Orderable,LabPak Code,LabPak Name,Volume required,Container,Notes (Appears in Order Entry)";
            tw.WriteLine(thisLine);

            // Row 0 is the grid's header row and is left out.
            foreach(Row thisRow in fg_List.Rows )
            {
                if (thisRow.Index != 0)
                {
                    string orderable = "";
                    // Only a grid value of exactly "YES" writes Y; NO or an empty cell write an
                    // empty field.
                    if (null2space(thisRow["orderable"]) =="YES")
                        orderable = "Y";
                    thisLine = orderable + "," +  csvField(thisRow["Code"]) +
                    "," + csvField(thisRow["Name"]) + "," + csvField(thisRow["Volume"]) +
                    "," + csvField(thisRow["Container"]) + "," + csvField(thisRow["Notes"]);
                    
                    tw.WriteLine(thisLine);
                }
                }

            // close the stream
            tw.Close();

        }
        /// <summary>
        /// Quotes a value only when it holds a comma, quote or line break, doubling inner quotes:
        /// Na, serum becomes "Na, serum" and 5" tube becomes "5"" tube".
        /// </summary>
        private string csvField(Object item)
        {
            string s = null2space(item);
            if (s.IndexOfAny(new char[] { ',', '"', '\r', '\n' }) >= 0)
                s = "\"" + s.Replace("\"", "\"\"") + "\"";
            return s;
        }
        /// <summary>
        /// Turns a null cell into an empty string so CSV fields and comparisons never see null.
        /// </summary>
        string null2space(Object item)
        {
            if (item == null)
                return "";
            else
                return item.ToString();
        }
        /// <summary>
        /// Builds the Step 2 review grid from listof: one row per test, with a code-only container
        /// combo, default Include and orderable marks, and grey rows for tests already found. It
        /// then shows Step 2 with its instructions.
        /// </summary>
        private void btn_ProgressNext_Click(object sender, EventArgs e)
        {
            string thisName = string.Empty;
            string containerList = string.Empty;
            string confidential = "NO|YES";
            progressOFF();
            rtb_progress.Clear();
            rtb_progress.Text = "Creating selecting list, please wait";
            // One step per test plus one, so the per-row increments below never pass the maximum.
            progressBarON(listof.Count + 1);

            progressON();
            // rank the list by the orderable flag, then sort by code
            var testsSorted = from mylist in listof
                              orderby mylist.IsOrderable, mylist.ts_code
                              select mylist;

            ContainerHelper h = new ContainerHelper();
            ABList<CONTAINERS> clist = new ABList<CONTAINERS>();
            clist = h.readContainersAll();

           
            // Each container's code is both added to the combo list and paired with its ID here,
            // so a code picked in the grid can be turned back into an ID.
            dtcontainers = new DataTable();
            dtcontainers.Columns.Add("ID", typeof(int));
            dtcontainers.Columns.Add("Name", typeof(string));
            
            foreach (CONTAINERS c in clist)
            {
                // Builds a pipe-separated list such as "RED|SST|EDTA", the format ComboList takes.
                if (containerList == string.Empty)
                    containerList = c.cs_code.Get();
                else
                    containerList = string.Format("{0}|{1}", containerList, c.cs_code.Get());

                DataRow row = dtcontainers.NewRow();
                row["ID"] = c.cs_id.Get();
                row["Name"] = c.cs_code.Get();
                dtcontainers.Rows.Add(row);
            }
            
            csExists = fg_List.Styles.Add("Exists");
            csExists.BackColor = Color.LightGray;

            // Resets to the header row only, then fixes ten columns; column 0 is hidden by the
            // designer, so data starts at column 1.
            fg_List.Rows.Count = 1;
            fg_List.Cols.Count = 10;
            fg_List.Cols[1].Name = "Include";
            fg_List.Cols[2].Name = "orderable";
            fg_List.Cols[3].Name = "Code";
            fg_List.Cols[4].Name = "Name";
            fg_List.Cols[5].Name = "Conf";
            fg_List.Cols[6].Name = "Volume";
            fg_List.Cols[7].Name = "Container";
            fg_List.Cols[8].Name = "IsTest";
            fg_List.Cols[9].Name = "Notes";
            



            fg_List.Rows[0][1] = "Include";
            fg_List.Rows[0][2] = "Orderable";
            fg_List.Rows[0][3] = "Code";
            fg_List.Rows[0][4] = "Name";
            fg_List.Rows[0][5] = "Confidential";
            fg_List.Rows[0][6] = "Volume";
            fg_List.Rows[0][7] = "Container";
            fg_List.Rows[0][8] = "isTest";
            fg_List.Rows[0][9] = "Notes";

            // TUBECOLS values are used as column indexes here, so they have to match the column
            // names set above.
            fg_List.Cols[(int)TUBECOLS.Container].ComboList = containerList;
            fg_List.Cols[(int)TUBECOLS.Confidential].ComboList = confidential;
            fg_List.Cols[(int)TUBECOLS.Include].DataType = typeof(CheckBox);
            fg_List.Cols[(int)TUBECOLS.IsTest].DataType = typeof(CheckBox);

            fg_List.KeyActionTab = KeyActionEnum.MoveAcross;

            // The IsTest column is hidden; its check state is still kept per row.
            fg_List.Cols[8].Visible = false;
            fg_List.Cols[(int)TUBECOLS.Code].AllowEditing = false;
            fg_List.Cols[(int)TUBECOLS.Name].AllowEditing = false;
            fg_List.ExtendLastCol = true;
            pb_Progress.Visible = true;
            pb_Progress.Refresh();

            // Raised before the loop so the SetCellCheck and value writes below do not reach the
            // cell handlers.
            initialize = true;

            // The query is sorted when this loop starts, using each IsOrderable value as it was
            // before the loop resets it; false sorts before true, then by code.
            foreach (TestData test in testsSorted)
            {
                pb_Progress.Value++;
                fg_List.Rows.Add();
                fg_List.Rows[fg_List.Rows.Count - 1]["Code"] = test.ts_code;
                fg_List.Rows[fg_List.Rows.Count - 1]["Name"] = test.ts_name;
                if (test.ts_confidential)
                    fg_List.Rows[fg_List.Rows.Count - 1]["Conf"] = "YES";
                else
                    fg_List.Rows[fg_List.Rows.Count - 1]["Conf"] = "NO";
                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), CheckEnum.Unchecked);
           
                test.import = false;
                

                // Panel tests are marked orderable but start with Include unchecked; all others
                // are non-orderable results that start included.
                if (test.ts_type == TESTTYPE_PANELTEST)
                {
                    test.IsOrderable = true;
                    fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("IsTest"), CheckEnum.Checked);
                    fg_List.Rows[fg_List.Rows.Count - 1][fg_List.Cols.IndexOf("orderable")] = "YES";
                }
                else
                {
                    test.IsOrderable = false;
                    fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("IsTest"), CheckEnum.Unchecked);
                    fg_List.Rows[fg_List.Rows.Count - 1][fg_List.Cols.IndexOf("orderable")] = "NO";
                    fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), CheckEnum.Checked);
                    test.import = true;
                }

                if (test.IsOrderable)
                {
                    if (helper.testExists(test.ts_code))
                    {
                        fg_List.Rows[fg_List.Rows.Count - 1].Style = csExists;
                    }
                }
                else // not orderable, so see if first result exists
                {
                   
                    // Every non-panel entry comes from processOBR, which adds one result before
                    // listing the test, so index 0 exists. A result code found already is greyed
                    // and unchecked so it is not saved again.
                    if (helper.returnResultIDByCode(test.resultsList[0].res.rs_code) != -1)
                    {
                        fg_List.Rows[fg_List.Rows.Count - 1].Style = csExists;
                        fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), CheckEnum.Unchecked);
                        test.import = false;
                    }
                        
                }
            }

            initialize = false;
            progressOFF();
            progressBarOFF();
            step2ON();
            fg_List.AutoSizeCols();
            instructionsOFF();
            tb_Instructions.Clear();
            tb_Instructions.Text = "Step two:  xLab Procedures contain more information that is available from your LabPak.  Some of this information is required. ";
            tb_Instructions.Text = string.Format("{1}{0}You will need to select the Container (Tube) for the Procedure and the Volume required for the Procedure",
                                Environment.NewLine, tb_Instructions.Text);
            tb_Instructions.Text = string.Format("{1}{0}You may also add a comment (displayed at order entry time) for the Procedure",
                                Environment.NewLine, tb_Instructions.Text);
            tb_Instructions.Text = string.Format("{0}Press the Next Button when you have finished your selections to import.",
                                tb_Instructions.Text);
            instructionsON();
 
        }
        
        /// <summary>
        /// Saves the reviewed list in three passes: non-panel tests first, then links of panel IBX
        /// codes to result IDs, then orderable tests marked New. Finish becomes visible when done
        /// and Cancel is hidden.
        /// </summary>
        private void btn_Step2Next_Click(object sender, EventArgs e)
        {
            // Stops here if the user declines the default volume and container prompt.
            if (!validateList())
                return;


            step2OFF();
            btn_Finish.Visible = false;
            btn_ProgressNext.Visible = false;
            rtb_progress.Clear();
            progressON();
            progressBarON(listof.Count + 1);

            // First pass: only included tests that were not built from a panel.
            foreach ( TestData t in listof) // create the tests
            { 
                pb_Progress.Value++;

                if (t.import)
                {
                    if (t.ts_type != TESTTYPE_PANELTEST)
                    {
                        if (t.IsOrderable)
                        {
                            // Missing values are filled from the Step 2 defaults; a volume that is
                            // not a number becomes 0 (for example "1.5" gives 1.5 and "abc" gives
                            // 0).
                            if (t.ts_primarycontainer == null)
                                t.ts_primarycontainer = (int)cb_DefaultContainer.SelectedValue;
                            if (t.ts_volume == null)
                            {
                                decimal dv=0;
                                Decimal.TryParse(tb_DefaultVol.Text, out dv);
                                t.ts_volume = dv;
                            }
                            helper.saveTestData(t);
                            updateProgress("Orderable Test Saved: ", t.ts_name);
                            // Clearing the flag after saving keeps the third pass from saving the
                            // same test again.
                            t.IsOrderable = false;
                        }
                        else
                        {

                            // A non-orderable test saves each of its results; saving them here
                            // comes before the panel pass, which looks result IDs up by code.
                            foreach (Results r in t.resultsList)
                            {
                               helper.saveResults(r, true);
                               updateProgress("Result Saved: ", t.ts_name);
                            }
                            
                        }
                       
                    }
                }
            }

          

                // Second pass: each panel is matched to the first listed test with the same code.
                foreach (lpPanel panel in listofPanels)
                {
                    
                      TestData t = listof.Find(td => td.ts_code == panel.pnlCode.Get());
                    
                      if (t != null)
                      {
                          // update what's left
                          if (t.import && t.IsOrderable && panel.pnlIBX.Count > 0)
                          {  // create the result links
                              // x counts only codes that resolve, so orders stay contiguous: with
                              // IBX A, B, C and B not found, A gets 0 and C gets 1.
                              int x = 0;
                              foreach (string thisResultCode in panel.pnlIBX)
                              {
                                  int testResultId = helper.returnResultIDByCode(thisResultCode);
                                  if (testResultId != -1)
                                  {
                                      // The test's type and status change only when at least one
                                      // code resolves, and that New status is what lets the third
                                      // pass save it.
                                      t.ts_type = (int)TestType.NORMAL_TEST; //change it to an orderable test
                                      t.status = eStatus.New;
                                      Results r = new Results();
                                      r.status = eStatus.OK;
                                      r.res = new Result();
                                      r.res.rs_id = testResultId;
                                      r.res.x_order = x++;
                                      r.res.status = eStatus.OK;
                                      t.resultsList.Add(r);
                                  }
                              }
                          }
                      }
                }

       
            // Third pass: the guard keeps Value from going above Maximum, since the first pass may
            // already have used most of the steps.
            foreach(TestData t in listof) // save the orderable tests
            {
                if (pb_Progress.Value!=pb_Progress.Maximum)
                    pb_Progress.Value++;
                // Besides panels linked above, rows whose Container and Volume cells were both
                // filled in the grid were also set to New by fg_List_CellChanged.
                if (t.import && t.IsOrderable && t.status==eStatus.New )
                {
                    if (t.ts_primarycontainer == null )
                        t.ts_primarycontainer = (int)cb_DefaultContainer.SelectedValue;
                    if (t.ts_volume == null)
                    {
                        decimal dv = 0;
                        Decimal.TryParse(tb_DefaultVol.Text, out dv);
                        t.ts_volume = dv;
                    }
                    helper.saveTestData(t);
                    updateProgress("Orderable Test Saved: ", t.ts_name);
                    // Each test saved here gets a second log line after the one from
                    // updateProgress.
                    rtb_progress.Text = string.Format("{0} - Saved Orderable Test - {1}{2}", rtb_progress.Text, t.ts_name, Environment.NewLine);
                   rtb_progress.Refresh();
                   
                }
               
            }

            updateProgress("IMPORT COMPLETE!", "");
            btn_Finish.Enabled = true;
           
            btn_Finish.Visible = true;
            btn_Cancel.Visible = false;
        }

        /// <summary>
        /// Fills the path box from a folder picker; cancelling the picker leaves the box as it was.
        /// </summary>
        private void btn_Browse_Click(object sender, EventArgs e)
        {
            fbd.Description = "Folder containing the Import Files";
            fbd.ShowNewFolderButton = false;

            if (fbd.ShowDialog() == DialogResult.OK)
            {
                tb_path.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Closes without saving anything more; work already saved by Step 2 stays saved.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            success = false;

            Close();
        }

        /// <summary>
        /// Checks for calculated results through the helper, shows dImportCalc modally when there
        /// are any, then reports success and closes.
        /// </summary>
        private void btn_Finish_Click(object sender, EventArgs e)
        {

            List<Results> calcresultslist;

            calcresultslist = helper.readCalcResults();
            if (calcresultslist.Count > 0) // if we have calc results that cannot be found, call the dialog to prompt user to add them
            {
                dImportCalc f = new dImportCalc();
                f.list = calcresultslist;
                f.ShowDialog();
            }

            this.success = true;
            this.Close();
        }
        #endregion Event Handlers

        #region localfunctions
        /// <summary>
        /// Returns ERROR_FOLDER when the folder is missing, ERROR_FILE when Procedures.exp is
        /// missing inside it, otherwise ERROR_OK.
        /// </summary>
        private int validateFile()
        {

            if (!Directory.Exists(tb_path.Text))
                return ERROR_FOLDER;
            else
            {
                string path = string.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME);

                if (!File.Exists(path))
                    return ERROR_FILE;
            }


            return ERROR_OK;
        }

        /// <summary>
        /// Asks at most once: the first included orderable test without both container and volume
        /// shows the prompt. No returns false; Yes sets err, which ends the loop on the next pass,
        /// and the method returns true.
        /// </summary>
        private bool validateList()
        {
            bool err = false;
            foreach (TestData thist in listof)
            {
                if (err)
                    break;
                if (thist.IsOrderable && thist.import)
                {
                   if (thist.ts_primarycontainer != null && thist.ts_volume != null)
                        continue;
                        DialogResult res = MessageBox.Show("Default Volume or Container will be used for one or more Orderable Tests.  Proceed?", "Warning", MessageBoxButtons.YesNo);
                        if (res == DialogResult.No)
                            return false;
                        else
                            err = true;
                }
            }
            
            return true;
        }

        /// <summary>
        /// Reads one PNL record and the IBX and PBR lines after it, and returns the first line that
        /// is neither (null at end of file) so the main loop can dispatch it. The panel is always
        /// added to listofPanels, and it is added to listof as a panel test only when it has IBX
        /// codes.
        /// </summary>
        private string processPNL(StreamReader sr, string thisLine)
        {
            string[] fields;
            lpPanel thisp = new lpPanel();

            fields = thisLine.Split('|');

            thisp.pnlCode.Set(fields[3]);
            thisp.pnlName.Set(fields[4]);

            // Field 4 of an IBX line holds a result code; field 3 of a PBR line is stored as well.
            while ((thisLine = sr.ReadLine()) != null)
            {
                fields = thisLine.Split('|');
                
                if (fields[0].ToUpper() == "IBX")
                {
                    thisp.pnlIBX.Add(fields[4]);
                }
                else if (fields[0].ToUpper() == "PBR")
                {
                    thisp.pnlPBR.Add(fields[3]);
                }
                else
                    break;
            }
            if (thisp.pnlIBX.Count > 0) // make it a test
            {
                TestData testdata = new TestData();
                testdata.ts_code = thisp.pnlCode.Get();
                testdata.ts_name = thisp.pnlName.Get();
                testdata.ts_type = TESTTYPE_PANELTEST;
                listof.Add(testdata); // add the orderable panel to procedures
            }

            // A panel already found by PanelHelper is marked Exists, but it is still added to the
            // list.
            if (ph.panelExist(thisp.pnlCode.Get()))
                thisp.status = eStatus.Exists;
           
            listofPanels.Add(thisp);

            return thisLine;
        }

        /// <summary>
        /// Reads one OBR test line and the result line after it, plus the RFR, DLR or ARC lines
        /// that follow for the result type. It adds the test with its single result to listof and
        /// returns the first line it did not consume.
        /// </summary>
        private string processOBR(StreamReader sr, string thisLine)
        {
            Results thisResult;
            TestData testdata;
            string[] fields;
            ReferenceRanges r;
            DeltaRanges d;
            

            //Get the Test info
            testdata = new TestData();
            fields = thisLine.Split('|');
            testdata.ts_code = fields[4];
            testdata.ts_name = fields[5];
            testdata.ts_type = (int)TestType.NORMAL_TEST; // orderable

            // An OBR as the last line adds nothing and returns null, which ends the main loop.
            if ((thisLine = sr.ReadLine()) == null) // get one more line in the file - the results
                return null;
            
            fields = thisLine.Split('|');

            thisResult = new Results();
            thisResult.res = new Result();
            thisResult.res.rs_code = fields[4];
            thisResult.res.rs_name = fields[5];
            thisResult.res.x_order = 0;

            // Field 2 of the result line picks the type; field 6 holds units, field 7 decimal
            // places and field 9 the calculation.
            int rt = Convert.ToInt32(fields[2]);

            switch (rt)
            {
                case RESULTTYPE_NUMERIC:
                    thisResult.res.rs_type = RESULTTYPE_NUMERIC;
                    thisResult.res.rs_dp = Convert.ToInt32(fields[7]);
                    thisResult.res.rs_units = fields[6];

                    // RFR lines add reference ranges and DLR lines add delta ranges; an invalid
                    // one is logged and skipped rather than stopping the parse.
                    while ((thisLine = sr.ReadLine()) != null)
                    {
                        fields = thisLine.Split('|');

                        if (fields[0].ToUpper() == "RFR")
                        {
                            r = getReferenceRange(fields);
                            if (r != null)
                                thisResult.referenceRangeList.Add(r);
                            else
                            {
                                rtb_progress.Text = string.Format("{0}Invalid LabPak Reference Range.  Low age greater than High age for: {1}{2} ", rtb_progress.Text, thisResult.res.rs_name, Environment.NewLine);
                                rtb_progress.Refresh();
                            }
                        }
                        else if (fields[0].ToUpper() == "DLR")
                        {
                            d = getDeltaRange(fields);
                            if (d != null)
                                thisResult.deltaRangeList.Add(d);
                            else
                            {
                                rtb_progress.Text = string.Format("{0}Invalid LabPak Delta Range.  Low age greater than High age for: {1}{2} ", rtb_progress.Text, thisResult.res.rs_name, Environment.NewLine);
                                rtb_progress.Refresh();
                            }
                        }
                        else
                            break;

                    }

                    testdata.resultsList.Add(thisResult);
                    this.listof.Add(testdata);
                    break;
                case RESULTTYPE_ALPHA:
                    thisResult.res.rs_type = RESULTTYPE_ALPHA;
                    while ((thisLine = sr.ReadLine()) != null)
                    {
                        fields = thisLine.Split('|');

                        if (fields[0].ToUpper() == "ARC")
                        {
                            AlphaResults a = new AlphaResults();
                            a.ars_code = fields[3];
                            a.ars_desc = fields[4];
                            string flag = string.Empty;
                            // Field 5 is the flag value, mapped to a code: 64 gives CL, 256 gives
                            // L, 512 gives H, 2048 gives CR, and 0 or any other value gives an
                            // empty code.
                            int af = Convert.ToInt32(fields[5]);
                            switch (af)
                            {
                                case ALPHAFLAG_NORMAL:
                                    flag = string.Empty;
                                    break;
                                case ALPHAFLAG_CRITICALLOW:
                                    flag = "CL";
                                    break;
                                case ALPHAFLAG_LOW:
                                    flag = "L";
                                    break;
                                case ALPHAFLAG_HIGH:
                                    flag = "H";
                                    break;
                                case ALPHAFLAG_CRITICALHIGH:
                                    flag = "CR";
                                    break;
                            }
                            // The code is turned into an ID by the helper; -1 means not found and
                            // is stored as null.
                            a.ars_flag = helper.returnDispID4Code(flag);
                            if (a.ars_flag == -1)
                                a.ars_flag = null;
                            thisResult.alphaResultList.Add(a);
                        }
                        else break;
                    } // end while

                    testdata.resultsList.Add(thisResult);
                    this.listof.Add(testdata); // add this test to the list
                    return thisLine;
                case RESULTTYPE_CALCULATED:
                    // Calculated results are stored with rs_type 3, not the file's 5.
                    thisResult.res.rs_type = 3;
                    thisResult.res.rs_dp = Convert.ToInt32(fields[7]);
                    thisResult.res.rs_units = fields[6];
                    Calculated c = new Calculated();
                    c.calc_cal = string.Format("//{0}", fields[9]);// ordering '//' lengthens the length of the field, 
                                                                   // therefore a '//' is needed before the field is truncated
                    thisResult.calculation = c;

                    while ((thisLine = sr.ReadLine()) != null)
                    {
                        fields = thisLine.Split('|');

                        if (fields[0].ToUpper() == "RFR")
                        {
                            r = getReferenceRange(fields);
                            if (r != null)
                                thisResult.referenceRangeList.Add(r);
                            else
                            {
                                rtb_progress.Text = string.Format("{0}Invalid LabPak Reference Range.  Low age greater than High age for: {1}{2} ", rtb_progress.Text, thisResult.res.rs_name, Environment.NewLine);
                                rtb_progress.Refresh();
                            }
                        }
                        else if (fields[0].ToUpper() == "DLR")
                        {
                            d = getDeltaRange(fields);
                            if (d != null)
                                thisResult.deltaRangeList.Add(d);
                            else
                            {
                                rtb_progress.Text = string.Format("{0}Invalid LabPak Delta Range.  Low age greater than High age for: {1}{2} ", rtb_progress.Text, thisResult.res.rs_name, Environment.NewLine);
                                rtb_progress.Refresh();
                            }
                        }
                        else
                            break;

                    }

                    testdata.resultsList.Add(thisResult);
                    this.listof.Add(testdata);
                    break;

                // For an unknown result type nothing is listed, and the result line itself is
                // returned to the main loop, which skips it unless it starts with PNL or OBR.
                default: break;
            }

            return thisLine;

        }

        /// <summary>
        /// Builds a reference range from an RFR line: fields 4 and 5 are low and high ages as
        /// value^unit, field 6 sex, field 7 species code, and fields 8 to 11 critical low, low,
        /// high and critical high.
        /// </summary>
        private ReferenceRanges getReferenceRange(string[] fields)
        {
            string[] age;
            ReferenceRanges r = new ReferenceRanges();

            age = fields[4].Split('^');
            r.refrng_agelow = convertAge(age, false);

            age = fields[5].Split('^');
            r.refrng_agehigh = convertAge(age, true);

            r.refrng_sex = fields[6];
            r.refrng_critlow = TestHelper.convertRefRange(fields[8]);
            r.refrng_low = TestHelper.convertRefRange(fields[9]);
            r.refrng_high = TestHelper.convertRefRange(fields[10]);
            r.refrng_crithigh = TestHelper.convertRefRange(fields[11]);
            r.refrng_species = rh.getSpeciesIdByCode(fields[7]);

            // A lifted int? comparison is false when either age is null, so only two known ages in
            // the wrong order reject the range.
            if (r.refrng_agelow > r.refrng_agehigh)
                return null;

            return r;
        }

          /// <summary>
          /// Same age handling as the reference range, with fields 7 and 8 as the two delta values
          /// and both delta types left empty.
          /// </summary>
          private DeltaRanges getDeltaRange(string[] fields)
        {
            string[] age;
            DeltaRanges d = new DeltaRanges();

            age = fields[4].Split('^');
            d.delta_agelow = convertAge(age, false);

            age = fields[5].Split('^');
            d.delta_agehigh = convertAge(age, true);

            d.delta_sex = fields[6];
            d.delta_rnga = TestHelper.convertDeltaRange(fields[7]);
            d.delta_typea = "";
            d.delta_rngb = TestHelper.convertDeltaRange(fields[8]);
            d.delta_typeb = "";

            if (d.delta_agelow > d.delta_agehigh)
                                return null;

            return d;
        }

        /// <summary>
        /// Turns value^unit (units 1 hours, 2 days, 3 months, 4 years) into whole hours. Null is
        /// returned for the value 4294967295, for 0, and for text that is not a number. High ages
        /// first subtract one unit less a second.
        /// </summary>
        private int? convertAge(string[] sAge, bool high)
        {
            int age;
            decimal dAge;
            decimal yrs = 0;
            decimal mths = 0;
            decimal days = 0;

            if (sAge[0] == "4294967295")
                return null;

            // A missing unit part makes sAge[1] throw, because only a nonzero value gets here.
            if (decimal.TryParse(sAge[0], out dAge))
            {
                if (dAge == 0)
                    return null;
                else
                {
                    // Example for high years: 63115199 minus 31557599 gives 31557600, divided by
                    // 8766 gives 3600, divided by 3600 gives 1 year, which becomes 8760 hours.
                    if (high)
                    {
                        switch (sAge[1])
                        {
                            case "1": // hours
                                dAge = dAge - 3599;
                                dAge = dAge / 3600; // age now in hours
                                break;
                            case "2": // days 
                                dAge = dAge - 86399; // max
                                days = dAge / 3600; // age now in days
                                days = days / 24;
                                break;
                            case "3":  // months
                                dAge = dAge - 2629799; // max
                                dAge = dAge / 730.5m;
                                mths = dAge / 3600;
                                break;
                            case "4": // years
                                dAge = dAge - 31557599; // max
                                dAge = dAge / 8766; // leap   365.25 days per year
                                yrs = dAge / 3600;
                                break;
                        }
                    }
                    else
                    { //low

                        // Example for low years: 31557600 divided by 8766 gives 3600, divided by
                        // 3600 gives 1 year, which becomes 8760 hours. Low days: 172800 divided by
                        // 86400 gives 2 days, which becomes 48 hours.
                        switch (sAge[1])
                        {
                            case "1": // hours
                                dAge = dAge / 3600;
                                break;
                            case "2": // days 
                                days = dAge / 3600; // age now in days
                                days = days / 24;
                                break;
                            case "3":  // months
                                dAge = dAge / 730.5m; 
                                mths = dAge / 3600;
                                break;
                            case "4": // years
                                dAge = dAge / 8766; // leap   365.25 days per year
                                yrs = dAge / 3600;
                                break;
                        }
                    }

                    // Years use 8760 hours and months 730 here, while the divisions above used
                    // 8766 and 730.5. For hours, or when the unit total is not positive or the
                    // unit is unknown, dAge is returned as it stood after its case.
                    if (yrs > 0) // age in years, convert to hours for xLab refranges
                        dAge = yrs * 8760;
                    else if (mths > 0)
                        dAge = mths * 730;
                    else if (days > 0)
                        dAge = days * 24;


                    // Convert.ToInt32 on a decimal rounds to the nearest integer, with halves
                    // going to the even one.
                    age = Convert.ToInt32(dAge);
                    return age;

                } // end else
            }

            return null;

        }
        #endregion

        private void fg_List_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            if (initialize)
                return;
        }

        /// <summary>
        /// Keeps the matched test in step with a user click, flipping import for the Include column
        /// and IsOrderable for the IsTest column. Header clicks and clicks during the fill are
        /// ignored.
        /// </summary>
        private void fg_List_CellChecked(object sender, RowColEventArgs e)
        {

            if (e.Row < 1 || initialize)
                return;

            // A row whose code matches no test in listof is ignored.
            TestData t = listof.Find(tc => tc.ts_code == fg_List.Rows[e.Row]["Code"].ToString()); // check results, and save if new

            if (t == null)
                return;

            if (e.Col == fg_List.Cols.IndexOf("Include"))
            {
                if (t.import)
                    t.import = false;
                else
                    t.import = true;
            }

            if (e.Col == fg_List.Cols.IndexOf("IsTest"))
            {
                if (t.IsOrderable)
                {
                    t.IsOrderable = false;
                }
                else
                {
                    t.IsOrderable = true;
                }
            }

         

        }

        /// <summary>
        /// Copies edited Container, Volume and Notes values into the matched test. Once a row has
        /// both Container and Volume values, it marks the test New, included and orderable, so the
        /// third save pass will save it.
        /// </summary>
        private void fg_List_CellChanged(object sender, RowColEventArgs e)
        {

            if (e.Row < 1 || initialize)
                return;

            TestData t = listof.Find(tc => tc.ts_code == (fg_List.Rows[e.Row]["Code"]).ToString()); // check results, and save if new

            if (t == null)
                return;

            if (e.Col == fg_List.Cols.IndexOf("Container"))
            {
                // The chosen container code is looked up in dtcontainers, with single quotes
                // doubled for the filter expression; an unknown code leaves ts_primarycontainer
                // unchanged.
                DataRow[] row = dtcontainers.Select(string.Format("Name='{0}'", (fg_List.Rows[e.Row][e.Col]).ToString().Replace("'", "''")));
                if (row.Length != 0)
                    t.ts_primarycontainer = Convert.ToInt32(row[0]["ID"]);
            }

            decimal d;
            if (e.Col == fg_List.Cols.IndexOf("Volume") && fg_List.Rows[e.Row][e.Col] != null)
            {
                // Text that does not parse as a decimal leaves the previous volume.
                if (decimal.TryParse(fg_List.Rows[e.Row][e.Col].ToString(), out d))
                    t.ts_volume = d;
            }

            if (e.Col == fg_List.Cols.IndexOf("Notes"))
                    t.ts_note = fg_List.Rows[e.Row][e.Col].ToString();

            // Cell values are only tested for null here, so an emptied cell that still holds a
            // value counts as filled.
            if (fg_List.Rows[e.Row][fg_List.Cols.IndexOf("Container")] != null)
            {
                if (fg_List.Rows[e.Row][fg_List.Cols.IndexOf("Volume")] != null)
                {
                    t.status = eStatus.New;
                    fg_List.SetCellCheck(e.Row, fg_List.Cols.IndexOf("Include"), CheckEnum.Checked);
                    fg_List.Rows[e.Row][fg_List.Cols.IndexOf("orderable")] = "YES";
                    t.import = true;
                    t.IsOrderable = true;
                }
            }

            fg_List.AutoSizeCols();


        }

        /// <summary>
        /// A click in the orderable column flips the cell between YES and NO and sets IsOrderable
        /// to match. Cells holding anything else are left alone.
        /// </summary>
        private void fg_List_MouseUp(object sender, MouseEventArgs e)
        {
            if (initialize)
                return;

            int colIdx = fg_List.MouseCol;
            int rowIdx = fg_List.MouseRow;

            if (colIdx != fg_List.Cols.IndexOf("orderable"))
                return;

            if (rowIdx < 1)
                return;

            TestData t = listof.Find(tc => tc.ts_code == (fg_List.Rows[rowIdx]["Code"]).ToString());

            // Only the displayed text and IsOrderable change here; the Include check and status
            // stay as they were.
            switch (fg_List.Rows[rowIdx][colIdx].ToString())
            {
                case ("YES"):
                    fg_List.Rows[rowIdx][colIdx] = "NO";
                    if (t != null)
                        t.IsOrderable = false;
                    break;
                case ("NO"):
                    fg_List.Rows[rowIdx][colIdx] = "YES";
                    if (t != null)
                        t.IsOrderable = true;
                    break;
                default:
                    break;
            }



        }
        
        /// <summary>
        /// Moves the cursor to the Volume column of the same row when any other column except
        /// Container or Notes is entered; on the last row it goes to row 1 instead.
        /// </summary>
        private void fg_List_EnterCell(object sender, EventArgs e)
        {
            if (fg_List.Row < 1)
                return;

            if (fg_List.Col != fg_List.Cols.IndexOf("Volume") && fg_List.Col != fg_List.Cols.IndexOf("Container") && fg_List.Col != fg_List.Cols.IndexOf("Notes"))
            { // first go to volume
                if (fg_List.Row == fg_List.Rows.Count - 1)
                    fg_List.Select(1, fg_List.Cols.IndexOf("Volume"));
                else
                    fg_List.Select(fg_List.Row, fg_List.Cols.IndexOf("Volume"));
            }
        }

        /// <summary>
        /// Opens the help page under programDataPath with the shell's default handler for .html
        /// files.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string path = string.Format("{0}\\Help\\Utilities\\iProcedures.html", globalData.programDataPath);
            
            try
            {
                System.Diagnostics.Process.Start(path);
            }
            catch (System.ComponentModel.Win32Exception err)
            {
                // Only this Win32 error code shows a message; other Win32Exception codes are
                // dropped without notice.
                if (err.ErrorCode == -2147467259)
                    MessageBox.Show(err.Message);
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message);
            }
        }
    }


}
