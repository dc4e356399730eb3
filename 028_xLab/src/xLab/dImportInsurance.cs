/*
 * Imports insurance companies from a pipe-delimited export file through a three-step wizard. The
 * Shown handler prepares step one, creates the helper and prefills the folder from the shared
 * global data. Step one's Next checks the folder and file, parses each data line into an INSURANCE
 * record in listof and fills the grid. Records the helper already finds are unchecked, greyed and
 * marked Exists. Step two's Next saves every record still marked New and logs each one, so the
 * steps must run in that order over the same listof and helper.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using xLabShared;
using xLab.Enums;
using System.IO;

namespace xLab
{
    public partial class dImportInsurance : Form
    {
        /// <summary>
        /// Field positions within a pipe-delimited record of the export file.
        /// </summary>
        private const int INSUR_UNIQUE = 2;
        private const int INSUR_NAME = 3;
        /// <summary>
        /// Shared singleton whose importPath carries the last accepted folder; it is read on Shown
        /// and written once validation passes.
        /// </summary>
        private GlobalData globalData = GlobalData.Instance;
        /// <summary>
        /// Created in the Shown handler and used for both the existence check and the save, so both
        /// Next steps rely on Shown having run first.
        /// </summary>
        private InsuranceHelper helper;
        private const int INSUR_ADDR1 = 4;
        private const int INSUR_ADDR2 = 5;
        private const int INSUR_CITY = 6;
        private const int INSUR_STATE = 7;
        private const int INSUR_ZIP = 8;
        private const int INSUR_PHONE = 9;
        private const int INSUR_BILLTYPE = 11;

        /// <summary>
        /// Return codes of validateFile, switched on by the step one Next handler; any other value
        /// would fall through to the success branch.
        /// </summary>
        private const int ERROR_OK = 0;
        private const int ERROR_FOLDER = 1;
        private const int ERROR_FILE = 2;

        private const string IMPORT_FILENAME = "Insurance.exp";

        private string ftype = string.Empty;

        /// <summary>
        /// One entry per data line, in file order; grid row n (row 0 is the header) always
        /// corresponds to listof[n - 1], and status decides whether step two saves the entry.
        /// </summary>
        private List<INSURANCE> listof;

        /// <summary>
        /// Kept as a field so successive PrintPage calls keep reading from where the previous page
        /// stopped.
        /// </summary>
        private StringReader printReader;

        C1.Win.C1FlexGrid.CellStyle csExists;

        /// <summary>
        /// Only "LabPak" is parsed; other values just change the label and filter, and step one's
        /// Next then stores the path without reading anything.
        /// </summary>
        public string FileType { get; set; } = "LabPak";
        /// <summary>
        /// Set to true only by Finish and to false by Cancel, for the caller to read after the form
        /// closes.
        /// </summary>
        public bool success { get; set; }
        public dImportInsurance()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Sets the label and filter text for FileType, shows only step one and writes its
        /// instructions.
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
                default:
                    break;
            }

            helper = new InsuranceHelper();

            gb_Step2.Visible = false;
            gb_Progress.Visible = false;
            pb_Progress.Visible = false;

            tb_Instructions.Text = "Step one is to tell us where to find the LabPakExport folder.";
            // Each format appends a line: {1} is the text so far, {0} a newline, so three
            // assignments build three lines.
            tb_Instructions.Text = string.Format("{1}{0}You may enter the complete path in the field provided below or", Environment.NewLine, tb_Instructions.Text);
            tb_Instructions.Text = string.Format("{1}{0}Browse using the Browse Button.  Click on Next to continue", Environment.NewLine, tb_Instructions.Text);
            gb_Instructions.Visible = true;

            gb_Step1.Location = new Point(21, 174);
            gb_Step1.Visible = true;

            // The saved folder is offered again only when one was stored earlier.
            if (globalData.importPath != string.Empty)
            {
                tb_path.Text = globalData.importPath;
            }

        }

        /// <summary>
        /// On success this reads the whole file, builds listof and the grid, then swaps step one's
        /// group for step two's; any error leaves the user on step one.
        /// </summary>
        private void btn_Step1Next_Click(object sender, EventArgs e)
        {
            switch (validateFile())
            {
                case ERROR_FOLDER:
                    MessageBox.Show(string.Format("{0} cannot be found, check your entry", tb_path.Text));
                    break;
                case ERROR_FILE:
                    MessageBox.Show(string.Format("{0} has been found but the required file: {1} is missing", tb_path.Text, IMPORT_FILENAME));
                    break;
                case ERROR_OK:
                default:
                    // Stored before the contents are checked, so the folder is remembered even
                    // when the file later proves invalid.
                    globalData.importPath = tb_path.Text;
                    if (FileType == "LabPak")
                    {
                        string[] lines;
                        try
                        {
                            // Read errors are reported and the handler returns, leaving step one
                            // visible.
                            lines = File.ReadAllLines(string.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME));
                        } catch (Exception ex)
                        {
                            MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}", tb_path.Text, IMPORT_FILENAME, Environment.NewLine, ex.Message));
                            return;
                        }
                        // An empty file gives an empty array and fails the check below. For a
                        // first line "A|B|C|insurance|D", field 3 is "insurance", which ToUpper
                        // turns into "INSURANCE" and so passes.
                        string[] datarow = lines.Length > 0 ? lines[0].Split(new char[]  { '|' }) : new string[0];
                        if (datarow.Length <= 3 || datarow[3].ToUpper() != "INSURANCE")
                        {
                            MessageBox.Show(string.Format("{0}: The contents of {1} are not valid. ", tb_path.Text, IMPORT_FILENAME));
                            return;
                        } else
                        {
                            // A new list on every accepted Next, so pressing Next again does not
                            // duplicate records.
                            listof = new List<INSURANCE>();
                            foreach (string l in lines)
                            {
                                datarow = l.Split(new char[] { '|' });
                                // MSH lines are headers and are skipped. Every other line holding
                                // fields 3 to 9 becomes one record.
                                if (datarow[0] != "MSH" && datarow.Length > INSUR_PHONE)
                                {
                                    // Only name, address, city, state, zip and phone are copied;
                                    // each record starts as New.
                                    INSURANCE data = new INSURANCE();
                                    data.ins_name.Set(datarow[INSUR_NAME]);
                                    data.ins_addr1.Set(datarow[INSUR_ADDR1]);
                                    data.ins_addr2.Set(datarow[INSUR_ADDR2]);
                                    data.ins_city.Set(datarow[INSUR_CITY]);
                                    data.ins_state.Set(datarow[INSUR_STATE]);
                                    data.ins_zip.Set(datarow[INSUR_ZIP]);
                                    data.ins_phone.Set(datarow[INSUR_PHONE]);
                                    data.status = eStatus.New;
                                    listof.Add(data);
                                }
                            }
                            // A file with only MSH lines or short lines yields no records and
                            // stays on step one.
                            if (listof.Count == 0)
                            {
                                MessageBox.Show(string.Format("{0}: There are no records in {1} to Import. ", tb_path.Text, IMPORT_FILENAME));
                                return;
                            }

                            //  Populate the FlexGrid
                            csExists = fg_List.Styles.Add("Exists");
                            csExists.BackColor = Color.LightGray;

                            // Setting the count to 1 keeps only the header row and drops rows from
                            // an earlier pass; column 0 is hidden by the designer's ColumnInfo,
                            // and columns 1 to 5 are named here.
                            fg_List.Rows.Count = 1;
                            fg_List.Cols.Count = 6;

                            fg_List.Cols[1].Name = "Include";
                            fg_List.Cols[2].Name = "Name";
                            fg_List.Cols[3].Name = "City";
                            fg_List.Cols[4].Name = "State";
                            fg_List.Cols[5].Name = "BillType";
                            fg_List.Rows[0][1] = "Include";
                            fg_List.Rows[0][2] = "Name";
                            fg_List.Rows[0][3] = "City";
                            fg_List.Rows[0][4] = "State";
                            fg_List.Rows[0][5] = "Bill Type";
                            fg_List.Cols[1].DataType = typeof(System.Windows.Forms.CheckBox);
                            fg_List.ExtendLastCol = true;
                            foreach (INSURANCE ins in listof)
                            {
                                fg_List.Rows.Add();
                                // Rows.Count - 1 is the row just added, which keeps grid row n
                                // lined up with listof[n - 1].
                                fg_List.Rows[fg_List.Rows.Count - 1]["Name"] = ins.ins_name.Get();
                                fg_List.Rows[fg_List.Rows.Count - 1]["City"] = ins.ins_city.Get();
                                fg_List.Rows[fg_List.Rows.Count - 1]["State"] = ins.ins_state.Get();
                                fg_List.Rows[fg_List.Rows.Count - 1]["BillType"] = ins.ins_billtype.Get();

                                // Companies the helper reports as existing start unchecked with
                                // the grey style and status Exists, so step two skips them unless
                                // the user checks them.
                                if (helper.insuranceExists(ins))
                                {
                                    fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                                    ins.status = eStatus.Exists;
                                    C1.Win.C1FlexGrid.Row r = fg_List.Rows[fg_List.Rows.Count - 1];
                                    r.Style = csExists;

                                } else
                                {
                                    fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                                }
                                    
                            }
                            fg_List.AutoSizeCols();

                            tb_Instructions.Clear();
                            tb_Instructions.Text = "Step two is to tell us which Insurance Companies to Import";
                            tb_Instructions.Text = string.Format("{1}{0}By Default all Insurance Companies that are not duplicates are selected for Import.  You my un-check the 'Include' Checkbox to exclude a Comment", Environment.NewLine, tb_Instructions.Text);
                            tb_Instructions.Text = string.Format("{1}{0}    Companies that may already exist in xLab are not selected and appear in a gray background.", Environment.NewLine, tb_Instructions.Text);
                            tb_Instructions.Text = string.Format("{0}Press the Next Button when you have finished your selections to import.", tb_Instructions.Text);

                            gb_Step1.Visible = false;

                            gb_Step2.Location = new Point(21, 174);
                            gb_Step2.Visible = true;

                        }

                    }

                    break;
            }
        }


        /// <summary>
        /// Switches to the progress view and saves the selected records.
        /// </summary>
        private void btn_Step2Next_Click(object sender, EventArgs e)
        {
            gb_Step2.Visible = false;
            gb_Progress.Location = new Point(21, 174);
            gb_Progress.Visible = true;
            pb_Progress.Visible = true;
            tb_Instructions.Visible = false;

            // The range is 0 to the record count and each record adds one, so the bar ends full.
            // For 5 records, Value runs 1, 2, 3, 4, 5.
            pb_Progress.Maximum = listof.Count;
            pb_Progress.Minimum = 0;

            rtb_progress.Clear();

            foreach (INSURANCE i in listof)
            {
                pb_Progress.Value += 1;
                // Only records still New are saved; their status may have been flipped by the
                // Include check box.
                if (i.status == eStatus.New)
                {
                    helper.saveInsurance(i);
                    // Each save appends " - Saved", then the company name, then a newline, to the
                    // text already there.
                    rtb_progress.Text = string.Format("{0} - Saved{1}{2}", rtb_progress.Text, i.ins_name.Get(), Environment.NewLine);
                }

            }
            btn_Finish.Enabled = true;
            btn_Cancel.Visible = false;


        }

        /// <summary>
        /// A chosen folder replaces the path text; cancelling the dialog leaves it unchanged.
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


        #region  functions

        /// <summary>
        /// The folder is tested first, so a missing folder reports ERROR_FOLDER without looking for
        /// the file.
        /// </summary>
        private int validateFile()
        {
            if (!Directory.Exists(tb_path.Text))
            {
                return ERROR_FOLDER;
            }
            string fileSpec = string.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME);
            if (!File.Exists(fileSpec))
            {
                return ERROR_FILE;
            }

            return ERROR_OK;
        }


        #endregion

        /// <summary>
        /// Keeps status in step with the Include check box, so step two saves exactly the checked
        /// rows.
        /// </summary>
        private void fg_List_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            // Row 0 is the header and has no matching list entry.
            if (e.Row < 1)
            {
                return;
            }
            if (e.Col != fg_List.Cols.IndexOf("Include"))
            {
                return;
            }
            // Each check event flips the status once; since initial check states were set from
            // status, checked stays equal to New.
            if (listof[e.Row - 1].status == eStatus.New)
            {
                listof[e.Row - 1].status = eStatus.Exists;
            } else
            {
                listof[e.Row - 1].status = eStatus.New;
            }
        }

        private void fg_List_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            fg_List.AutoSizeCols();
        }


        #region  progress section
        /// <summary>
        /// Closes without the save having run, unless step two already completed.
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
        /// The page handler and reader are set up only after the user confirms the print dialog,
        /// and the reader takes the progress text as it stands at that moment.
        /// </summary>
        private void btn_Print_Click(object sender, EventArgs e)
        {
            PrintDialog pd = new PrintDialog();
            System.Drawing.Printing.PrintDocument documentToPrint = new System.Drawing.Printing.PrintDocument();
            pd.Document = documentToPrint;
            if (pd.ShowDialog() == DialogResult.OK)
            {
                documentToPrint.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(documentToPrint_PrintPage);
                printReader = new StringReader(rtb_progress.Text);
                documentToPrint.Print();
            }

        }

        /// <summary>
        /// Each call draws up to one page of lines from the shared reader, top to bottom inside the
        /// margins.
        /// </summary>
        private void documentToPrint_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            StringReader reader = printReader;
            float LinesPerPage = 0;
            float yPos = 0;
            int count = 0;
            float leftMargin = e.MarginBounds.Left;
            float topMargin = e.MarginBounds.Top;
            string line = null;

            //  Calculate the number of lines per page.
            Font PrintFont = rtb_progress.Font;
            SolidBrush PrintBrush = new SolidBrush(Color.Black);
            // Margin height divided by the font's line height. For example, 900 / 15 gives 60, so
            // at most 60 lines are drawn on this page.
            LinesPerPage = e.MarginBounds.Height / PrintFont.GetHeight(e.Graphics);

            while (count < LinesPerPage && ((line = reader.ReadLine()) != null))
            {
                // Line count times line height, offset by the top margin; the third line (count 2)
                // at height 15 sits 30 units down.
                yPos = topMargin + (count * PrintFont.GetHeight(e.Graphics));
                e.Graphics.DrawString(line, PrintFont, PrintBrush, leftMargin, yPos, new StringFormat());
                count += 1;
            }

            // Another page is requested only while unread lines remain.
            if (reader.Peek() != -1)
                e.HasMorePages = true;
            else
                e.HasMorePages = false;
            // A new brush is made for each page and released here.
            PrintBrush.Dispose();
        }





        #endregion




    }
}
