/*
 * Runs a three-step wizard that imports races from a pipe-delimited export file. The Shown handler
 * sets the path label and instructions and fills the folder from shared global data. The first
 * Next checks the folder and file, parses each line into a RACE held in listof, and fills the
 * review grid, where codes that already exist are gray and unchecked. The grid check and edit
 * handlers keep each RACE's status, code and description in step with its row. The second Next
 * saves every RACE still marked Add and logs it to the progress box, which Print sends to a
 * printer page by page.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using xLabShared;
using xLab.Enums;
using C1.Win.C1FlexGrid;
using System.IO;

namespace xLab
{
    public partial class dImportRace : Form
    {
        /// <summary>
        /// Positions within a split pipe-delimited line, counted from 0: the code is field 2 and
        /// the description is field 3.
        /// </summary>
        private const int RACE_CODE    = 2;
        private const int RACE_DESC    = 3;
        /// <summary>
        /// Return codes of validateFile, which checks for a missing folder before it checks for a
        /// missing file.
        /// </summary>
        private const int ERROR_OK     = 0;
        private const int ERROR_FOLDER = 1;
        private const int ERROR_FILE   = 2;
        /// <summary>
        /// File expected inside the chosen folder; validateFile and the reader both build its path
        /// as the folder, a backslash, then this name.
        /// </summary>
        private const string IMPORT_FILENAME = "Race.exp";

        /// <summary>
        /// Shared singleton whose importPath carries the last accepted folder from one import to
        /// the next.
        /// </summary>
        GlobalData globalData = GlobalData.Instance;
        private RaceHelper helper;
        /// <summary>
        /// Parsed races in file order, where entry i belongs to grid row i+1 because row 0 is the
        /// header; each entry's status (Add or Mark) decides whether step two saves it.
        /// </summary>
        private List<RACE> listof;
        /// <summary>
        /// Style for rows whose code already exists; it is added to the grid each time step one
        /// succeeds.
        /// </summary>
        private CellStyle csExists;
        private string ftype = string.Empty;
        /// <summary>
        /// Reader over the progress text, kept across PrintPage calls so each page continues where
        /// the last one stopped; null means start again from the first line.
        /// </summary>
        private StringReader printReader;

        /// <summary>
        /// Set by the caller before the form is shown; step one parses a file only when this is
        /// "LabPak".
        /// </summary>
        public string FileType { get; set; } = "LabPak";
        /// <summary>
        /// Result for the caller: true after Finish, false after Cancel.
        /// </summary>
        public bool success { get; set; }

        public dImportRace()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Runs when the form is first shown, so a FileType set after construction but before
        /// showing still takes effect; an unmatched FileType leaves the label's design text.
        /// </summary>
        private void dImportRace_Shown(object sender, EventArgs e)
        {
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
                    ftype = "Excel 97-2003 Workbook|*.xls|" + "Excell Workbook|*.xlsx";
                    break;
            }
            helper = new RaceHelper();
            gb_Step2.Visible = false;
            gb_Progress.Visible = false;
            pb_Progress.Visible = false;
            tb_Instructions.Text = "Step one is to tell us where to find the LabPakExport folder.";
            // Each Format call puts the existing text ({1}) first and adds the new sentence after
            // a newline ({0}), so the instructions are built up line by line.
            tb_Instructions.Text = string.Format("{1}{0}" +
                                                 "You may enter the complete path in the field provided below or",
                                                 Environment.NewLine,
                                                 tb_Instructions.Text);
            tb_Instructions.Text = string.Format("{1}{0}Browse using the Browse Button.  Click on Next to continue",
                Environment.NewLine,
                tb_Instructions.Text);
            gb_Instructions.Visible = true;
            gb_Step1.Location = new System.Drawing.Point(21, 174);
            gb_Step1.Visible = true;

            // Reuses the folder from the last successful step one.
            if (globalData.importPath != string.Empty)
            {
                tb_path.Text = globalData.importPath;
            }
        }

        /// <summary>
        /// Checks the path, reads and parses the file, and fills the review grid; every failure
        /// shows a message and returns, leaving step one visible.
        /// </summary>
        private void btn_Step1Next_Click(object sender, EventArgs e)
        {
            switch (validateFile())
            {
                case ERROR_FOLDER:
                    MessageBox.Show(string.Format("{0} cannot be found, check your entry",tb_path.Text));
                    return;
                case ERROR_FILE:
                    MessageBox.Show(string.Format("{0} has been found but the required file: {1} is missing",tb_path.Text, IMPORT_FILENAME));
                    return;
                case ERROR_OK:
                    // Stored before reading, so a folder that passes the check is remembered even
                    // if its file content is later rejected.
                    globalData.importPath = tb_path.Text;
                    string[] chars;
                    // Splitting an empty string gives one empty element, so lines is never null
                    // before the read.
                    string[] lines = string.Empty.Split('|');

                    if (FileType =="LabPak")
                    {
                        try
                        {
                            lines = System.IO.File.ReadAllLines(
                                string.Format("{0}\\{1}",
                                                tb_path.Text,
                                                IMPORT_FILENAME));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}",
                                tb_path.Text, IMPORT_FILENAME,Environment.NewLine, ex.Message));
                            return;
                        }
                        // The first line needs at least four fields, with field 3 equal to RACE in
                        // any case; for example "MSH|a|b|race" passes and "MSH|a|b" fails.
                        chars = lines.Length > 0 ? lines[0].Split('|') : new string[0];
                        if (chars.Length <= 3 || chars[3].ToUpper() != "RACE")
                        {
                            MessageBox.Show(string.Format("{0}: The contents of {1} are not valid. ",
                                tb_path.Text, IMPORT_FILENAME));
                            return;
                        }
                        listof = new List<RACE>();
                        foreach (string line in lines)
                        {
                            chars = line.Split('|');
                            // MSH segments are headers and short lines are skipped; every other
                            // line becomes one race from fields RACE_CODE and RACE_DESC.
                            if (chars[0] == "MSH" || chars.Length <= RACE_DESC)
                            {
                                continue;
                            }
                            // New entries start as Add with no restriction; the grid pass below
                            // may turn them into Mark.
                            RACE race = new RACE();
                            race.sr_code.Set(chars[RACE_CODE]);
                            race.sr_desc.Set(chars[RACE_DESC]);
                            race.sr_type = RaceType.NoRestriction;
                            race.status = eStatus.Add;
                            listof.Add(race);
                        }
                        // Only reached empty when no line held a race.
                        if (listof.Count == 0)
                        {
                            MessageBox.Show(string.Format("{0}: There are no records in {1} to Import. ",
                                    tb_path.Text, IMPORT_FILENAME));
                            return;
                        }
                        //send it to the Grid looking for duplicates
                        csExists = fg_List.Styles.Add("Exists");
                        csExists.BackColor = Color.LightGray;
                        // A row count of 1 keeps only the header and clears rows from any earlier
                        // pass; the four columns are the hidden column 0 plus Include, Code and
                        // Desc.
                        fg_List.Rows.Count = 1;
                        fg_List.Cols.Count = 4;

                        fg_List.Cols[1].Name = "Include";
                        fg_List.Cols[2].Name = "Code";
                        fg_List.Cols[3].Name = "Desc";

                        fg_List.Rows[0][1] = "Include";
                        fg_List.Rows[0][2] = "Code";
                        fg_List.Rows[0][3] = "Description";

                        fg_List.Cols[1].DataType = typeof(System.Windows.Forms.CheckBox);
                        fg_List.ExtendLastCol = true;
                        foreach (RACE race in listof)
                        {
                            fg_List.Rows.Add();
                            fg_List.Rows[fg_List.Rows.Count-1]["Code"] = race.sr_code.Get();
                            fg_List.Rows[fg_List.Rows.Count-1]["Desc"] = race.sr_desc.Get();
                            // An existing code starts unchecked, gray and Mark, so step two skips
                            // it unless the user checks it again; a new code starts checked and
                            // stays Add.
                            if (helper.codeExists(race.sr_code.Get()))
                            {
                                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), CheckEnum.Unchecked);
                                race.status = eStatus.Mark;
                                Row r = fg_List.Rows[fg_List.Rows.Count - 1];
                                r.Style = csExists;
                            }
                            else
                            {
                                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), CheckEnum.Checked);
                            }
                        }
                        fg_List.AutoSizeCols();
                        tb_Instructions.Clear();
                        tb_Instructions.Text = "Step two is to tell us which Races to Import";
                        tb_Instructions.Text = string.Format( "{1}{0}" +
                            "By Default all Races that are not duplicates are selected for Import.  "
                             + "You my un-check the 'Include' Checkbox to exclude a Race",
                            Environment.NewLine,                            
                            tb_Instructions.Text);
                        tb_Instructions.Text = string.Format("{1}{0}" +            
                            "    Races that already exist in xLab are not selected and appear in a gray background.",
                            Environment.NewLine,
                            tb_Instructions.Text);
                        // This format has no {1} and no newline, so the last sentence is joined
                        // straight onto the previous line.
                        tb_Instructions.Text = string.Format("{0}" +
                             "Press the Next Button when you have finished your selections to import.",
                             tb_Instructions.Text);
                        gb_Step1.Visible = false;
                        gb_Step2.Location = new System.Drawing.Point(21, 174);
                        gb_Step2.Visible = true;
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// The bar's maximum is listof.Count and it moves once per entry, Mark entries included;
        /// for example, 5 entries with 2 Mark fill the bar to 5 and log 3 lines.
        /// </summary>
        private void btn_Step2Next_Click(object sender, EventArgs e)
        {
            gb_Step2.Visible = false;
            gb_Progress.Location = new System.Drawing.Point(21, 174);
            gb_Progress.Visible = true;
            pb_Progress.Visible = true;
            tb_Instructions.Visible = false;
            pb_Progress.Maximum = listof.Count;
            pb_Progress.Minimum = 0;
            this.rtb_progress.Clear();
            foreach (RACE race in listof)
            {
                pb_Progress.Value += 1;          
                if (race.status == eStatus.Add)
                {
                    helper.saveSpecies(race);
                    // Appends " - Saved", then the description, then a newline to the existing
                    // log, giving a line such as " - SavedWhite".
                    this.rtb_progress.Text = string.Format("{0} - Saved{1}{2}",
                                                            this.rtb_progress.Text,
                                                            race.sr_desc.Get(),
                                                            Environment.NewLine);
                }
            }
            btn_Finish.Enabled = true;
            btn_Cancel.Visible = false;
        }

        /// <summary>
        /// Each check change in the Include column flips the status of entry e.Row-1; the header
        /// row and the other columns are ignored.
        /// </summary>
        private void fg_List_CellChecked(object sender, RowColEventArgs e)
        {
            if (e.Row < 1)
            {
                return;
            }

            if (e.Col != fg_List.Cols.IndexOf("Include"))
            {
                return;
            }
            // Any status other than Add becomes Add, and Add becomes Mark.
            if (listof[e.Row-1].status != eStatus.Add)
            {
                listof[e.Row - 1].status = eStatus.Add;
            }
            else
            {
                listof[e.Row - 1].status = eStatus.Mark;
            }
        }

        private void fg_List_CellChanged(object sender, RowColEventArgs e)
        {
            fg_List.AutoSizeCols();
        }

        /// <summary>
        /// An edited Code that already exists shows a message and cancels the edit.
        /// </summary>
        private void fg_List_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            if (e.Col == fg_List.Cols.IndexOf("Code"))
            {
                if (helper.codeExists(fg_List.Editor.Text))
                {
                    MessageBox.Show("The code you entered already exists in xLab");
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Copies an edited Code or Desc back into its RACE; a new code on a Mark row checks
        /// Include again and sets the entry to Add.
        /// </summary>
        private void fg_List_AfterEdit(object sender, RowColEventArgs e)
        {
            if(e.Col == fg_List.Cols.IndexOf("Code"))
            {
                listof[e.Row-1].sr_code.Set(fg_List.Rows[e.Row][e.Col].ToString());
                if (listof[e.Row - 1].status == eStatus.Mark)
                {
                    fg_List.SetCellCheck(e.Row, fg_List.Cols.IndexOf("Include"), CheckEnum.Checked);
                    listof[e.Row - 1].status = eStatus.Add;
                }
            }
            if (e.Col == fg_List.Cols.IndexOf("Desc"))
            {
                listof[e.Row - 1].sr_desc.Set(fg_List.Rows[e.Row][e.Col].ToString());
            }
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            // If the dialog is cancelled, the current path is left as it is.
            fbd.Description = "Folder containing the Import Files";
            fbd.ShowNewFolderButton = false;
            if (fbd.ShowDialog() == DialogResult.OK)
            {
                tb_path.Text = fbd.SelectedPath;
            }
        }

        /// <summary>
        /// Returns ERROR_FOLDER, ERROR_FILE or ERROR_OK; an empty path fails Directory.Exists and
        /// returns ERROR_FOLDER.
        /// </summary>
        private int validateFile()
        {
            if (!System.IO.Directory.Exists(tb_path.Text))
            {
                return ERROR_FOLDER;
            }
            string tfile = string.Format("{0}\\{1}",
                                        this.tb_path.Text,
                                        IMPORT_FILENAME);
            if (!File.Exists(tfile))
            {
                return ERROR_FILE;
            }
            return ERROR_OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            success = false;
            Close();
        }

        private void btn_Finish_Click(object sender, EventArgs e)
        {
            success = true;
            Close();
        }

        /// <summary>
        /// Prints the progress log; a new reader is made before each print so the output starts at
        /// the first line.
        /// </summary>
        private void btn_Print_Click(object sender, EventArgs e)
        {
            PrintDialog printDialog1 = new PrintDialog();
            System.Drawing.Printing.PrintDocument docToPrint = new System.Drawing.Printing.PrintDocument();

            printDialog1.Document = docToPrint;
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                // The page handler is attached only after the user confirms, so a cancelled dialog
                // prints nothing.
                docToPrint.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.documentToPrint_PrintPage);
                printReader = new StringReader(this.rtb_progress.Text);
                docToPrint.Print();
            }
        }

        /// <summary>
        /// Prints one page: lines per page is the margin height divided by the font's line height,
        /// for example 900 / 15 = 60 lines, drawn one line height apart starting at the top margin.
        /// </summary>
        private void documentToPrint_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Makes a new reader if none is set, so the page handler also works when Print did not
            // create one.
            StringReader reader = printReader ?? (printReader = new StringReader(this.rtb_progress.Text));
            float LinesPerPage = 0;
            float YPosition = 0;
            int Count = 0;
            float LeftMargin = e.MarginBounds.Left;
            float TopMargin = e.MarginBounds.Top;
            string Line = null;
            Font PrintFont = this.rtb_progress.Font;
            SolidBrush PrintBrush = new SolidBrush(Color.Black);
            LinesPerPage = e.MarginBounds.Height / PrintFont.GetHeight(e.Graphics);
            while (Count < LinesPerPage && ((Line = reader.ReadLine()) != null))
            {
                YPosition = TopMargin + (Count * PrintFont.GetHeight(e.Graphics));
                e.Graphics.DrawString(Line, PrintFont, PrintBrush, LeftMargin, YPosition, new StringFormat());
                Count++;
            }
            // Line is non-null only when the loop stopped at the page limit, so another page is
            // requested; otherwise the reader is cleared for the next print.
            if (Line != null)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
                printReader = null;
            }
            PrintBrush.Dispose();
        }
    }
}
