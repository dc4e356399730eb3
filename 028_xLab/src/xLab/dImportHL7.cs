using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
    /// <summary>
    /// Imports the .hl7 files of a folder that hold ORM^O01 orders, in the layout xLab writes to a
    /// reference lab (xHL7Helper.RenderHL7Orders): a PID per patient, then per sample an
    /// ORC|NW|accession and one OBR per test (2 placer sample, 4 code^name, 6 ordered, 7 collected).
    /// Each sample becomes, as the order entry saves one, the patient (found by MRN, or new), a new
    /// visit (its guarantor's zip empty, not null: the order entry's masked box takes no null) and
    /// the sample with its orders. A file that cannot be read, an accession already in use and a
    /// test code that is not defined are reported in the list and skipped.
    /// </summary>
    public class dImportHL7 : Form
    {
        private Label lbl_path;
        private TextBox tb_path;
        private Button btn_Browse;
        private Button btn_Import;
        private RichTextBox rtb_progress;
        private Button btn_Close;

        public dImportHL7()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.lbl_path = new Label();
            this.tb_path = new TextBox();
            this.btn_Browse = new Button();
            this.btn_Import = new Button();
            this.rtb_progress = new RichTextBox();
            this.btn_Close = new Button();
            this.SuspendLayout();
            this.lbl_path.AutoSize = true;
            this.lbl_path.Location = new System.Drawing.Point(12, 15);
            this.lbl_path.Name = "lbl_path";
            this.lbl_path.Text = "Folder of the HL7 Files";
            this.tb_path.Location = new System.Drawing.Point(140, 12);
            this.tb_path.Name = "tb_path";
            this.tb_path.Size = new System.Drawing.Size(352, 20);
            this.btn_Browse.Location = new System.Drawing.Point(498, 10);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.Click += new EventHandler(this.btn_Browse_Click);
            this.btn_Import.Location = new System.Drawing.Point(579, 10);
            this.btn_Import.Name = "btn_Import";
            this.btn_Import.Text = "Import";
            this.btn_Import.Click += new EventHandler(this.btn_Import_Click);
            this.rtb_progress.Location = new System.Drawing.Point(12, 42);
            this.rtb_progress.Name = "rtb_progress";
            this.rtb_progress.ReadOnly = true;
            this.rtb_progress.Size = new System.Drawing.Size(642, 260);
            this.btn_Close.Location = new System.Drawing.Point(579, 312);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Text = "Close";
            this.btn_Close.Click += new EventHandler(this.btn_Close_Click);
            this.ClientSize = new System.Drawing.Size(666, 347);
            this.Controls.Add(this.lbl_path);
            this.Controls.Add(this.tb_path);
            this.Controls.Add(this.btn_Browse);
            this.Controls.Add(this.btn_Import);
            this.Controls.Add(this.rtb_progress);
            this.Controls.Add(this.btn_Close);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "dImportHL7";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import HL7 Files";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void btn_Browse_Click(object sender, EventArgs e) => Browse(tb_path);

        /// <summary>Browse of a folder of import files: the folder chosen goes into the path box.</summary>
        internal static void Browse(TextBox path_)
        {
            using (var fbd = new FolderBrowserDialog { Description = "Folder containing the Import Files", ShowNewFolderButton = false })
                if (fbd.ShowDialog() == DialogResult.OK)
                    path_.Text = fbd.SelectedPath;
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btn_Import_Click(object sender, EventArgs e)
        {
            if (!Directory.Exists(tb_path.Text))
            {
                MessageBox.Show(string.Format("{0} cannot be found, check your entry", tb_path.Text));
                return;
            }
            rtb_progress.Clear();
            Cursor.Current = Cursors.WaitCursor;
            foreach (string file in Directory.GetFiles(tb_path.Text, "*.hl7"))
            {
                string name = Path.GetFileName(file);
                try
                {
                    string[] segments = File.ReadAllText(file).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (segments.Length == 0 || Field(segments[0].Split('|'), 8) != "ORM^O01")
                    {
                        Log("{0}: not an ORM^O01 order file, skipped", name);
                        continue;
                    }
                    PatientDto patient = null;
                    VisitDto visit = null;
                    SampleDto sample = null;
                    foreach (string segment in segments)
                    {
                        string[] f = segment.Split('|');
                        switch (f[0])
                        {
                            case "PID":
                                Save(name, patient, visit, sample);
                                sample = null;
                                patient = PatientModel.Read(f[3], ePatientRead.Mrn, eModelFlags.None);
                                if (patient.status == eStatus.New)
                                    patient = FromPid(f);
                                break;
                            case "ORC":
                                Save(name, patient, visit, sample);
                                sample = null;
                                if (SampleModel.AccnoExists(f[2]))
                                {
                                    Log("{0}: accession {1} is in use, skipped", name, f[2]);
                                    break;
                                }
                                visit = VisitModel.AddNewVisit(patient);
                                visit.v_id = AutoNumberModel.GetNextVisit();
                                visit.v_dtadmit = DateTime.Now;
                                visit.insurance.vins_gzip = string.Empty;
                                sample = SampleModel.AddNewSample(visit);
                                sample.s_accno = f[2];
                                sample.s_visit = visit.v_id;
                                sample.s_status = "O";
                                sample.s_dtcreate = DateTime.Now;
                                sample.s_bycreated = QSCommonEnv.mUID;
                                break;
                            case "OBR":
                                if (sample == null) break;
                                sample.s_placersample = f[2];
                                sample.s_dtordered = Hl7Date(Field(f, 6));
                                sample.s_dtcollected = Hl7Date(Field(f, 7));
                                sample.s_collected = sample.s_dtcollected != DateTime.MinValue;
                                string code = f[4].Split('^')[0];
                                TestsDto test = TestModel.FromTcode(code, false);
                                if (test == null)
                                    Log("{0}: test code {1} of {2} is not defined, skipped", name, code, sample.s_accno);
                                else if (SampleModel.AddOrderToSample(sample, test.ts_id.Value, QSCommonEnv.Facility) != eAddTestErrors.None)
                                    Log("{0}: test {1} of {2} cannot be ordered, skipped", name, code, sample.s_accno);
                                break;
                        }
                    }
                    Save(name, patient, visit, sample);
                }
                catch (Exception ex)
                {
                    Log("{0}: Error reading file: {1}", name, ex.Message);
                }
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Saves a sample read from a file as the order entry saves a new one: the business rules
        /// place its orders in cups, then the patient, the visit and the sample are written.
        /// </summary>
        private void Save(string file_, PatientDto patient_, VisitDto visit_, SampleDto sample_)
        {
            if (sample_ == null) return;
            BusinessRules.ApplyBusinessRules(patient_, visit_, sample_);
            if (PatientModel.InsertOrUpdate(patient_, false) && VisitModel.InsertOrUpdate(visit_) && SampleModel.InsertOrUpdate(sample_) != -1)
                Log("{0}: saved sample {1} of {2} {3} (MRN {4}) with {5} order(s)", file_, sample_.s_accno, patient_.pt_fname, patient_.pt_lname, patient_.pt_mrn, sample_.SampleOrders.Count);
            else
                Log("{0}: sample {1} could not be saved", file_, sample_.s_accno);
        }

        private void Log(string format_, params object[] args_)
        {
            rtb_progress.AppendText(string.Format(format_, args_) + Environment.NewLine);
        }

        /// <summary>
        /// The patient of a PID segment as xLab writes one (xHL7Helper): 2 placer MRN, 3 MRN,
        /// 5 Last^First^MI, 7 date of birth, 8 sex, 11 Addr1^Addr2^City^State^Zip, 13 phone. A new
        /// patient belongs to the facility of the session, as one entered in the order entry, and
        /// like one saved there has empty, not null, numbers (its masked boxes take no null).
        /// </summary>
        internal static PatientDto FromPid(string[] pid_)
        {
            string[] name = Field(pid_, 5).Split('^');
            string[] address = Field(pid_, 11).Split('^');
            DateTime dob = Hl7Date(Field(pid_, 7));
            return new PatientDto
            {
                pt_placermrn = Field(pid_, 2),
                pt_mrn = Field(pid_, 3),
                pt_lname = Field(name, 0),
                pt_fname = Field(name, 1),
                pt_mi = Field(name, 2),
                pt_dob = dob == DateTime.MinValue ? (DateTime?)null : dob,
                pt_sex = Field(pid_, 8),
                pt_addr1 = Field(address, 0),
                pt_addr2 = Field(address, 1),
                pt_city = Field(address, 2),
                pt_state = Field(address, 3),
                pt_zip = Field(address, 4),
                pt_hphone = Field(pid_, 13),
                pt_wphone = string.Empty,
                pt_cell = string.Empty,
                pt_ssn = string.Empty,
                pt_facility = QSCommonEnv.Facility
            };
        }

        /// <summary>Field or component i_, empty past the end (HL7 leaves trailing fields out).</summary>
        private static string Field(string[] fields_, int i_) => i_ < fields_.Length ? fields_[i_] : string.Empty;

        /// <summary>An HL7 time (yyyyMMdd, yyyyMMddHHmm or yyyyMMddHHmmss, anything after it ignored); MinValue when empty.</summary>
        private static DateTime Hl7Date(string value_)
        {
            DateTime date;
            string digits = value_.Length > 14 ? value_.Substring(0, 14) : value_;
            return DateTime.TryParseExact(digits, new[] { "yyyyMMddHHmmss", "yyyyMMddHHmm", "yyyyMMdd" }, CultureInfo.InvariantCulture, DateTimeStyles.None, out date) ? date : DateTime.MinValue;
        }
    }
}
