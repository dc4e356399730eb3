/*
 * Imports location records into the application through a small wizard on one form. On show it
 * sets up the step 1 panel. Step 1 checks that the chosen folder holds Locations.exp, parses the
 * pipe-delimited lines into listof, and fills the grid with existing codes unchecked and grayed.
 * While the grid is shown, its edit and check handlers keep each listof entry's code, name and
 * status in step with its row. Step 2 saves every entry still marked NORMAL through
 * LocationsHelper and logs it to a progress box that can be printed. Cancel and Finish set success
 * for the caller before closing.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using xLabShared;
using xLab.Enums;

namespace xLab
{
    public partial class dImportLocation : Form
    {
        /// <summary>
        /// Zero-based field positions within one split line of the export file; a line needs more
        /// than LOCATION_NAME fields to be imported.
        /// </summary>
        const int LOCATION_CODE = 2;
        const int LOCATION_NAME = 3;

        /// <summary>
        /// Result codes returned by validateFile and switched on in btn_Step1Next_Click.
        /// </summary>
        const int ERROR_OK = 0;
        const int ERROR_FOLDER = 1;
        const int ERROR_FILE = 2;

        const string IMPORT_FILENAME = "Locations.exp";

        GlobalData globalData = GlobalData.Instance;
        string ftype = string.Empty;

        LocationsHelper helper;
        /// <summary>
        /// Parsed records in file order; entry i matches grid row i + 1, because row 0 of fg_List
        /// is the header.
        /// </summary>
        List<LOCATIONS> listof;
        /// <summary>
        /// Grid style that grays rows whose code already exists.
        /// </summary>
        CellStyle csExists;
        /// <summary>
        /// Shared between btn_Print_Click and each PrintPage call, so every page resumes reading
        /// where the previous page stopped.
        /// </summary>
        StringReader printReader;

        /// <summary>
        /// Chooses the label text in dImportLocation_Shown; only "LabPak" leads to a file being
        /// loaded in step 1.
        /// </summary>
        public string FileType { get; set; } = "LabPak";

        /// <summary>
        /// False after Cancel, true after Finish, so the caller can tell whether the import ran to
        /// the end.
        /// </summary>
        public bool success { get; set; }

        #region class methods
        public dImportLocation()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs when the form is first shown, so FileType must be set before that.
        /// </summary>
        private void dImportLocation_Shown(object sender, EventArgs e)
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
                    ftype = "Excel 97-2003 Workbook|*.xls|Excell Workbook|*.xlsx";
                    break;
            }

            // Created here because step 1 and the grid handlers call it to look up existing codes
            // and to save records.
            helper = new LocationsHelper();
            gb_Step2.Visible = false;
            gb_Progress.Visible = false;
            pb_Progress.Visible = false;

            tb_Instructions.Text = "Step one is to tell us where to find the LabPakExport folder.";
            tb_Instructions.Text = tb_Instructions.Text + Environment.NewLine + "You may enter the complete path in the field provided below or";
            tb_Instructions.Text = tb_Instructions.Text + Environment.NewLine + "Browse using the Browse Button.  Click on Next to continue";

            gb_Instructions.Visible = true;
            gb_Step1.Location = new Point(21, 174);
            gb_Step1.Visible = true;

            // Prefills the path with the folder from the last successful step 1, kept in the
            // shared GlobalData instance.
            if (globalData.importPath != string.Empty)
            {
                tb_path.Text = globalData.importPath;
            }
        }
        #endregion


        private void btn_Step1Next_Click(object sender, EventArgs e)
        {
            // Error codes show a message and leave step 1 in place; only ERROR_OK goes on to load
            // the file.
            switch (validateFile())
            {
                case ERROR_FOLDER:
                    MessageBox.Show(string.Format("{0} cannot be found, check your entry", tb_path.Text));
                    return;
                case ERROR_FILE:
                    MessageBox.Show(string.Format("{0} has been found but the required file: {1} is missing", tb_path.Text, IMPORT_FILENAME));
                    return;
                case ERROR_OK:
                default:

                    #region Verify and Load the File
                    // Stored before the file is read, so the path is remembered even if parsing
                    // then fails.
                    globalData.importPath = tb_path.Text;

                    string[] fileContents;
                    string[] fields;
                    string tempMessage = string.Empty;

                    // For any other FileType the handler ends after storing the path and step 1
                    // stays on screen.
                    if (FileType == "LabPak")
                    {
                        try
                        {
                            // Joins folder and file name with a backslash, matching the path
                            // validateFile checked.
                            fileContents = File.ReadAllLines(string.Format(@"{0}\{1}", tb_path.Text, IMPORT_FILENAME));
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}", tb_path.Text, IMPORT_FILENAME, Environment.NewLine, ex.Message));
                            return;
                        }

                        // The first line is the header; an empty file yields no fields and fails
                        // the check below.
                        fields = fileContents.Length > 0 ? fileContents[0].Split(new char[] { '|' }) : new string[0];
                        // The header must have at least four fields, and its fourth must read
                        // LOCATIONS in any letter case, e.g. "MSH|x|y|Locations" passes.
                        if (fields.Length < 4 || fields[3].ToUpper() != "LOCATIONS")
                        {
                            MessageBox.Show(string.Format("{0}: The contents of {1} are not valid. ", tb_path.Text, IMPORT_FILENAME));
                            return;
                        }

                        listof = new List<LOCATIONS>();

                        foreach (string x in fileContents)
                        {
                            fields = x.Split(new char[] { '|' });

                            // Skips header lines and short lines. Split always returns at least
                            // one element, so fields[0] exists even for a blank line.
                            if (fields[0] == "MSH" || fields.Length <= LOCATION_NAME)
                            {
                                continue;
                            }

                            LOCATIONS a = new LOCATIONS();
                            a.loc_code.Set(fields[LOCATION_CODE]);
                            a.loc_name.Set(fields[LOCATION_NAME]);
                            // NORMAL marks an entry to be saved in step 2; HL7_COMMENT is used
                            // below to mark one as excluded.
                            a.status = eStatus.NORMAL;

                            listof.Add(a);
                        }


                        // Counts only data lines, so a file holding just the header stops here.
                        if (listof.Count == 0)
                        {
                            MessageBox.Show(string.Format("{0}: There are no records in {1} to Import. ", tb_path.Text, IMPORT_FILENAME));
                            return;
                        }

                        #endregion

                        #region Step DoIt
                        csExists = fg_List.Styles.Add("Exists");
                        csExists.BackColor = Color.LightGray;

                        // Resets the grid to one header row and four columns; column 0 is hidden
                        // by the designer's ColumnInfo.
                        fg_List.Rows.Count = 1;
                        fg_List.Cols.Count = 4;

                        fg_List.Cols[1].Name = "Include";
                        fg_List.Cols[2].Name = "Code";
                        fg_List.Cols[3].Name = "Desc";

                        fg_List.Rows[0][1] = "Include";
                        fg_List.Rows[0][2] = "Code";
                        fg_List.Rows[0][3] = "Description";

                        // Gives the Include column a check box in each cell.
                        fg_List.Cols[1].DataType = typeof(CheckBox);
                        fg_List.ExtendLastCol = true;

                        foreach (LOCATIONS x in listof)
                        {

                            fg_List.Rows.Add();
                            fg_List.Rows[fg_List.Rows.Count - 1]["Code"] = x.loc_code.Get();
                            fg_List.Rows[fg_List.Rows.Count - 1]["Desc"] = x.loc_name.Get();

                            // Existing codes start unchecked, grayed and excluded; new codes start
                            // checked and keep NORMAL.
                            if (helper.locationExists(x.loc_code.Get()))
                            {
                                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), CheckEnum.Unchecked);
                                x.status = eStatus.HL7_COMMENT;

                                Row row = fg_List.Rows[fg_List.Rows.Count - 1];
                                row.Style = csExists;
                            }

                            else
                            {
                                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), CheckEnum.Checked);
                            }
                        }

                        fg_List.AutoSizeCols();

                        tb_Instructions.Clear();
                        tb_Instructions.Text = "Step two is to tell us which Locations to Import";
                        tb_Instructions.Text = tb_Instructions.Text + Environment.NewLine + "By Default all Locations that are not duplicates are selected for Import.  You my un-check the 'Include' Checkbox to exclude a Comment";
                        tb_Instructions.Text = tb_Instructions.Text + Environment.NewLine + "    Location Codes that already exist in xLab are not selected and appear in a gray background.";
                        tb_Instructions.Text = tb_Instructions.Text + string.Format("{0}Press the Next Button when you have finished your selections to import.", Environment.NewLine);
                        gb_Step1.Visible = false;
                        gb_Step2.Location = new Point(21, 174);
                        gb_Step2.Visible = true;
                    }

                    #endregion

                    break;
            }
        }

        /// <summary>
        /// Runs the import. It relies on listof and the statuses set by step 1 and by the grid
        /// handlers.
        /// </summary>
        private void btn_Step2Next_Click(object sender, EventArgs e)
        {
            gb_Step2.Visible = false;
            gb_Progress.Location = new Point(21, 174);
            gb_Progress.Visible = true;
            pb_Progress.Visible = true;
            tb_Instructions.Visible = false;
            // One step per parsed record, so the bar is full after the loop even though excluded
            // entries are not saved.
            pb_Progress.Maximum = listof.Count;
            pb_Progress.Minimum = 0;

            rtb_progress.Clear();

            foreach (LOCATIONS x in listof)
            {
                pb_Progress.Value += 1;
                // Only entries still NORMAL are saved, so unchecked and existing codes are
                // skipped; each saved name adds one line to the log.
                if (x.status == eStatus.NORMAL)
                {
                    helper.saveLocation(x);
                    rtb_progress.Text = string.Format("{0} - Saved{1}{2}", rtb_progress.Text, x.loc_name.Get(), Environment.NewLine);
                }
            }
            btn_Finish.Enabled = true;
            btn_Cancel.Visible = false;
        }

        /// <summary>
        /// Toggles the status of the listof entry behind a checked row; header clicks and other
        /// columns are ignored.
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

            // Each check change flips the status, so NORMAL and HL7_COMMENT track the box as long
            // as every change goes through here.
            if (listof[e.Row - 1].status == eStatus.NORMAL)
            {
                listof[e.Row - 1].status = eStatus.HL7_COMMENT;
            }

            else
            {
                listof[e.Row - 1].status = eStatus.NORMAL;
            }
        }

        private void fg_List_CellChanged(object sender, RowColEventArgs e)
        {
            fg_List.AutoSizeCols();
        }

        /// <summary>
        /// Rejects an edited code that already exists: cancelling keeps the editor open and the
        /// cell value unchanged.
        /// </summary>
        private void fg_List_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            if (e.Col == fg_List.Cols.IndexOf("Code"))
            {
                if (helper.locationExists(fg_List.Editor.Text))
                {
                    MessageBox.Show("The code you entered already exists in xLab");
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// Copies edited cell values back to the matching listof entry, using row e.Row - 1.
        /// </summary>
        private void fg_List_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == fg_List.Cols.IndexOf("Code"))
            {
                listof[e.Row - 1].loc_code.Set(fg_List.Rows[e.Row][e.Col].ToString());
                // A changed code has passed the existence check in fg_List_ValidateEdit, so a row
                // excluded as existing is checked and set to NORMAL again.
                if (listof[e.Row - 1].status == eStatus.HL7_COMMENT)
                {
                    fg_List.SetCellCheck(e.Row, fg_List.Cols.IndexOf("Include"), CheckEnum.Checked);
                    listof[e.Row - 1].status = eStatus.NORMAL;
                }
            }

            if (e.Col == fg_List.Cols.IndexOf("Desc"))
            {
                listof[e.Row - 1].loc_name.Set(fg_List.Rows[e.Row][e.Col].ToString());
            }

        }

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
        /// Checks the folder first and then the file, so a missing folder reports ERROR_FOLDER even
        /// though the file is missing too.
        /// </summary>
        private int validateFile()
        {
            if (!Directory.Exists(tb_path.Text))
            {
                return ERROR_FOLDER;
            }

            // Builds the same path that step 1 reads from.
            string file = string.Format(@"{0}\{1}", tb_path.Text, IMPORT_FILENAME);

            if (!File.Exists(file))
            {
                return ERROR_FILE;
            }

            return ERROR_OK;
        }

        /// <summary>
        /// Closing with success false tells the caller the import was not completed.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            success = false;
            this.Close();
        }

        private void btn_Finish_Click(object sender, EventArgs e)
        {
            success = true;
            this.Close();
        }

        /// <summary>
        /// Prints the text of the progress log on the printer chosen in the print dialog.
        /// </summary>
        private void btn_Print_Click(object sender, EventArgs e)
        {
            //Open the print dialog
            PrintDialog printDialog = new PrintDialog();
            PrintDocument documentToPrint = new PrintDocument();
            printDialog.Document = documentToPrint;

            DialogResult result = printDialog.ShowDialog();

            //Test result.
            if (result == DialogResult.OK)
            {
                documentToPrint.PrintPage += new PrintPageEventHandler(documentToPrint_PrintPage);
                // A new reader over the log, so each print starts at its first line.
                printReader = new StringReader(rtb_progress.Text);
                documentToPrint.Print();
            }
        }

        /// <summary>
        /// Called once per page; draws lines from printReader until the page is full or the text
        /// runs out.
        /// </summary>
        private void documentToPrint_PrintPage(object sender, PrintPageEventArgs e)
        {
            StringReader reader = printReader;

            float linesPerPage = 0;
            float yPos = 0;
            int count = 0;
            float leftMargin = e.MarginBounds.Left;
            float topMargin = e.MarginBounds.Top;
            String line = null;

            Font printFont = this.rtb_progress.Font;
            SolidBrush printBrush = new SolidBrush(Color.Black);

            // Lines that fit between the margins, e.g. a margin height of 900 and a font height of
            // 15 give 60 lines.
            linesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);

            // Tests the count first so that no line is read and lost once the page is full.
            while (count < linesPerPage && ((line = reader.ReadLine()) != null))
            {
                yPos = topMargin + (count * printFont.GetHeight(e.Graphics)); count++;

                e.Graphics.DrawString(line, printFont, printBrush, leftMargin, yPos, new StringFormat());
            }

            // Peek returns -1 only when the reader has run out of text.
            if (reader.Peek() != -1)
            {
                // Asks the print system for another page, which calls this handler again with the
                // same reader.
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
            // The brush is created on each page, so it is disposed before returning.
            printBrush.Dispose();
        }
    }
}
