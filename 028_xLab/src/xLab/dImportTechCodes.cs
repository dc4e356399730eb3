/*
 * Runs a three-step wizard that imports user records from a pipe-delimited export file into the
 * user store. In Shown, the group and startup-screen combos are filled from helper queries, and
 * the same names are built into pipe lists for grid dropdowns. In step 1, the file in the chosen
 * folder is validated and parsed into listof, and fg_List is filled with one row per user. Edits
 * and check changes in the grid are written back into listof by row position. In step 2, every
 * user whose status is ACTIVE is saved, and the saved logins are listed in a log that can be
 * printed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using xLabShared;
using CommonLib;
using System.IO;

namespace xLab {
    public partial class dImportTechCodes : Form {
        /// <summary>
        /// Zero-based positions of fields within one pipe-split record line.
        /// </summary>
        private const int TECHCODE_PERMISSION = 2;
        private const int TECHCODE_LOGIN = 3;
        private const int TECHCODE_PASSWORD = 5;

        /// <summary>
        /// Result codes returned by validateFile and switched on in btn_Step1Next_Click.
        /// </summary>
        private const int ERROR_OK = 0;
        private const int ERROR_FOLDER = 1;
        private const int ERROR_FILE = 2;
        private const string IMPORT_FILENAME = "TechCodes.exp";
        
        /// <summary>
        /// Tables bound to the default combos; a combo's SelectedIndex is used directly as a row
        /// index into its table, so row order must match the combo order.
        /// </summary>
        private DataTable dtGroup;
        private DataTable dtStartup;
        private xLabShared.GlobalData globalData = xLabShared.GlobalData.Instance;

        private UserHelper helper;

        /// <summary>
        /// Chosen by the caller before showing the form; it sets the path label, and only "LabPak"
        /// goes past step 1.
        /// </summary>
        public string FileType { get; set; } = "LabPak";
        private string ftype = string.Empty;
        /// <summary>
        /// Pipe-joined names that become the grid's ComboList for the Group and StartUp columns.
        /// </summary>
        private string grouplist = string.Empty;
        private string startuplist = string.Empty;
        public bool success { get; set; }
        /// <summary>
        /// One entry per grid data row in the same order, so grid row r corresponds to listof[r -
        /// 1] because row 0 is the header.
        /// </summary>
        private List<xLabShared.User> listof;
        
        /// <summary>
        /// Grey row style marking users that readUser already finds.
        /// </summary>
        private C1.Win.C1FlexGrid.CellStyle csExists;


        /// <summary>
        /// Shared editor swapped into the grid for text columns so that a MaxLength can be applied
        /// per column.
        /// </summary>
        private TextBox fgTextBox = new TextBox();

        /// <summary>
        /// Holds the log text between print pages; set by btn_Print_Click before printing and read
        /// by documentToPrint_PrintPage.
        /// </summary>
        private StringReader printReader;


        
        public dImportTechCodes() {
            InitializeComponent();
        }

        /// <summary>
        /// Everything here runs each time the form is shown, so the tables, pipe lists and
        /// instruction text are rebuilt from the helpers at that point.
        /// </summary>
        private void dImportTechCodes_Shown(object sender, EventArgs e) {

            // set up title flags and variables  ftype string array of allowable files for import using browser

            switch (FileType) {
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

            helper = new UserHelper();
            dtGroup = new System.Data.DataTable();
            dtGroup.Columns.Add("Name", typeof(string));
            dtGroup.Columns.Add("ID", typeof(int));

            GroupHelper ghelper = new GroupHelper();
            xLabShared.ABList<CommonLib.Group> groups = new xLabShared.ABList<CommonLib.Group>();
            groups = ghelper.readGroupsAll();

            // Each group adds one name to grouplist and one row to dtGroup; for groups A, B and C
            // the list becomes "A|B|C".
            foreach (CommonLib.Group group in groups) {
                if (grouplist == string.Empty) {
                    grouplist = group.grp_name.Get();
                }
                else {
                    grouplist = string.Format("{0}|{1}", grouplist, group.grp_name.Get());
                }
                DataRow row = dtGroup.NewRow();
                row["Name"] = group.grp_name.Get();
                // DataTable column lookup by name ignores case when names are unique, so "id"
                // reaches the "ID" column added above.
                row["id"] = group.grp_id.Get();
                dtGroup.Rows.Add(row);
            }
            cb_DefaultGroup.DataSource = dtGroup;
            cb_DefaultGroup.DisplayMember = "Name";
            // No default is preselected; -1 is read in step 1 as "no default chosen".
            cb_DefaultGroup.SelectedIndex = (-1);

            // repeat for startup screens
            dtStartup = new System.Data.DataTable();
            dtStartup.Columns.Add("Name", typeof(string));
            dtStartup.Columns.Add("id", typeof(int));

            MainMenuHelper mhelper = new MainMenuHelper();
            List<MainMenuItem> menus = new List<MainMenuItem>();
            menus = mhelper.getStartUpMenus();

            // Same pattern as the groups: pipe list for the grid dropdown plus a Name/id row for
            // the combo.
            foreach (MainMenuItem menu in menus) {
                if (startuplist == string.Empty) {
                    startuplist = menu.m_Text.Get();
                }
                else {
                    startuplist = string.Format("{0}|{1}", startuplist, menu.m_Text.Get());
                }
                DataRow row = dtStartup.NewRow();
                row["Name"] = menu.m_Text.Get();
                row["id"] = menu.m_ID.Get();
                dtStartup.Rows.Add(row);
            }

            cb_DefaultStartup.DataSource = dtStartup;
            cb_DefaultStartup.DisplayMember = "Name";
            cb_DefaultStartup.SelectedIndex = -1;

            // complete GUI setup
            gb_Step2.Visible = false;
            gb_Progress.Visible = false;
            pb_Progress.Visible = false;
            tb_Instructions.Text = "Step one is to tell us where to find the LabPakExport folder.";
            // Each Format call appends a new line to the text already there, building three lines.
            tb_Instructions.Text = string.Format("{1}{0}You may enter the complete path in the field provided below or", Environment.NewLine, tb_Instructions.Text);
            tb_Instructions.Text = string.Format("{1}{0}Browse using the Browse Button.  Click on Next to continue", Environment.NewLine, tb_Instructions.Text);
            gb_Instructions.Visible = true;

            gb_Step1.Location = new Point(21, 174);
            gb_Step1.Visible = true;
            // A path remembered in the shared GlobalData from an earlier import is offered again.
            if (globalData.importPath != string.Empty) {
                tb_path.Text = globalData.importPath;
            }

            
            
        }

        private void btn_Exportcsv_Click(object sender, EventArgs e) {
            exportList();
        }

        /// <summary>
        /// Writes the grid rows to LabPakUsers.csv in the import folder, deleting any existing file
        /// first; if the delete fails, a message is shown and nothing is written.
        /// </summary>
        private void exportList() {
            string fname = tb_path.Text + "\\LabPakUsers.csv";
            if(File.Exists(fname)){
                try {
                    File.Delete(fname);
                }
                catch(Exception ex) {
                    MessageBox.Show("Cannot delete old file: " + ex.Message);
                    return;
                }
            }
            TextWriter t = new StreamWriter(fname);

            // Seven header names; each data line below starts with a comma, so its first field is
            // empty and the six cell values follow.
            string line = "Keep,LabPak Login,User Group, Startup Screen, First Name, Last Name, Code on Report";
            t.WriteLine(line);

            foreach(C1.Win.C1FlexGrid.Row r in fg_List.Rows){
                // Row 0 is the grid's header row.
                if(r.Index == 0){
                    continue;
                }
                line = string.Empty;
                line = line + "," + null2space(r["Login"]) + "," + null2space(r["Group"]) + "," + null2space(r["StartUp"]) + "," + 
                    null2space(r["First"]) + "," + null2space(r["Last"]) + "," + null2space(r["Code"]);
                t.WriteLine(line);
            }
            t.Close();

        }

        /// <summary>
        /// Turns null cells into empty strings so the concatenation above writes empty fields.
        /// </summary>
        private string null2space(object item){
            if(item==null){
                return "";
            }
            return item.ToString();
        }
        private void btn_Step1Next_Click(object sender, EventArgs e) {

            // A missing folder is reported before a missing file, and either stops the step.
            switch (validateFile()) {
                case ERROR_FOLDER: // folder not found
                    MessageBox.Show(string.Format("{0} cannot be found, check your entry", tb_path.Text));
                    return;
                case ERROR_FILE:  // labpakimport.exp not found
                    MessageBox.Show(string.Format("{0} has been found but the required file: {1} is missing", tb_path.Text, IMPORT_FILENAME));
                    return;
                default:
                    // The path is saved before parsing, so it is remembered even if the file later
                    // fails to parse.
                    globalData.importPath = tb_path.Text;

                    string[] fields;
                    string[] lines;
                    string line = string.Empty;
                    // For any other FileType, the step ends here without building the grid.
                    if (FileType != "LabPak") {
                        return;
                    }
                    try {
                        lines = File.ReadAllLines(string.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME));
                    }
                    catch (System.Exception ex) {
                        MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}", tb_path.Text, IMPORT_FILENAME, Environment.NewLine, ex.Message));
                        return;
                        
                    }                    
                    // The first line must have at least four fields, and field 3 must read SPECIES
                    // in any case, or the file is rejected.
                    fields = lines.Length > 0 ? lines[0].Split('|') : new string[0];
                    if (fields.Length <= 3 || fields[3].ToUpper() != "SPECIES") {
                        MessageBox.Show(string.Format("{0}: The contents of {1} are not valid. ", tb_path.Text, IMPORT_FILENAME));
                        return;
                    }

                    // The list is rebuilt on each click, so pressing Next again replaces any
                    // earlier parse.
                    listof = new List<xLabShared.User>();  // xLabShared.User for importing
                    foreach (string l in lines) {
                        fields = l.Split('|');
                        // MSH lines are headers and are skipped. Lines with fewer than six
                        // pipe-separated fields are skipped too, because index 5 is read.
                        if (fields.Length <= TECHCODE_PASSWORD || fields[0] == "MSH") {
                            continue;  //1st row is the header
                        }
                        xLabShared.User u = new xLabShared.User();
                        // The login field is also used as the user's code; the code can later be
                        // edited in the grid.
                        u.ULogin.Set(fields[TECHCODE_LOGIN]);
                        u.ucode.Set(fields[TECHCODE_LOGIN]);
                        u.UPassword.Set(fields[TECHCODE_PASSWORD]);

                        // Defaults picked in the combos are copied to every parsed user as ids,
                        // using the combo index as the table row.
                        if (cb_DefaultGroup.SelectedIndex != -1) {
                            u.ugroup.Set(dtGroup.Rows[cb_DefaultGroup.SelectedIndex]["id"]);
                        }
                        if (cb_DefaultStartup.SelectedIndex != -1) {
                            u.ustartup.Set(dtStartup.Rows[cb_DefaultStartup.SelectedIndex]["id"]);
                        }

                        // Users start as UNKNOWN; only ACTIVE users are saved in step 2.
                        u.status = UserStatus.UNKNOWN;
                        listof.Add(u);  // add to list
                    } // end of foreach (string l in lines)

                    // A file with only MSH or short lines gives an empty list and stops here.
                    if (listof.Count == 0) {
                        MessageBox.Show(string.Format("{0}: There are no records in {1} to Import. ", tb_path.Text, IMPORT_FILENAME));
                        return;
                    }

                    csExists = fg_List.Styles.Add("Exists");
                    csExists.BackColor = System.Drawing.Color.LightGray;
                    // Setting the count to 1 clears earlier data rows but keeps the header; column
                    // 0 is hidden by the designer's ColumnInfo, so columns 1 to 8 carry the named
                    // fields.
                    fg_List.Rows.Count = 1;
                    fg_List.Cols.Count = 9;// one for select check box
                    fg_List.Cols[1].Name = "Include";
                    fg_List.Cols[2].Name = "Login";
                    fg_List.Cols[3].Name = "Pw";
                    fg_List.Cols[4].Name = "Group";
                    fg_List.Cols[5].Name = "StartUp";
                    fg_List.Cols[6].Name = "First";
                    fg_List.Cols[7].Name = "Last";
                    fg_List.Cols[8].Name = "Code";
                    
                    fg_List.Rows[0][1] = "Include";
                    fg_List.Rows[0][2] = "Login";
                    fg_List.Rows[0][3] = "Password";
                    fg_List.Rows[0][4] = "Group";
                    fg_List.Rows[0][5] = "Start Up Screen";
                    fg_List.Rows[0][6] = "First";
                    fg_List.Rows[0][7] = "Last";
                    fg_List.Rows[0][8] = "Report";


                    // These columns show dropdowns of the names collected in Shown.
                    fg_List.Cols[4].ComboList = grouplist;
                    fg_List.Cols[5].ComboList = startuplist;
                    
                    fg_List.Cols[1].DataType = typeof(CheckBox);
                    fg_List.ExtendLastCol = true;
                    fg_List.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;

                    // Rows are added in list order, which keeps the grid row to listof index
                    // mapping.
                    foreach (xLabShared.User cu in listof) {
                        fg_List.Rows.Add();
                        fg_List.Rows[fg_List.Rows.Count - 1]["Login"] = cu.ULogin.Get();
                        fg_List.Rows[fg_List.Rows.Count - 1]["Pw"] = cu.UPassword.Get();
                        fg_List.Rows[fg_List.Rows.Count - 1]["Code"] = cu.ucode.Get();
                        // if already there grey out row
                        xLabShared.User tcu = helper.readUser(cu.ucode.Get());
                        if (tcu != null) {
                            fg_List.Rows[fg_List.Rows.Count - 1].Style = csExists;
                            fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Unchecked); 
                        }
                        else {
                            if (cb_DefaultGroup.SelectedIndex != -1) {
                                fg_List.Rows[fg_List.Rows.Count - 1]["Group"] = dtGroup.Rows[cb_DefaultGroup.SelectedIndex][0];
                            }
                            if (cb_DefaultStartup.SelectedIndex != -1) {
                                fg_List.Rows[fg_List.Rows.Count - 1]["StartUp"] = dtStartup.Rows[cb_DefaultStartup.SelectedIndex][0];
                            }

                            // A new user is checked only when both defaults are chosen and a
                            // password is present; otherwise it stays unchecked and UNKNOWN.
                            if (cb_DefaultGroup.SelectedIndex == -1 ||
                                cb_DefaultStartup.SelectedIndex == -1 ||
                                cu.UPassword.Get() == string.Empty) {
                                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Unchecked);
                            }
                            else {
                                fg_List.SetCellCheck(fg_List.Rows.Count - 1, fg_List.Cols.IndexOf("Include"), C1.Win.C1FlexGrid.CheckEnum.Checked);
                                // The new row's index is Rows.Count - 1, so its list index is
                                // Rows.Count - 2; after the third user row is added, Rows.Count is
                                // 4 and listof[2] becomes ACTIVE.
                                listof[fg_List.Rows.Count - 2].status = xLabShared.UserStatus.ACTIVE;
                            }
                        }
                    }
                    fg_List.AutoSizeCols();
                    tb_Instructions.Clear();
                    tb_Instructions.Text = "Step two:  xLab Users contain more fields that were available in your LabPak including a full name, Access Control by Group and what screen to display after Login ";
                    tb_Instructions.Text = string.Format("{1}{0}You will need to select at least the Group and Startup Screen  using the Drop Downs for each user before it can be imported", Environment.NewLine, tb_Instructions.Text);
                    tb_Instructions.Text = string.Format("{1}{0}You may also enter the full user name or you can do it later.", Environment.NewLine, tb_Instructions.Text);
                    tb_Instructions.Text = string.Format("{0}Press the Next Button when you have finished your selections to import.", tb_Instructions.Text);
                    
                    gb_Step1.Visible = false;
                    gb_Step2.Location = new Point(21, 174);
                    gb_Step2.Visible = true;

                    break;
            } // end of switch (validateFile())
            

        }

        /// <summary>
        /// Hides step 2, shows the progress panel, and saves the selected users one by one.
        /// </summary>
        private void btn_Step2Next_Click(object sender, EventArgs e) {
            gb_Step2.Visible = false;
            tb_Instructions.Visible = false;
            gb_Progress.Location = new System.Drawing.Point(21, 174);
            gb_Progress.Visible = true;
            pb_Progress.Visible = true;
            gb_Progress.BringToFront();
            // The bar advances once per listed user, saved or not, so it ends exactly at Maximum.
            pb_Progress.Maximum = listof.Count;
            pb_Progress.Minimum = 0;

            rtb_progress.Clear();

            foreach (xLabShared.User u in listof) {
                pb_Progress.Value += 1;
                // Only ACTIVE users are written, and each saved login is appended to the log on
                // its own line.
                if (u.status == xLabShared.UserStatus.ACTIVE && u.status == xLabShared.UserStatus.ACTIVE) {
                    helper.writeUser(u);
                    rtb_progress.Text = string.Format("{0} - Saved{1}{2}", rtb_progress.Text, u.ULogin.Get(), Environment.NewLine);
                }
            }
            // Finish becomes available only after the loop; Cancel is hidden, so the form is
            // closed through Finish.
            btn_Finish.Enabled = true;
            btn_Cancel.Visible = false;

        }

        /// <summary>
        /// Toggles the matching user's status on each check change in the Include column, flipping
        /// between ACTIVE and UNKNOWN rather than reading the new check state.
        /// </summary>
        private void fg_List_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
            if (e.Row < 1) {
                return;
            }
            if (e.Col != fg_List.Cols.IndexOf("Include")) {
                return;
            }
            // Grid row e.Row maps to listof[e.Row - 1] because row 0 is the header.
            if (listof[(e.Row - 1)].status == xLabShared.UserStatus.ACTIVE) {
                listof[(e.Row - 1)].status = xLabShared.UserStatus.UNKNOWN;
            }
            else {
                listof[(e.Row - 1)].status = xLabShared.UserStatus.ACTIVE;
            }
        }

        /// <summary>
        /// Copies an edited cell back into the matching listof entry; Group and StartUp names are
        /// turned into ids through the combo tables.
        /// </summary>
        private void fg_List_CellChanged(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
            if (e.Row < 1) {
                return;
            }
            if (e.Col == fg_List.Cols.IndexOf("Group")) {
                DataRow[] rows;
                // Single quotes are doubled for the Select filter, so a name O'Neil becomes
                // Name='O''Neil'; if no row matches, the user's id is left unchanged.
                rows = dtGroup.Select(string.Format("Name='{0}'", fg_List.Rows[e.Row][e.Col].ToString().Replace("'", "''")));
                if (rows.Length != 0) {
                    listof[e.Row - 1].ugroup.Set(rows[0]["id"]);
                }
            }
            if (e.Col == fg_List.Cols.IndexOf("StartUp")) {
                DataRow[] rows;
                rows = dtStartup.Select(string.Format("Name='{0}'", fg_List.Rows[e.Row][e.Col].ToString().Replace("'", "''")));
                if (rows.Length != 0) {
                    listof[e.Row - 1].ustartup.Set(rows[0]["id"]);
                }
            }
            if (e.Col == fg_List.Cols.IndexOf("First")) {
                listof[e.Row - 1].UFname.Set(fg_List.Rows[e.Row][e.Col].ToString());
            }
            if (e.Col == fg_List.Cols.IndexOf("Last")) {
                listof[e.Row - 1].ULname.Set(fg_List.Rows[e.Row][e.Col].ToString());
            }
            if (e.Col == fg_List.Cols.IndexOf("Code")) {
                listof[e.Row - 1].ucode.Set(fg_List.Rows[e.Row][e.Col].ToString());
            }
            // Columns are resized after each change so edited text stays visible.
            fg_List.AutoSizeCols();

        }

        /// <summary>
        /// An edit of the Include cell is cancelled while the row's Group or StartUp cell is still
        /// null.
        /// </summary>
        private void fg_List_ValidateEdit(object sender, C1.Win.C1FlexGrid.ValidateEditEventArgs e) {
            if (e.Col == fg_List.Cols.IndexOf("Include")) {
                if (fg_List.Rows[e.Row][fg_List.Cols.IndexOf("Group")] == null || fg_List.Rows[e.Row][fg_List.Cols.IndexOf("StartUp")] == null) {
                    e.Cancel = true;
                    return;
                }
            }
        }

        private void fg_List_AfterEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
            if (e.Col == fg_List.Cols.IndexOf("Code")) {
                return;
            }
        }

        /// <summary>
        /// Puts the chosen folder into the path box; Cancel leaves the box unchanged.
        /// </summary>
        private void btn_Browse_Click(object sender, EventArgs e) {
            fdb.Description = "Folder containing the Import Files";
            fdb.ShowNewFolderButton = false;
            if (fdb.ShowDialog() == DialogResult.OK) {
                tb_path.Text = fdb.SelectedPath;
            }
        }


        /// <summary>
        /// Checks that the folder exists, then that it contains IMPORT_FILENAME; for an existing
        /// folder without the file, ERROR_FILE is returned.
        /// </summary>
        private int validateFile() {
            if (!Directory.Exists(tb_path.Text)) {
                return ERROR_FOLDER;  //folder not found
            }
            string fname = string.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME);
            if (!File.Exists(fname)) {
                return ERROR_FILE;  //file import not found
            }
            return ERROR_OK;
        }


        /// <summary>
        /// success tells the caller which button closed the form.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e) {
            success = false;
            this.Close();
        }

        private void btn_Finish_Click(object sender, EventArgs e) {
            success = true;
            this.Close();
        }

        /// <summary>
        /// Prints the progress log; printReader is set before Print so that each PrintPage call
        /// continues reading where the previous page stopped.
        /// </summary>
        private void btn_Print_Click(object sender, EventArgs e) {
            PrintDialog prtDlg = new PrintDialog();
            System.Drawing.Printing.PrintDocument pDoc = new System.Drawing.Printing.PrintDocument();
            prtDlg.Document = pDoc;
            if (prtDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                pDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.documentToPrint_PrintPage);
                printReader = new StringReader(rtb_progress.Text);
                pDoc.Print();
            }
        }

        /// <summary>
        /// Prints one page of the log and sets HasMorePages so the print engine calls it again for
        /// the rest.
        /// </summary>
        private void documentToPrint_PrintPage(object sender,
            System.Drawing.Printing.PrintPageEventArgs e) {

            StringReader reader = printReader;
            float linesPerPage = 0;
            float yPosition = 0;
            int count = 0;
            float leftMargin = e.MarginBounds.Left;
            float topMargin = e.MarginBounds.Top;
            string line = null;

            Font printFont = rtb_progress.Font;
            System.Drawing.SolidBrush myBrush = new System.Drawing.SolidBrush(Color.Black);

            // Calculate the number of lines per page.
            linesPerPage = e.MarginBounds.Height / printFont.GetHeight(e.Graphics);


            // Iterate over the file, printing each line.
            while (count < linesPerPage &&
               ((line = reader.ReadLine()) != null)) {
                // Line n of the page is drawn n line heights below the top margin.
                yPosition = topMargin + (count *
                   printFont.GetHeight(e.Graphics));
                e.Graphics.DrawString(line, printFont, myBrush, leftMargin,
                   yPosition, new StringFormat());
                count++;
            }

            // If more lines exist, print another page.
            if (line != null) {
                e.HasMorePages = true;
            }
            else {
                e.HasMorePages = false;
            }

            // Only the brush created here is disposed; the font belongs to the text box.
            myBrush.Dispose();
        }

        /// <summary>
        /// Limits the length of the shared text editor: 4 characters for Code, and 30 for First and
        /// Last.
        /// </summary>
        private void fg_List_SetupEditor(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
            if (fg_List.Cols[e.Col].Name == "Code") {
                fgTextBox.MaxLength = 4;
                return;
            }
            if (e.Col == fg_List.Cols.IndexOf("First") || e.Col == fg_List.Cols.IndexOf("Last")) {
                fgTextBox.MaxLength = 30;
                return;
            }
        }

        /// <summary>
        /// Makes the grid use fgTextBox for Code, First and Last, so the MaxLength set in
        /// SetupEditor applies to those cells.
        /// </summary>
        private void fg_List_StartEdit(object sender, C1.Win.C1FlexGrid.RowColEventArgs e) {
            if (e.Col == fg_List.Cols.IndexOf("Code") || 
                e.Col == fg_List.Cols.IndexOf("First") ||
                e.Col == fg_List.Cols.IndexOf("Last")) {
                fg_List.Editor = fgTextBox;
            }

        }

    }
}
