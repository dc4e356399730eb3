/*
 * Runs a Windows Forms wizard that imports comments from a pipe-delimited LabPak export file,
 * Comments.exp, found in a folder the user chooses. Step one takes the folder. Its Next button
 * checks the folder and file, parses each non-MSH line into a COMMENT list and shows the list in a
 * grid. Codes that CommentHelper already knows are grayed and left unchecked. Grid events keep
 * listofComments in step with the grid: grid row r maps to list index r-1, and the Include check
 * and status move together. Step two's Next saves each entry still marked Insert, while a separate
 * Start handler reads the same file as locations and saves new ones through LocationsHelper.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using C1.Win.C1FlexGrid;
using CommonLib;
using System.IO;
using xLab.Enums;

namespace xLab
{
    public partial class dImportComments : Form
    {
        /// <summary>
        /// Shared singleton; its importPath is stored after a successful step one and written back
        /// into the path box the next time the form is shown.
        /// </summary>
        private xLabShared.GlobalData globalData = xLabShared.GlobalData.Instance;
        // Hl7 Comment Column Values
        private const int COMMENT_CODE = 3;
        /// <summary>
        /// These indexes serve twice: as field positions in each pipe-split file line and as grid
        /// column positions, so a line's code lands in grid column 3 and its text in column 4.
        /// </summary>
        private const int COMMENT_TEXT = 4;

        // Error codes
        private const int   ERROR_OK =0;
        /// <summary>
        /// Returned by validateFile and switched on in btn_Step1Next_Click, where any value other
        /// than the two error codes falls through to the success branch.
        /// </summary>
        private const int   ERROR_FOLDER = 1;
        private const int   ERROR_FILE = 2;

        /// <summary>
        /// Joined to the chosen folder with a backslash, so a folder C:\Export gives
        /// C:\Export\Comments.exp.
        /// </summary>
        private const string IMPORT_FILENAME = "Comments.exp";

        /// <summary>
        /// Selects the label and filter text when the form is shown; only the value "LabPak" leads
        /// to any file reading in the Next and Start handlers.
        /// </summary>
        public string FileType { get; set; } = "LabPak";
        /// <summary>
        /// Set false by Cancel and true by Finish, just before the form closes, so a caller can
        /// read it afterwards.
        /// </summary>
        public bool success { get; set; }

        // Use Helper Class
        CommonLib.CommentHelper ch;
        /// <summary>
        /// Built in step one in file order; entry i sits in grid row i+1 because row 0 is the
        /// header, and every grid event handler relies on that offset.
        /// </summary>
        private List<CommonLib.COMMENT> listofComments;
        /// <summary>
        /// Gray style given to rows whose code already exists, marking them as not to be imported.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle csExists;
        private string ftype = string.Empty;

        public dImportComments()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Creates the CommentHelper that the Next handlers and the grid validation use, so those
        /// handlers assume this event has already run. It then hides every panel except step one
        /// and the instructions.
        /// </summary>
        private void dImportComments_Shown(object sender, EventArgs e)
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

            ch = new CommentHelper();
            gb_Step2.Visible = false;
            gb_Progress.Visible = false;
            pb_Progress.Visible = false;
            gb_typeHelp.Visible = false;

            tb_Instructions.Text = "Step one is to tell us where to find the LabPakExport folder.";
            // Each Format call appends a line: {1} is the text so far and {0} is the newline
            // placed before the new sentence.
            tb_Instructions.Text = string.Format("{1}{0}You may enter the complete path in the field provided below or", Environment.NewLine, tb_Instructions.Text);
            tb_Instructions.Text = string.Format("{1}{0}Browse using the Browse Button.  Click on Next to continue", Environment.NewLine, tb_Instructions.Text);
            this.gb_Instructions.Visible = true;
            this.gb_Step1.Location = new System.Drawing.Point(21, 174);
            this.gb_Step1.Visible = true;
            // Restores the folder used in the last successful step one.
            if (globalData.importPath != string.Empty)
                tb_path.Text = globalData.importPath;
        }

        /// <summary>
        /// Step one's Next: checks the folder, reads and parses the file, then fills the grid and
        /// switches to step two. Any failure shows a message and returns with step one still
        /// visible.
        /// </summary>
        private void btn_Step1Next_Click(object sender, EventArgs e)
        {
            // Check that the Path exists and that the Required File is present
            switch (validateFile())
            {
                case ERROR_FOLDER: // Path is NOT FOUND
                    MessageBox.Show(string.Format("{0} cannot be found, check your entry", tb_path.Text));
                    return;

                case ERROR_FILE:  // File is NOT FOUND
                    MessageBox.Show(string.Format("{0} has been found but the required file: {1} is missing", tb_path.Text, IMPORT_FILENAME));
                    return;

                case ERROR_OK:
                default:
                    // Remembered only after both the folder and the file were found.
                    globalData.importPath = tb_path.Text;
                    break;
            }
            string[] mylines;
            string[] strFields;
            string exists = string.Empty;

            if (FileType == "LabPak")
            {
                // Covers read failures that occur after the existence check, such as a locked or
                // unreadable file.
                try
                {
                    // Read All File contents into a string array
                    mylines = File.ReadAllLines(string.Format(@"{0}\{1}", tb_path.Text, IMPORT_FILENAME));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}", tb_path.Text, IMPORT_FILENAME, Environment.NewLine, ex.Message));
                    return;
                }
                // Validate the first record which shoud ne MSH and Header Comments
                strFields = mylines.Length > 0 ? mylines[0].Split('|') : new string[0];
                // The header's fourth field, index 3, must be exactly "COMMENTS". For example,
                // "MSH|a|b|COMMENTS" passes. An empty file yields an empty array and fails the
                // length test.
                if (strFields.Length <= 3 || strFields[3] != "COMMENTS")
                {
                    MessageBox.Show(string.Format("{0}: The contents of {1} are not valid. ", tb_path.Text, IMPORT_FILENAME));
                    return;
                }
                // Iterate through each line in the file skpping the first
                listofComments = new List<COMMENT>();

                foreach (string ss in mylines)
                {
                    strFields = ss.Split('|');
                    // Skips MSH header lines and any line with fewer than five fields, since index
                    // 4 would be out of range; for example, "A|B|C|D" has four fields and is
                    // skipped.
                    if (strFields[0] == "MSH" || strFields.Length <= COMMENT_TEXT)
                        continue;

                    // Build a list of comment objects for faster processing
                    COMMENT loc = new COMMENT();
                    loc.cmt_code.Set(strFields[COMMENT_CODE]);
                    loc.cmt_cmt.Set(strFields[COMMENT_TEXT]);
                    // Every parsed comment starts as type ALL and status Insert, meaning it will
                    // be saved in step two unless later excluded.
                    loc.cmt_type = CommType.ALL;
                    loc.status = eStatus.Insert;
                    listofComments.Add(loc);
                }
                // Make sure .. there are Comments to import
                if (listofComments.Count == 0)
                {
                    // Reached when every line was a header or too short.
                    MessageBox.Show(string.Format("{0}: There are no records in {1} to Import. ", tb_path.Text, IMPORT_FILENAME));
                    return;
                }
                // Get enum from Common Type
                foreach (var value in Enum.GetValues(typeof(CommType)))
                {
                    // Joins the CommType names with pipes, for example "ALL" then "ALL|X", to form
                    // the dropdown list for the Type column.
                    if (exists == string.Empty)
                        exists = value.ToString();
                    else
                        exists = string.Format("{0}|{1}", exists, value.ToString());
                }
                // Check for Duplicate comments. ... Set Grid Cell style for existing comments. Should not import
                csExists = fg_Comments.Styles.Add("Exists");
                // Rows painted with this style show the user which codes are already in the
                // database.
                csExists.BackColor = Color.LightGray;

                // Grid Setup
                fg_Comments.Rows.Count = 1;
                // Setting Rows.Count to 1 clears earlier data rows and keeps the header. The five
                // columns are: 0 unnamed, 1 Include, 2 Type, 3 Code, 4 Desc. The names set here
                // are what the row indexers and IndexOf lookups below depend on.
                fg_Comments.Cols.Count = 5;
                fg_Comments.Cols[COMMENT_CODE].Name = "Code";
                fg_Comments.Cols[COMMENT_TEXT].Name = "Desc";
                fg_Comments.Cols[2].Name = "Type";
                fg_Comments.Cols[1].Name = "Include";
                fg_Comments.Rows[0][COMMENT_CODE] = "Code";
                fg_Comments.Rows[0][COMMENT_TEXT] = "Description";
                fg_Comments.Rows[0][2] = "Type";
                fg_Comments.Rows[0][1] = "Include";
                // A pipe-separated ComboList turns the Type cells into a dropdown of the enum
                // names.
                fg_Comments.Cols[2].ComboList = exists;
                fg_Comments.Cols[1].DataType = typeof(System.Windows.Forms.CheckBox);
                fg_Comments.ExtendLastCol = true;

                //Add Comments to Grid
                foreach (COMMENT c in listofComments)
                {
                    // Each comment is appended as the new last row, which is then addressed as
                    // Rows.Count - 1.
                    fg_Comments.Rows.Add();
                    fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Code"] = c.cmt_code.Get();
                    fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Desc"] = c.cmt_cmt.Get();
                    fg_Comments.Rows[fg_Comments.Rows.Count - 1]["Type"] = c.cmt_type.ToString();

                    // An existing code is unchecked, grayed and set to RecordLock, so the save
                    // loop in step two passes over it.
                    if (ch.commentExists(c.cmt_code.Get()))
                    {
                        fg_Comments.SetCellCheck(fg_Comments.Rows.Count - 1, fg_Comments.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                        c.status = eStatus.RecordLock;
                        Row gridRow = fg_Comments.Rows[fg_Comments.Rows.Count - 1];
                        gridRow.Style = csExists;
                    }
                    else
                    {
                        fg_Comments.SetCellCheck(fg_Comments.Rows.Count - 1, fg_Comments.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                    }
                }
                fg_Comments.AutoSizeCols();
                tb_Instructions.Clear();
                tb_Instructions.Text = string.Format("Step two is to tell us which Comments to Import and what type of comment it is. xLab allows you to define in what Look Up a comment will appear. Use the Comment Types for help{0}", Environment.NewLine);
                tb_Instructions.Text = string.Format("{0}{1}By Default all Comments that are not duplicates are selected for Import.  You my un-check the 'Include' Checkbox to exclude a Comment", tb_Instructions.Text, Environment.NewLine);
                tb_Instructions.Text = string.Format("{0}{1}    Comment Codes that already exist in xLab are not selected and appear in a gray background.", tb_Instructions.Text, Environment.NewLine);
                tb_Instructions.Text = string.Format("{0}{1}By Default all Comments are selected for 'ALL'.  You my select a different type in the 'Type' Column dropdown", tb_Instructions.Text, Environment.NewLine);
                tb_Instructions.Text = string.Format("{0}Press the Next Button when you have finished your selections to import.", tb_Instructions.Text);

                // Swaps step one's panel for step two's and the type help, placing them where step
                // one stood.
                gb_Step1.Visible = false;
                gb_Step2.Location = new System.Drawing.Point(21, 174);
                gb_Step2.Visible = true;
                gb_typeHelp.Visible = true;
            }
        }

        /// <summary>
        /// Step two's Next: hides the grid, shows the progress panel, then saves each entry whose
        /// status is still Insert, logging its description.
        /// </summary>
        private void btn_Step2Next_Click(object sender, EventArgs e)
        {
            gb_Step2.Visible = false;
            gb_typeHelp.Visible = false;
            this.gb_Progress.Location = new System.Drawing.Point(21, 174);
            this.gb_Progress.Visible = true;
            this.pb_Progress.Visible = true;
            tb_Instructions.Visible = false;
            // The bar's maximum equals the list size because the loop below steps it once per
            // entry, saved or not, so it ends exactly at the maximum.
            this.pb_Progress.Maximum = listofComments.Count;
            this.pb_Progress.Minimum = 0;
            rtb_progress.Clear();

            //Save Comments that are not existing on the database
            foreach (COMMENT c in listofComments)
            {
                pb_Progress.Value += 1;
                if (c.status == eStatus.Insert)
                {
                    // Only entries left at Insert by the grid handlers reach the database;
                    // RecordLock entries are counted but not saved.
                    ch.saveComment(c);
                    rtb_progress.Text = string.Format("{0} - Saved{1}{2}", rtb_progress.Text, c.cmt_cmt.Get(), Environment.NewLine);
                }
            }
            // Finish becomes usable only once the save loop has completed.
            this.btn_Finish.Enabled = true;
        }

        /// <summary>
        /// Any change to the path box shows the progress bar and the Start button.
        /// </summary>
        private void tb_path_TextChanged(object sender, EventArgs e)
        {
            pb_Progress.Visible = true;
            btn_Start.Visible = true;
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            // The dialog cannot create folders, and only an OK result replaces the path text.
            fbd.Description = "Folder containing the Import Files";
            fbd.ShowNewFolderButton = false; 
            if (fbd.ShowDialog() == DialogResult.OK)
                tb_path.Text = fbd.SelectedPath;
            return;
        }

        // Check if the folder exists and if the expected file is in the path
        private int validateFile()
        {
            // The folder is checked first so a missing folder is reported apart from a missing
            // file.
            if (!Directory.Exists(tb_path.Text))
                return ERROR_FOLDER;
            string tmpFile = string.Format(@"{0}\{1}", tb_path.Text, IMPORT_FILENAME);
            if (!File.Exists(tmpFile))
                return ERROR_FILE;

            return ERROR_OK;
        }

        /// <summary>
        /// Reads the same Comments.exp but treats its lines as locations: fields 3 and 4 become
        /// code and name, and each code that LocationsHelper does not already have is saved, with
        /// one log line per record.
        /// </summary>
        private void btn_Start_Click(object sender, EventArgs e)
        {
            LocationsHelper lh = new LocationsHelper();

            if (FileType == "LabPak")
            {
                string[] mylines;
                string[] strFields;

                try
                {
                    // Read All File contents into a string array
                    mylines = File.ReadAllLines(string.Format(@"{0}\{1}", tb_path.Text, IMPORT_FILENAME));
                }
                catch (Exception ex)
                {
                    MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}", tb_path.Text, IMPORT_FILENAME, Environment.NewLine, ex.Message));
                    return;
                }

                // The maximum is the total line count: the header steps the bar once below, and
                // each non-MSH line steps it once more.
                this.pb_Progress.Maximum = mylines.Length;
                this.pb_Progress.Minimum = 0;

                // Validate the first record which shoud ne MSH and Header Locations
                strFields = mylines[0].Split('|');
                // The header's fourth field must be exactly "Locations"; otherwise a message goes
                // to the log box and nothing is saved.
                if (strFields[3] != "Locations")
                {
                    rtb_progress.Text = "Selected File is not a LabPak Physician Export";
                    return;
                }
                this.pb_Progress.Value += 1;

                // Iterate through each line in the file skpping the first
                foreach (string ss in mylines)
                {
                    strFields = ss.Split('|');
                    if (strFields[0] == "MSH")
                        continue;

                    pb_Progress.Value += 1;
                    LOCATIONS loc = new LOCATIONS();
                    loc.loc_code.Set(strFields[COMMENT_CODE]);
                    loc.loc_name.Set(strFields[COMMENT_TEXT]);
                    // An existing code is only logged; only new codes are written.
                    if (lh.locationExists(loc.loc_code.Get()))
                        rtb_progress.Text += string.Format("{0} Location Code {1} already exists.{2}", loc.loc_name.Get(), loc.loc_code.Get(), Environment.NewLine);
                    else
                    {
                        lh.saveLocation(loc);
                        rtb_progress.Text += string.Format("{0} Location Code {1} Saved.{2}", loc.loc_name.Get(), loc.loc_code.Get(), Environment.NewLine);
                    }
                }
                // Shown only after every line has been processed.
                btn_Finish.Visible = true;
            }
        }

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

        private void btn_Print_Click(object sender, EventArgs e)
        {
           
        }

        /// <summary>
        /// Prints the progress log one page per call, using the log box's font and the page's
        /// margin bounds.
        /// </summary>
        private void documentToPrint_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            StringReader reader = new StringReader(rtb_progress.Text);

            float LinesPerPage = 0;
            float YPosition = 0;
            int Count = 0;
            float LeftMargin = e.MarginBounds.Left;
            float TopMargin = e.MarginBounds.Top;
            string Line = null;

            // Calculate the number of lines per page.
            System.Drawing.Font printFont = rtb_progress.Font;
            System.Drawing.SolidBrush myBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Black);
            LinesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);

            // Print each line of the file.
            while (Count < LinesPerPage && ((Line = reader.ReadLine()) != null))
            {
                // Each line sits one font height below the previous one, starting at the top
                // margin.
                YPosition = TopMargin + (Count * printFont.GetHeight(e.Graphics));
                e.Graphics.DrawString(Line, printFont, myBrush, LeftMargin, YPosition, new StringFormat());
                Count++;
            }

            // If more lines exist, print another page.
            if (Line != null)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
            // The brush is created per page and released here; the font belongs to the log box and
            // is not disposed.
            myBrush.Dispose();
        }

        /// <summary>
        /// Flips the matching entry between Insert and RecordLock when an Include box is toggled,
        /// using list index row - 1. It toggles rather than reading the check state, so list and
        /// grid agree only if every click raises exactly one event.
        /// </summary>
        private void fg_Comments_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (e.Row < 1) return;

            if (e.Col != fg_Comments.Cols.IndexOf("Include"))
                return;

            if (listofComments[e.Row - 1].status == eStatus.Insert)
                listofComments[e.Row - 1].status = eStatus.RecordLock;
            else
                listofComments[e.Row - 1].status = eStatus.Insert;

        }

        /// <summary>
        /// Parses the chosen Type text back into CommType for the matching entry. The dropdown
        /// offers only enum names, which Enum.Parse accepts; the columns are then resized for any
        /// changed cell.
        /// </summary>
        private void fg_Comments_CellChanged(object sender, RowColEventArgs e)
        {
            if (e.Row < 1) return;
            // Type
            if (e.Col == fg_Comments.Cols.IndexOf("Type"))
                listofComments[e.Row - 1].cmt_type = (CommType)Enum.Parse(typeof(CommType), fg_Comments.Rows[e.Row][e.Col].ToString());
            fg_Comments.AutoSizeCols();
        }

        private void fg_Comments_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            // Rejects a typed code that already exists: cancelling keeps the editor open on the
            // cell instead of accepting the value.
            if(e.Col == fg_Comments.Cols.IndexOf("Code"))
            {
                if(ch.commentExists(fg_Comments.Editor.Text))
                {
                    MessageBox.Show("The code you entered already exists in xLab");
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Writes edited Code and Desc cells back to the list. When a grayed row's code is changed
        /// to one that passed validation, the row is re-checked and set back to Insert so step two
        /// saves it.
        /// </summary>
        private void fg_Comments_AfterEdit(object sender, RowColEventArgs e)
        {
            if (e.Col == fg_Comments.Cols.IndexOf("Code"))
            {
                listofComments[e.Row - 1].cmt_code.Set(fg_Comments.Rows[e.Row][e.Col].ToString());
                if (listofComments[e.Row - 1].status == eStatus.RecordLock)
                {
                    this.fg_Comments.SetCellCheck(e.Row, fg_Comments.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                    listofComments[e.Row - 1].status = eStatus.Insert;
                }
            }

            if (e.Col == fg_Comments.Cols.IndexOf("Desc"))
            {
                listofComments[e.Row - 1].cmt_cmt.Set(fg_Comments.Rows[e.Row][e.Col].ToString());
            }
        }
    }
}
