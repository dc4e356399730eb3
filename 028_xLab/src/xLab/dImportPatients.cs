/*
 * Runs a three-panel import wizard for patient demographics from an export folder: Step 1 takes
 * the folder, Step 2 lists the parsed patients in a grid, and the progress panel reports each
 * save. Step 1's Next checks the folder, the file and its header line, parses every other line
 * into a PatientDto in listof, and fills the grid with one row per list entry in the same order.
 * Step 2's Next walks the grid rows and saves the patient of each ticked row, so grid row r must
 * match listof[r - 1]. The three panels share one location and only one is visible at a time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using xLab.Common;
using xLab.Enums;
using prineTia.Framework;
using xLabShared;

namespace xLab
{
    /// <summary>
    /// Imports patient demographics from a LabPak export in the steps of the other LabPak imports
    /// (dImportRace, dImportInsurance, ...): step 1 takes the export folder, which must hold
    /// Patients.exp with PATIENTS in the fourth field of its MSH header; step 2 lists its
    /// patients, one PID record each (read as dImportHL7.FromPid reads one), those whose MRN is
    /// already in xLab unticked on gray; Next saves the ticked ones through PatientModel, as the
    /// order entry saves a patient (an MRN already there is updated, never added twice), and
    /// Finish reports success.
    /// </summary>
    public class dImportPatients : Form
    {
        /// <summary>
        /// Looked for directly inside the folder typed or browsed in Step 1.
        /// </summary>
        private const string IMPORT_FILENAME = "Patients.exp";

        /// <summary>
        /// Shared instance whose importPath both seeds tb_path at construction and keeps the last
        /// folder that held the file.
        /// </summary>
        private GlobalData globalData = GlobalData.Instance;
        /// <summary>
        /// Null before Step 1 and rebuilt on each successful Step 1 Next; Step 2 Next reads it by
        /// grid row.
        /// </summary>
        private List<PatientDto> listof;

        private Label label2;
        private GroupBox gb_Instructions;
        private TextBox tb_Instructions;
        private GroupBox gb_Step1;
        private Label lbl_path;
        private TextBox tb_path;
        private Button btn_Browse;
        private Button btn_Step1Next;
        private GroupBox gb_Step2;
        private C1FlexGrid fg_List;
        private Button btn_Step2Next;
        private GroupBox gb_Progress;
        private RichTextBox rtb_progress;
        private Button btn_Finish;
        private Button btn_Cancel;

        public string FileType { get; set; } = "LabPak";
        /// <summary>
        /// False unless the form was closed with Finish.
        /// </summary>
        public bool success { get; set; }

        public dImportPatients()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.label2 = new Label();
            this.gb_Instructions = new GroupBox();
            this.tb_Instructions = new TextBox();
            this.gb_Step1 = new GroupBox();
            this.lbl_path = new Label();
            this.tb_path = new TextBox();
            this.btn_Browse = new Button();
            this.btn_Step1Next = new Button();
            this.gb_Step2 = new GroupBox();
            this.fg_List = new C1FlexGrid();
            this.btn_Step2Next = new Button();
            this.gb_Progress = new GroupBox();
            this.rtb_progress = new RichTextBox();
            this.btn_Finish = new Button();
            this.btn_Cancel = new Button();
            this.SuspendLayout();
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Verdana", 9.75F, FontStyle.Bold);
            this.label2.ForeColor = Color.FromArgb(255, 102, 0);
            this.label2.Location = new Point(1, 9);
            this.label2.Name = "label2";
            this.label2.Text = "Patient Demographics File Import";
            this.gb_Instructions.Controls.Add(this.tb_Instructions);
            this.gb_Instructions.Location = new Point(4, 42);
            this.gb_Instructions.Name = "gb_Instructions";
            this.gb_Instructions.Size = new Size(752, 118);
            this.gb_Instructions.Text = "Instructions";
            this.tb_Instructions.BackColor = SystemColors.ControlLightLight;
            this.tb_Instructions.Location = new Point(17, 19);
            this.tb_Instructions.Multiline = true;
            this.tb_Instructions.Name = "tb_Instructions";
            this.tb_Instructions.ReadOnly = true;
            this.tb_Instructions.Size = new Size(718, 93);
            this.tb_Instructions.Text = "Step one is to tell us where to find the LabPakExport folder." + Environment.NewLine
                + "You may enter the complete path in the field provided below or" + Environment.NewLine
                + "Browse using the Browse Button.  Click on Next to continue";
            this.gb_Step1.Controls.Add(this.lbl_path);
            this.gb_Step1.Controls.Add(this.tb_path);
            this.gb_Step1.Controls.Add(this.btn_Browse);
            this.gb_Step1.Controls.Add(this.btn_Step1Next);
            this.gb_Step1.Location = new Point(21, 174);
            this.gb_Step1.Name = "gb_Step1";
            this.gb_Step1.Size = new Size(708, 103);
            this.gb_Step1.Text = "Step 1";
            this.lbl_path.AutoSize = true;
            this.lbl_path.Location = new Point(28, 31);
            this.lbl_path.Name = "lbl_path";
            this.lbl_path.Text = "LabPak Import File";
            this.tb_path.Location = new Point(237, 28);
            this.tb_path.Name = "tb_path";
            this.tb_path.Size = new Size(352, 20);
            this.tb_path.Text = globalData.importPath;
            this.btn_Browse.Location = new Point(612, 26);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.Click += new EventHandler(this.btn_Browse_Click);
            this.btn_Step1Next.Location = new Point(612, 67);
            this.btn_Step1Next.Name = "btn_Step1Next";
            this.btn_Step1Next.Text = "Next";
            this.btn_Step1Next.Click += new EventHandler(this.btn_Step1Next_Click);
            this.gb_Step2.Controls.Add(this.fg_List);
            this.gb_Step2.Controls.Add(this.btn_Step2Next);
            this.gb_Step2.Location = new Point(21, 174);
            this.gb_Step2.Name = "gb_Step2";
            this.gb_Step2.Size = new Size(735, 436);
            this.gb_Step2.Text = "Step 2 Review";
            this.gb_Step2.Visible = false;
            this.fg_List.Location = new Point(6, 31);
            this.fg_List.Name = "fg_List";
            this.fg_List.Size = new Size(702, 345);
            this.btn_Step2Next.Location = new Point(374, 384);
            this.btn_Step2Next.Name = "btn_Step2Next";
            this.btn_Step2Next.Text = "Next";
            this.btn_Step2Next.Click += new EventHandler(this.btn_Step2Next_Click);
            this.gb_Progress.Controls.Add(this.rtb_progress);
            this.gb_Progress.Controls.Add(this.btn_Finish);
            this.gb_Progress.Location = new Point(21, 174);
            this.gb_Progress.Name = "gb_Progress";
            this.gb_Progress.Size = new Size(446, 332);
            this.gb_Progress.Text = "Import Progress";
            this.gb_Progress.Visible = false;
            this.rtb_progress.Location = new Point(17, 19);
            this.rtb_progress.Name = "rtb_progress";
            this.rtb_progress.Size = new Size(410, 226);
            this.btn_Finish.Location = new Point(319, 286);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Text = "Finish";
            this.btn_Finish.Click += new EventHandler(this.btn_Close_Click);
            this.btn_Cancel.Location = new Point(681, 620);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new EventHandler(this.btn_Close_Click);
            this.ClientSize = new Size(768, 655);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gb_Instructions);
            this.Controls.Add(this.gb_Step1);
            this.Controls.Add(this.gb_Step2);
            this.Controls.Add(this.gb_Progress);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "dImportPatients";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import LabPak Demographics";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btn_Step1Next_Click(object sender, EventArgs e)
        {
            string file = string.Format("{0}\\{1}", tb_path.Text, IMPORT_FILENAME);
            // The folder is checked before the file so the message can tell a missing folder from
            // a missing file.
            if (!Directory.Exists(tb_path.Text))
            {
                MessageBox.Show(string.Format("{0} cannot be found, check your entry", tb_path.Text));
                return;
            }
            if (!File.Exists(file))
            {
                MessageBox.Show(string.Format("{0} has been found but the required file: {1} is missing", tb_path.Text, IMPORT_FILENAME));
                return;
            }
            // Remembered as soon as the file is found, even if its contents then fail, so the next
            // import opens on this folder.
            globalData.importPath = tb_path.Text;
            string[] lines;
            try
            {
                lines = File.ReadAllLines(file);
            }
            catch (Exception ex)
            {
                MessageBox.Show(string.Format("{0}: Error reading file: {1}{2}{3}", tb_path.Text, IMPORT_FILENAME, Environment.NewLine, ex.Message));
                return;
            }
            // The first line must be a header whose fourth '|'-separated field is PATIENTS in any
            // case; "MSH|a|b|Patients" passes with index 3 "Patients", while a three-field header
            // fails on the length test before index 3 is read.
            if (lines.Length == 0 || lines[0].Split('|').Length <= 3 || lines[0].Split('|')[3].ToUpper() != "PATIENTS")
            {
                MessageBox.Show(string.Format("{0}: The contents of {1} are not valid. ", tb_path.Text, IMPORT_FILENAME));
                return;
            }
            listof = new List<PatientDto>();
            // Header lines are skipped wherever they occur; every other line goes to FromPid as
            // its split fields, one patient each.
            foreach (string line in lines)
            {
                string[] chars = line.Split('|');
                if (chars[0] == "MSH")
                {
                    continue;
                }
                listof.Add(dImportHL7.FromPid(chars));
            }
            if (listof.Count == 0)
            {
                MessageBox.Show(string.Format("{0}: There are no records in {1} to Import. ", tb_path.Text, IMPORT_FILENAME));
                return;
            }

            CellStyle csExists = fg_List.Styles.Add("Exists");
            csExists.BackColor = Color.LightGray;
            // Rows.Count 1 keeps only the header row; Cols.Count 5 gives hidden column 0 plus the
            // named columns 1 to 4 titled below.
            fg_List.Rows.Count = 1;
            fg_List.Cols.Count = 5;
            string[] columns = { "Include", "MRN", "Name", "DOB" };
            for (int c = 1; c < 5; c++)
            {
                fg_List.Cols[c].Name = columns[c - 1];
                fg_List.Rows[0][c] = columns[c - 1];
            }
            fg_List.Cols[0].Visible = false;
            fg_List.Cols[1].DataType = typeof(CheckBox);
            fg_List.ExtendLastCol = true;
            // New MRNs start ticked; existing ones start unticked on the gray style and are saved
            // only if the user ticks them.
            foreach (PatientDto patient in listof)
            {
                Row r = fg_List.Rows.Add();
                r["MRN"] = patient.pt_mrn;
                r["Name"] = patient.FullName;
                r["DOB"] = patient.pt_dob.ToDate(QSCommonEnv.DateTimeFormat);
                // A patient already on file is updated if ticked, never added a second time.
                if (PatientModel.MrnExists(patient.pt_mrn))
                {
                    patient.status = eStatus.Existing;
                    fg_List.SetCellCheck(r.Index, 1, CheckEnum.Unchecked);
                    r.Style = csExists;
                }
                else
                {
                    fg_List.SetCellCheck(r.Index, 1, CheckEnum.Checked);
                }
            }
            fg_List.AutoSizeCols();
            tb_Instructions.Text = "Step two is to tell us which Patients to Import" + Environment.NewLine
                + "By Default all Patients that are not duplicates are selected for Import.  You may un-check the 'Include' Checkbox to exclude a Patient" + Environment.NewLine
                + "    Patients whose MRN already exists in xLab are not selected and appear in a gray background." + Environment.NewLine
                + "Press the Next Button when you have finished your selections to import.";
            gb_Step1.Visible = false;
            gb_Step2.Visible = true;
        }

        private void btn_Step2Next_Click(object sender, EventArgs e)
        {
            gb_Step2.Visible = false;
            gb_Progress.Visible = true;
            tb_Instructions.Visible = false;
            rtb_progress.Clear();
            // Row 0 is the header, so row r maps to listof[r - 1]; each ticked row adds a line
            // such as "<MRN> - Saved <full name>", or "Not saved" when InsertOrUpdate returns
            // false.
            for (int r = 1; r < fg_List.Rows.Count; r++)
            {
                if (fg_List.GetCellCheck(r, 1) != CheckEnum.Checked)
                {
                    continue;
                }
                PatientDto patient = listof[r - 1];
                rtb_progress.AppendText(string.Format("{0} - {1} {2}{3}", patient.pt_mrn,
                    PatientModel.InsertOrUpdate(patient, false) ? "Saved" : "Not saved", patient.FullName, Environment.NewLine));
            }
            // With Cancel hidden, Finish is the only way out and it reports success.
            btn_Cancel.Visible = false;
        }

        private void btn_Browse_Click(object sender, EventArgs e) => dImportHL7.Browse(tb_path);

        /// <summary>Cancel and Finish close the wizard; only Finish, shown once the patients are saved, reports success.</summary>
        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Closing with the window's close box skips this handler, leaving success false.
            success = sender == btn_Finish;
            Close();
        }
    }
}
