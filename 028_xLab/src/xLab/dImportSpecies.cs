/*
 * A three-step wizard dialog imports species records from a pipe-delimited export file into xLab.
 * Step one takes a folder, checks that it holds Species.exp, reads the file and builds the RACE
 * list `listof`. The same list then fills the review grid. Grid row n maps to `listof[n-1]`
 * because row 0 is the header, and grid edits and checkbox toggles write back to that list. Step
 * two saves every record still marked NEW through the shared RaceHelper and logs each save to the
 * progress box, which can then be printed page by page through the `printReader` field.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Printing;
using xLabShared;
using xLab.Enums;

namespace xLab
{
    public partial class dImportSpecies : Form
    {
        /// <summary>
        /// These are zero-based field indexes after splitting a line on '|', so the code is the
        /// fourth field and the name is the fifth.
        /// </summary>
        private const int SPECIES_CODE = 3;
        private const int SPECIES_NAME = 4;
        /// <summary>
        /// These are the result codes returned by validateFile and switched on in
        /// btn_Step1Next_Click.
        /// </summary>
        private const int ERROR_OK = 0;
        private const int ERROR_FOLDER = 1;
        private const int ERROR_FILE = 2;
        private const string IMPORT_FILENAME = "Species.exp";
        private RaceHelper helper;
        private List<RACE> listof;
        private C1.Win.C1FlexGrid.CellStyle csExists;
        private GlobalData globalData = GlobalData.Instance;
        private string ftype = string.Empty;
        private StringReader printReader;
        /// <summary>
        /// This is read in the Shown handler to choose the path label, and in step one to decide
        /// whether the file is parsed.
        /// </summary>
        public string FileType { get; set; } = "LabPak";

        #region Constructor

        public dImportSpecies()
        {
            InitializeComponent();
        }

        #endregion
        #region Event Handlers

        /// <summary>
        /// This runs each time the form is shown. It creates the RaceHelper used by the duplicate
        /// checks and saves, hides the later step panels, writes the step one instructions, and
        /// prefills the path remembered from the last successful step one.
        /// </summary>
        private void dImportSpecies_Shown(object sender, EventArgs e)
        {
            switch (this.FileType)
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
            helper = new RaceHelper();
            gb_Step2.Visible = false;
            gb_Progress.Visible = false;
            pb_Progress.Visible = false;
            tb_Instructions.Text = "Step one is to tell us where to find the LabPakExport folder.";
            tb_Instructions.Text = String.Format("{1}{0}You may enter the complete path in the field provided below or", Environment.NewLine, tb_Instructions.Text);
            tb_Instructions.Text = string.Format("{1}{0}Browse using the Browse Button.  Click on Next to continue", Environment.NewLine, tb_Instructions.Text);
            gb_Instructions.Visible = true;
            gb_Step1.Location = new Point(21, 174);
            gb_Step1.Visible = true;
            // importPath is set in btn_Step1Next_Click only after validation passes, so a
            // prefilled path is one that earlier held the import file.
            if (globalData.importPath != String.Empty)
                tb_path.Text = globalData.importPath;
        }

        private void btn_Step1Next_Click(object sender, EventArgs e)
        {
            // A bad folder is reported before a missing file, because validateFile checks the
            // directory first.
            switch(this.validateFile())
            {
                case ERROR_FOLDER:
                    MessageBox.Show(String.Format("{0} cannot be found, check your entry", tb_path.Text));
                    break;
                case ERROR_FILE:
                    MessageBox.Show(String.Format("{0} has been found but the required file: {1} is missing",tb_path.Text, IMPORT_FILENAME));
                    break;
                default:
                    // The path is stored globally before parsing, so a later read or content
                    // failure still leaves it prefilled next time.
                    globalData.importPath = tb_path.Text;
                    string[] columns, token;
                    string lastLine = string.Empty;
                    if (this.FileType == "LabPak")
                    {
                        try
                        {
                            token = File.ReadAllLines(String.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}", tb_path.Text, IMPORT_FILENAME,Environment.NewLine, ex.Message));
                            // `break` leaves the switch with step one still visible, so the user
                            // can correct the path and try again.
                            break;
                        }
                        // An empty file yields no columns and fails the check below. The first
                        // line must have at least four fields, and its fourth field must be
                        // "SPECIES" in any letter case, such as "Species".
                        columns = token.Length > 0 ? token[0].Split('|') : new string[0];
                        if (columns.Length <= 3 || columns[3].ToUpper() != "SPECIES")
                        {
                            MessageBox.Show(String.Format("{0}: The contents of {1} are not valid. ", tb_path.Text, IMPORT_FILENAME));
                            break;
                        }
                        this.listof = new List<RACE>();
                        foreach (string ln in token)
                        {
                            columns = ln.Split('|');
                            // MSH header lines and lines without a name field are skipped. Every
                            // other line becomes a record, so a file with only the header gives an
                            // empty list.
                            if (columns[0] == "MSH" || columns.Length <= SPECIES_NAME)
                                continue;
                            RACE sr = new RACE();
                            // For a line "A|B|C|DOG|Dog", the code becomes "DOG" and the
                            // description becomes "Dog".
                            sr.sr_code.Set(columns[SPECIES_CODE]);
                            sr.sr_desc.Set(columns[SPECIES_NAME]);
                            sr.sr_type = RaceType.SPECIES;
                            sr.status = eStatus.NEW;
                            listof.Add(sr);
                        }
                        if (listof.Count == 0)
                        {
                            MessageBox.Show(String.Format("{0}: There are no records in {1} to Import. ", tb_path.Text, IMPORT_FILENAME));
                            break;
                        }
                        // Column 0 is hidden by the grid's designer ColumnInfo, so the visible
                        // columns are 1 to 3. Resetting Rows.Count to 1 keeps only the header row
                        // before the records are added.
                        csExists = fg_List.Styles.Add("Exists");
                        csExists.BackColor = Color.LightGray;
                        fg_List.Rows.Count = 1;
                        fg_List.Cols.Count = 4;
                        fg_List.Cols[1].Name = "Include";
                        fg_List.Cols[2].Name = "Code";
                        fg_List.Cols[3].Name = "Desc";
                        fg_List.Rows[0][1] = "Include";
                        fg_List.Rows[0][2] = "Code";
                        fg_List.Rows[0][3] = "Description";
                        fg_List.Cols[1].DataType = typeof(CheckBox);
                        fg_List.ExtendLastCol = true;
                        foreach (RACE sr in this.listof)
                        {
                            fg_List.Rows.Add();

                            fg_List.Rows[fg_List.Rows.Count - 1]["Code"] = sr.sr_code.Get();
                            fg_List.Rows[fg_List.Rows.Count - 1]["Desc"] = sr.sr_desc.Get();
                            // A code already in xLab is left unchecked and grayed. Its status
                            // becomes EXITS, so btn_Step2Next_Click skips it unless the user
                            // re-includes it.
                            if (helper.codeExists(sr.sr_code.Get()))
                            {
                                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                                sr.status = eStatus.EXITS;
                                C1.Win.C1FlexGrid.Row r = fg_List.Rows[fg_List.Rows.Count - 1];
                                r.Style = csExists;
                            }
                            else
                                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                        }
                        fg_List.AutoSizeCols();
                        tb_Instructions.Clear();
                        tb_Instructions.Text = "Step two is to tell us which Species to Import";
                        tb_Instructions.Text = String.Format("{1}{0}By Default all Species that are not duplicates are selected for Import.  You my un-check the 'Include' Checkbox to exclude a Comment", Environment.NewLine, tb_Instructions.Text);
                        tb_Instructions.Text = String.Format("{1}{0}    Species that already exist in xLab are not selected and appear in a gray background.", Environment.NewLine, tb_Instructions.Text);
                        tb_Instructions.Text = String.Format("{0}Press the Next Button when you have finished your selections to import.", tb_Instructions.Text);
                        gb_Step1.Visible = false;
                        gb_Step2.Location = new Point(21, 174);
                        gb_Step2.Visible = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// This saves only records whose status is NEW, in file order. The progress bar's Maximum
        /// is the record count, so it reaches full after the last record whether or not that record
        /// was saved.
        /// </summary>
        private void btn_Step2Next_Click(object sender, EventArgs e)
        {
            gb_Step2.Visible = false;
            gb_Progress.Location = new Point(21, 174);
            gb_Progress.Visible = true;
            pb_Progress.Visible = true;
            tb_Instructions.Visible = false;
            pb_Progress.Maximum = this.listof.Count;
            pb_Progress.Minimum = 0;
            rtb_progress.Clear();

            foreach (RACE sr in listof)
            {
                pb_Progress.Value += 1;
                if (sr.status == eStatus.NEW)
                {
                    helper.saveSpecies(sr);
                    // Each save is appended as a new line, so the text later printed holds one
                    // line per saved species.
                    rtb_progress.Text = string.Format("{0} - Saved{1}{2}", rtb_progress.Text, sr.sr_desc.Get(), Environment.NewLine);
                }
            }
            // Cancel is hidden here because the records are already saved, which leaves Finish as
            // the way out.
            btn_Finish.Enabled = true;
            btn_Cancel.Visible = false;
        }

        /// <summary>
        /// Each check or uncheck flips the row's status between NEW and EXITS, so the checkbox and
        /// the status stay in step. The header row and other columns are ignored.
        /// </summary>
        private void fg_List_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Row < 1)
                return;
            if (e.Col != fg_List.Cols.IndexOf("Include"))
                return;
            if (listof[e.Row-1].status == eStatus.NEW)
                listof[e.Row-1].status = eStatus.EXITS;
            else
                listof[e.Row-1].status = eStatus.NEW;
        }

        private void fg_List_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            fg_List.AutoSizeCols();
        }

        /// <summary>
        /// Cancelling the edit rejects a code that already exists in xLab, so AfterEdit only ever
        /// sees codes that are not yet in xLab.
        /// </summary>
        private void fg_List_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e)
        {
            if (e.Col == fg_List.Cols.IndexOf("Code"))
                if (helper.codeExists(fg_List.Editor.Text))
                {
                    MessageBox.Show("The code you entered already exists in xLab");
                    e.Cancel = true;
                    return;
                }
        }

        /// <summary>
        /// Grid values are copied back into the matching `listof` entry. Once a duplicate row has
        /// been given a new code that passed ValidateEdit, it is re-checked and marked NEW so it
        /// will be saved.
        /// </summary>
        private void fg_List_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Col == fg_List.Cols.IndexOf("Code"))
            {
                this.listof[e.Row - 1].sr_code.Set(this.fg_List.Rows[e.Row][e.Col].ToString());
                if (this.listof[e.Row - 1].status == eStatus.EXITS)
                {
                    fg_List.SetCellCheck(e.Row, fg_List.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                    this.listof[e.Row - 1].status = eStatus.NEW;
                }
            }
            if (e.Col == fg_List.Cols.IndexOf("Desc"))
            {
                this.listof[e.Row - 1].sr_desc.Set(this.fg_List.Rows[e.Row][e.Col].ToString());
            }
        }

        #endregion

        #region Private Helper Methods

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            fbd.Description = "Folder containing the Import Files";
            fbd.ShowNewFolderButton = false;
            if (fbd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                tb_path.Text = fbd.SelectedPath;
        }

        #endregion
        /// <summary>
        /// The file path is built as folder plus backslash plus file name, so "C:\exp" gives
        /// "C:\exp\Species.exp".
        /// </summary>
        private int validateFile()
        {
            if (!Directory.Exists(tb_path.Text))
                return ERROR_FOLDER;
            string fname = string.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME);
            if (!File.Exists(fname))
                return ERROR_FILE;
            return ERROR_OK;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            this.success = false;
            this.Close();
        }
        /// <summary>
        /// Cancel sets this to false and Finish sets it to true before the form closes.
        /// </summary>
        public bool success { get; set; }

        private void btn_Finish_Click(object sender, EventArgs e)
        {
            this.success = true;
            this.Close();
        }

        private void btn_Print_Click(object sender, EventArgs e)
        {
            PrintDialog pd = new PrintDialog();
            PrintDocument docToPrint = new PrintDocument();
            pd.Document = docToPrint;

            if (pd.ShowDialog() == DialogResult.OK)
            {
                docToPrint.PrintPage += documentToPrint_PrintPage;
                // The reader is kept in a field because PrintPage runs once per page, and each
                // page continues reading where the previous one stopped.
                printReader = new StringReader(rtb_progress.Text);
                docToPrint.Print();
            }
        }

        private void documentToPrint_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            StringReader reader = printReader;
            float LinesPerPage = 0f;
            float YPosition = 0f;
            int Count = 0;
            float LeftMargin = e.MarginBounds.Left;
            float TopMargin = e.MarginBounds.Top;
            string Line = null;

            Font PrintFont = this.rtb_progress.Font;
            SolidBrush PrintBrush = new SolidBrush(Color.Black);

            // The number of lines per page is the margin height divided by the font's line height.
            // For example, 900 / 15 = 60 lines, drawn at TopMargin, TopMargin + 15, and so on.
            LinesPerPage = e.MarginBounds.Height / PrintFont.GetHeight(e.Graphics);
            while (Count < LinesPerPage && ((Line = reader.ReadLine()) != null))
            {
                YPosition = TopMargin + (Count * PrintFont.GetHeight(e.Graphics));
                e.Graphics.DrawString(Line, PrintFont, PrintBrush, LeftMargin, YPosition, new StringFormat());
                Count += 1;
            }

            // If the loop stopped because the page was full, Line still holds the last line read,
            // so another page is requested. Once the reader is exhausted, Line is null and
            // printing ends.
            if (Line != null)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
            PrintBrush.Dispose();
        }
    }
}
