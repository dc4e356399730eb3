/*
 * Records a phone call that reports critical results for one sample and can email an encrypted PDF
 * report of those results. When the dialog is shown, it loads the patient, the first sample, the
 * ordering physician and the notification setup for the call's location, then fills the phone
 * grid, results box and notes. Clicking a grid row picks the number being called, and the status
 * radio buttons append timestamped lines to the notes. Save and Email both go through
 * SaveCriticalCalls, which copies form state into the call DTO and persists it. Email then sends
 * one report per password group, and the Saved and Completed flags tell the caller how the dialog
 * ended.
 */
using C1.Win.C1FlexGrid;
using Evaluant.Calculator;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Types;
using xLab.Xml;
using xWidgets;

namespace xLab
{
	public class dCallCriticals : Form
	{
		#region - PUBLIC DATA -
		/// <summary>
		/// Set true only after SaveCriticalCalls succeeds from Save or Email; Cancel sets it false.
		/// </summary>
		public bool Saved = false;
		/// <summary>
		/// True only when a successful save happened with Acknowledged checked.
		/// </summary>
		public bool Completed = false;
		#endregion
		#region - PRIVATE DATA -
		private PhysicianDto m_Physician = null;
		private PatientDto m_Patient = null;
		private SampleDto m_Sample = null;
		/// <summary>
		/// The first server in EmailServerModel.Persistent; when that list is empty it stays null
		/// and the Email button is hidden.
		/// </summary>
		private EmailServerDto m_EmailServer = null;
		private List<EmailServerDto> m_EmailServerList = new List<EmailServerDto>();
        private CriticalCallDto m_CriticalCallDto = null;
		private CriticalNotificationDto m_CriticalNotificationDto = null;
		/// <summary>
		/// Phone DTO from the last clicked grid row; until a row is clicked it is null, and the
		/// status lines then show no number.
		/// </summary>
		private CriticalPhoneDto m_EditingPhoneDto = null;
		private CriticalEmailDto m_EditingEmailDto = null;
		private List<string> m_Results = new List<string>();
		private CupDto m_Cup = null;
		/// <summary>
		/// Time of the current call attempt, reset on Shown and on each phone-row click, and stored
		/// as dtcall on save.
		/// </summary>
		private DateTime m_DateTime = DateTime.Now;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
        private Label label3;
        private RichTextBox rtb_Results;
        private Label label4;
        private TextBox tb_Patient;
        private Label label5;
        private TextBox tb_Physician;
        private Button btn_Cancel;
        private TextBox tb_AckedPerson;
        private Label label6;
        private RichTextBox rtb_CallNotes;
        private Label label7;
        private C1FlexGrid fg_PhoneList;
        private GroupBox gb_Calling;
        private Button btn_SaveCalled;
        private Label label8;
		private RadioButton rb_Acked;
		private RadioButton rb_Busy;
		private RadioButton rb_NoAnswer;
		private ErrorProvider err;
		private Button btn_Email;
		private Label lbl_EmailedCriticals;
		private TextBox tb_Facility;
		private Label label1;
		private TextBox tb_Ward;
		private TextBox tb_Room;
		private Label label9;
		private Label label2;
		#endregion
		#region CONSTRUCTORS
		public dCallCriticals()
		{
			InitializeComponent();
		}
        /// <summary>
        /// The Shown handler reads sid, results and comments from this DTO, so it must be supplied
        /// before the dialog is shown.
        /// </summary>
        public dCallCriticals(CriticalCallDto dto_)
        {
            InitializeComponent();
            m_CriticalCallDto = dto_;
		}
		#endregion

		private void dCallCriticals_Shown(object sender, EventArgs e)
		{
			m_DateTime = DateTime.Now;
			m_Patient = PatientModel.Read(m_CriticalCallDto.sid, ePatientRead.Primaries | ePatientRead.ListSamples | ePatientRead.SampleIx);
			// Takes the first visit's first sample, so the read must return at least one visit
			// with one sample.
			m_Sample = m_Patient.Visits[0].Samples[0];
			m_Physician = PhysicianModel.FromId(m_Sample.s_orderphysician,false);
			m_CriticalNotificationDto = CriticalNotificationModel.ReadByLocation(m_CriticalCallDto.reflocation, m_Patient.pt_facility);
			var fDto = FacilityModel.FromId(m_CriticalCallDto.facility);
			if (fDto != null)
			{
				tb_Facility.Text = fDto.fname;
				tb_Facility.Enabled = false;
			}
			// Without a notification setup the handler stops here, leaving patient, physician,
			// results and notes unfilled.
			if (m_CriticalNotificationDto == null) return;
			SetUpFgPhone(m_CriticalNotificationDto.phonenumbers);
			tb_Patient.Text = m_Patient.FullName ?? "";
			tb_Physician.Text = m_Physician == null ? "" : m_Physician.PhysicianName + ", " + m_Physician.doc_phone;
			tb_Room.Text = m_Patient.Visits[0].v_room;
			tb_Ward.Text = m_Patient.Visits[0].v_ward;
			gb_Calling.Visible = false;
			rtb_Results.Clear();
			string results = string.Empty;
			foreach(CriticalResultsDto r in m_CriticalCallDto.results)
			{
				// Fixed-width columns of 64, 30 and 4 characters; PadRight never truncates, so a
				// longer name shifts the later columns on that line.
				results += r.r_name.PadRight(64) + r.r_value.PadRight(30) + r.r_flag.PadRight(4) + Environment.NewLine;
			}
			rtb_Results.AppendText(results);

			rtb_CallNotes.AppendText(m_CriticalCallDto.comments);
			m_EmailServerList = EmailServerModel.Persistent;
			if (m_EmailServerList.Count == 0)
			{
				btn_Email.Visible = false;
			}
			else
			{
				m_EmailServer = m_EmailServerList[0];
				btn_Email.Visible = true;
			}
			lbl_EmailedCriticals.Visible = false;
			gb_Calling.Text = string.Empty;
			gb_Calling.Visible = true;
		}
		/// <summary>
		/// Rebuilds the grid as header row 0 plus one row per phone, keeping each DTO in the hidden
		/// "object" column so the click handler can read it back.
		/// </summary>
		private void SetUpFgPhone(List<CriticalPhoneDto> phonenumbers )
		{
			// Detached here and reattached at the end so repeated setup never subscribes the
			// handler twice.
			fg_PhoneList.MouseUp -= new System.Windows.Forms.MouseEventHandler(this.Fg_PhoneList_MouseUp);
			fg_PhoneList.Rows.Count = 1;
			fg_PhoneList.Cols.Count = 4;
			fg_PhoneList.Cols[0].Name = "object";
			fg_PhoneList.Cols[1].Name = "priority";
			fg_PhoneList.Cols[2].Name = "phonenumber";
			fg_PhoneList.Cols[3].Name = "enabled";
			// Shows the boolean enabled value as Yes or No.
			fg_PhoneList.Cols[3].Format = "Yes;No";

			fg_PhoneList.Rows[0]["priority"] = "Priority";
			fg_PhoneList.Rows[0]["phonenumber"] = "Phone Number";
			fg_PhoneList.Rows[0]["enabled"] = "Enabled";

			foreach (CriticalPhoneDto d in phonenumbers)
			{
				fg_PhoneList.Rows.Add();
				fg_PhoneList.Rows[fg_PhoneList.Rows.Count - 1]["object"] = d;
				fg_PhoneList.Rows[fg_PhoneList.Rows.Count - 1]["priority"] = d.priority.ToString();
				fg_PhoneList.Rows[fg_PhoneList.Rows.Count - 1]["phonenumber"] = d.phone;
				fg_PhoneList.Rows[fg_PhoneList.Rows.Count - 1]["enabled"] = d.enabled;
			}

			fg_PhoneList.Cols[0].Visible = false;
			fg_PhoneList.KeyActionTab = C1.Win.C1FlexGrid.KeyActionEnum.MoveAcross;
			fg_PhoneList.AutoSizeCols();
			fg_PhoneList.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Fg_PhoneList_MouseUp);

			gb_Calling.Visible = true;
		}
		private void Fg_PhoneList_MouseUp(object sender, MouseEventArgs e)
		{
			int iRow = fg_PhoneList.MouseRow;
			// MouseRow is below 1 for the header row or outside the rows, and those clicks are
			// ignored.
			if (iRow < 1) return;
			m_DateTime = DateTime.Now;
			m_EditingPhoneDto = (CriticalPhoneDto)fg_PhoneList.Rows[iRow]["object"];
			gb_Calling.Text = "Calling " + m_EditingPhoneDto.phone;
			gb_Calling.Visible = true;
			tb_AckedPerson.Focus();
			rb_Acked.Checked = false;
			rb_NoAnswer.Checked = false;
			rb_Busy.Checked = false;
		}
		/// <summary>
		/// Prefixes the current time in the application's date format unless fDatetime is false; no
		/// newline is added, so callers end msg with one.
		/// </summary>
		private void AddRtb(string msg, bool fDatetime = true)
		{
			var dFormat = QSCommonEnv.DateTimeFormat;
			var d = System.DateTime.Now;
			var s = d.ToDateTime(dFormat);
			if (fDatetime)rtb_CallNotes.AppendText(s + " " + msg);
			else rtb_CallNotes.AppendText(msg ?? "");
		}
		private void btn_Save_Click(object sender, EventArgs e)
		{
			if (!SaveCriticalCalls()) return;
			if (rb_Acked.Checked) Completed = true;
			Saved = true;
			
			Close();
		}

		/// <summary>
		/// Returns false without saving when Acknowledged has no name; otherwise it copies form
		/// state into the DTO and returns InsertOrUpdate's result.
		/// </summary>
		private bool SaveCriticalCalls()
		{
			if (rb_Acked.Checked && string.IsNullOrEmpty(tb_AckedPerson.Text))
			{
				err.SetError(tb_AckedPerson, "You must provide a Called To Person");
				return false;
			}

			m_CriticalCallDto.dtcall = m_DateTime;
			m_CriticalCallDto.tech = QSCommonEnv.mUID;
			m_CriticalCallDto.sid = m_Sample.s_id;
			m_CriticalCallDto.mrn = m_Patient.pt_mrn;
			m_CriticalCallDto.facility = m_Patient.pt_facility;
			// Keeps the existing callto when no notification setup was found.
			m_CriticalCallDto.callto = m_CriticalNotificationDto?.cn_idx ?? m_CriticalCallDto.callto;
			m_CriticalCallDto.comments = rtb_CallNotes.Text;
			m_CriticalCallDto.Status = xLab.Enums.eStatus.Changed;
			m_CriticalCallDto.calltoname = tb_AckedPerson.Text;
			// Results are marked acknowledged only on an acknowledged save, which is also why the
			// Leave handler still lists them.
			if (rb_Acked.Checked)
			{
				foreach (CriticalResultsDto r in m_CriticalCallDto.results)
				{
					r.ack = true;
					r.Status = xLab.Enums.eStatus.Changed;
				}
			}

			return CriticalCallModel.InsertOrUpdate(m_CriticalCallDto);
		}
		private void btn_Cancel_Click(object sender, EventArgs e)
		{
			Saved = false;
			Close();
		}

		private void btn_Email_Click(object sender, EventArgs e)
		{
			lbl_EmailedCriticals.Text = "Emailing Criticals";
			lbl_EmailedCriticals.Visible = true;
			if (!SaveCriticalCalls())
			{
				lbl_EmailedCriticals.Text = "Error Saving!";
				return;
			}
			string subjectAndFilename = m_Patient.pt_lname + "_" + m_Patient.pt_fname +
				"_\r\n                " + m_Patient.pt_mi + "_Accession: " + m_Sample.s_accno + ".pdf";
			if (m_EmailServer != null)
			{
				// Sorting by password puts equal passwords next to each other, so the loop sends
				// one email per run. Example: passwords "", "", "a", "a", "b" give three emails:
				// the first two addresses with "", the next two with "a", and the last with "b".
				List<CriticalEmailDto> cE = m_CriticalNotificationDto.emailaddress.OrderBy(o => o.password).ToList();
				var currentPassword = string.Empty;
				var cTo = new List<string>();
				foreach (var e_ in cE)
				{
					// A group with a non-blank password is open: a matching address joins it, and
					// a different one sends the group and starts a new one.
					if (!string.IsNullOrWhiteSpace(currentPassword))
					{
						if (currentPassword == e_.password)
						{
							cTo.Add(e_.email);
						}
						else
						{
							DoEmail(cTo, currentPassword, m_EmailServer);
							cTo = new List<string>();
							currentPassword = e_.password;
							cTo.Add(e_.email);
						}
					}
					else
					{
						// Addresses without a password form one group, sent before the next group starts.
						if (cTo.Count > 0 && string.IsNullOrWhiteSpace(e_.password))
						{
							cTo.Add(e_.email);
							continue;
						}
						if (cTo.Count > 0) DoEmail(cTo, currentPassword, m_EmailServer);
						cTo = new List<string>();
						currentPassword = e_.password;
						cTo.Add(e_.email);
					}
				}
				// Sends the last group, which the loop never flushes.
				if(cTo.Count > 0)
				{
					DoEmail(cTo, currentPassword, m_EmailServer);
				}
			}
			// Ends the same way as Save once all groups are handed off.
			if (rb_Acked.Checked) Completed = true;
			Saved = true;
			Close();
		}

		/// <summary>
		/// Each time this button becomes checked, another line is appended, so re-selecting it logs
		/// the attempt again.
		/// </summary>
		private void rb_NoAnswer_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_NoAnswer.Checked)
				AddRtb("Called " + m_EditingPhoneDto?.phone + " No Answer" + Environment.NewLine);
		}
		private void rb_Busy_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_Busy.Checked)
				AddRtb("Called " + m_EditingPhoneDto?.phone + " Busy" + Environment.NewLine);
		}
		/// <summary>
		/// Enables the name box, which SaveCriticalCalls requires when this is checked.
		/// </summary>
		private void rb_Acked_CheckedChanged(object sender, EventArgs e)
		{
			if (rb_Acked.Checked)
			{
				tb_AckedPerson.Enabled = true;
				tb_AckedPerson.Focus();
			}
		}

		/// <summary>
		/// Every time focus leaves with a name while Acknowledged is checked, the readback line and
		/// all unacknowledged results are appended again.
		/// </summary>
		private void tb_AckedPerson_Leave(object sender, EventArgs e)
		{
			if (!string.IsNullOrWhiteSpace(tb_AckedPerson.Text) && 
				rb_Acked.Checked)
			{
				AddRtb("Following Critical Result read back and acknowledged by: " + tb_AckedPerson.Text + Environment.NewLine);
				foreach (CriticalResultsDto r in m_CriticalCallDto.results.Where(r => !r.ack))
				{
					AddRtb("   " + r.r_name + " " + r.r_value + " " + r.r_flag + " "+ Environment.NewLine, false);
				}
			}
			else if(rb_Acked.Checked)
			{
				err.SetError(tb_AckedPerson, "You must enter the name of the person\r\nthat you read these Critical Result to");
			}
		}
		private void tb_AckedPerson_Enter(object sender, EventArgs e)
		{
			err.SetError(tb_AckedPerson,"");
		}

		/// <summary>
		/// Adds each address as an Originator entry and the server address as the Server entry. It
		/// then renders the call report, encrypts it with this group's password and hands the
		/// wrapped message to QSCommonEnv.emailHandler.
		/// </summary>
		private void DoEmail(List<string> emailAddresses_, string password_, EmailServerDto emailServer)
        {
			xEmail m = new xEmail();
			foreach (string s in emailAddresses_)
			{
				m.emailAddresses.Add(new EmailAddressInfo()
				{
					EmailType = kvKey.Originator,
					EmailAddress = s
				}); ;
			}
			
			m.emailAddresses.Add(new EmailAddressInfo()
			{
				EmailType = kvKey.Server,
				EmailAddress = emailServer.emailaddress
			});
			m.subject = "Critical Results";
			m.body = "Please find attached the Critical Results ";
			m.attachmentName = m_Patient.pt_lname + "_" + m_Patient.pt_fname + "_" + m_Patient.pt_mi + "_Accession: " + m_Sample.s_accno + ".pdf";
			m.password = password_;
			RenderReport r = new RenderReport(QSCommonEnv.ws_log);
			System.IO.Stream s1 = r.CriticalCallReport(m_Patient, m_CriticalCallDto);
			OutputHelper oHelper = new OutputHelper(QSCommonEnv.xDSGuid.ToString(), (Logger)null);
			s1 = oHelper.EncryptPdfStream(s1, password_);
			var FenriliaDto = oHelper.eMailStream(s1, m);
			QSCommonEnv.emailHandler.Add(FenriliaDto);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// ControlBox is false, so the dialog closes only through Cancel, Save or Email, and all
		/// data loading happens in the Shown handler wired at the end.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.label3 = new System.Windows.Forms.Label();
			this.rtb_Results = new System.Windows.Forms.RichTextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.tb_Patient = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tb_Physician = new System.Windows.Forms.TextBox();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.tb_AckedPerson = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.rtb_CallNotes = new System.Windows.Forms.RichTextBox();
			this.label7 = new System.Windows.Forms.Label();
			this.fg_PhoneList = new C1.Win.C1FlexGrid.C1FlexGrid();
			this.gb_Calling = new System.Windows.Forms.GroupBox();
			this.lbl_EmailedCriticals = new System.Windows.Forms.Label();
			this.btn_Email = new System.Windows.Forms.Button();
			this.rb_Acked = new System.Windows.Forms.RadioButton();
			this.rb_Busy = new System.Windows.Forms.RadioButton();
			this.rb_NoAnswer = new System.Windows.Forms.RadioButton();
			this.btn_SaveCalled = new System.Windows.Forms.Button();
			this.label8 = new System.Windows.Forms.Label();
			this.err = new System.Windows.Forms.ErrorProvider(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.tb_Facility = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label9 = new System.Windows.Forms.Label();
			this.tb_Room = new System.Windows.Forms.TextBox();
			this.tb_Ward = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.fg_PhoneList)).BeginInit();
			this.gb_Calling.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(17, 153);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(128, 13);
			this.label3.TabIndex = 2;
			this.label3.Text = "For the Following Results:";
			// 
			// rtb_Results
			// 
			this.rtb_Results.Location = new System.Drawing.Point(20, 169);
			this.rtb_Results.Name = "rtb_Results";
			this.rtb_Results.Size = new System.Drawing.Size(379, 201);
			this.rtb_Results.TabIndex = 5;
			this.rtb_Results.Text = "";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(17, 18);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(43, 13);
			this.label4.TabIndex = 7;
			this.label4.Text = "Patient:";
			// 
			// tb_Patient
			// 
			this.tb_Patient.Location = new System.Drawing.Point(78, 15);
			this.tb_Patient.Name = "tb_Patient";
			this.tb_Patient.Size = new System.Drawing.Size(321, 20);
			this.tb_Patient.TabIndex = 8;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(17, 70);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(55, 13);
			this.label5.TabIndex = 9;
			this.label5.Text = "Physician:";
			// 
			// tb_Physician
			// 
			this.tb_Physician.Location = new System.Drawing.Point(78, 67);
			this.tb_Physician.Name = "tb_Physician";
			this.tb_Physician.Size = new System.Drawing.Size(321, 20);
			this.tb_Physician.TabIndex = 10;
			// 
			// btn_Cancel
			// 
			this.btn_Cancel.Location = new System.Drawing.Point(6, 290);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
			this.btn_Cancel.TabIndex = 11;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.UseVisualStyleBackColor = true;
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// 
			// tb_AckedPerson
			// 
			this.tb_AckedPerson.Location = new System.Drawing.Point(144, 101);
			this.tb_AckedPerson.Name = "tb_AckedPerson";
			this.tb_AckedPerson.Size = new System.Drawing.Size(290, 20);
			this.tb_AckedPerson.TabIndex = 13;
			this.tb_AckedPerson.Enter += new System.EventHandler(this.tb_AckedPerson_Enter);
			this.tb_AckedPerson.Leave += new System.EventHandler(this.tb_AckedPerson_Leave);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(24, 104);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(114, 13);
			this.label6.TabIndex = 12;
			this.label6.Text = "Call acknowledged by:";
			// 
			// rtb_CallNotes
			// 
			this.rtb_CallNotes.Location = new System.Drawing.Point(31, 155);
			this.rtb_CallNotes.Name = "rtb_CallNotes";
			this.rtb_CallNotes.Size = new System.Drawing.Size(438, 96);
			this.rtb_CallNotes.TabIndex = 15;
			this.rtb_CallNotes.Text = "";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(28, 131);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(35, 13);
			this.label7.TabIndex = 14;
			this.label7.Text = "Notes";
			// 
			// fg_PhoneList
			// 
			this.fg_PhoneList.ColumnInfo = "10,1,0,0,0,95,Columns:";
			this.fg_PhoneList.Location = new System.Drawing.Point(463, 44);
			this.fg_PhoneList.Name = "fg_PhoneList";
			this.fg_PhoneList.Rows.DefaultSize = 19;
			this.fg_PhoneList.Size = new System.Drawing.Size(381, 150);
			this.fg_PhoneList.TabIndex = 125;
			// 
			// gb_Calling
			// 
			this.gb_Calling.Controls.Add(this.lbl_EmailedCriticals);
			this.gb_Calling.Controls.Add(this.btn_Email);
			this.gb_Calling.Controls.Add(this.rb_Acked);
			this.gb_Calling.Controls.Add(this.rb_Busy);
			this.gb_Calling.Controls.Add(this.rb_NoAnswer);
			this.gb_Calling.Controls.Add(this.btn_Cancel);
			this.gb_Calling.Controls.Add(this.btn_SaveCalled);
			this.gb_Calling.Controls.Add(this.rtb_CallNotes);
			this.gb_Calling.Controls.Add(this.label7);
			this.gb_Calling.Controls.Add(this.tb_AckedPerson);
			this.gb_Calling.Controls.Add(this.label6);
			this.gb_Calling.Location = new System.Drawing.Point(412, 209);
			this.gb_Calling.Name = "gb_Calling";
			this.gb_Calling.Size = new System.Drawing.Size(500, 319);
			this.gb_Calling.TabIndex = 126;
			this.gb_Calling.TabStop = false;
			this.gb_Calling.Text = "groupBox1";
			// 
			// lbl_EmailedCriticals
			// 
			this.lbl_EmailedCriticals.AutoSize = true;
			this.lbl_EmailedCriticals.Location = new System.Drawing.Point(193, 273);
			this.lbl_EmailedCriticals.Name = "lbl_EmailedCriticals";
			this.lbl_EmailedCriticals.Size = new System.Drawing.Size(83, 13);
			this.lbl_EmailedCriticals.TabIndex = 128;
			this.lbl_EmailedCriticals.Text = "Emailed Criticals";
			// 
			// btn_Email
			// 
			this.btn_Email.Location = new System.Drawing.Point(191, 290);
			this.btn_Email.Name = "btn_Email";
			this.btn_Email.Size = new System.Drawing.Size(130, 23);
			this.btn_Email.TabIndex = 128;
			this.btn_Email.Text = "Email Criticals and Save";
			this.btn_Email.UseVisualStyleBackColor = true;
			this.btn_Email.Click += new System.EventHandler(this.btn_Email_Click);
			// 
			// rb_Acked
			// 
			this.rb_Acked.AutoSize = true;
			this.rb_Acked.Location = new System.Drawing.Point(63, 65);
			this.rb_Acked.Name = "rb_Acked";
			this.rb_Acked.Size = new System.Drawing.Size(96, 17);
			this.rb_Acked.TabIndex = 19;
			this.rb_Acked.TabStop = true;
			this.rb_Acked.Text = "Acknowledged";
			this.rb_Acked.UseVisualStyleBackColor = true;
			this.rb_Acked.CheckedChanged += new System.EventHandler(this.rb_Acked_CheckedChanged);
			// 
			// rb_Busy
			// 
			this.rb_Busy.AutoSize = true;
			this.rb_Busy.Location = new System.Drawing.Point(63, 42);
			this.rb_Busy.Name = "rb_Busy";
			this.rb_Busy.Size = new System.Drawing.Size(48, 17);
			this.rb_Busy.TabIndex = 18;
			this.rb_Busy.TabStop = true;
			this.rb_Busy.Text = "Busy";
			this.rb_Busy.UseVisualStyleBackColor = true;
			this.rb_Busy.CheckedChanged += new System.EventHandler(this.rb_Busy_CheckedChanged);
			// 
			// rb_NoAnswer
			// 
			this.rb_NoAnswer.AutoSize = true;
			this.rb_NoAnswer.Location = new System.Drawing.Point(63, 19);
			this.rb_NoAnswer.Name = "rb_NoAnswer";
			this.rb_NoAnswer.Size = new System.Drawing.Size(77, 17);
			this.rb_NoAnswer.TabIndex = 17;
			this.rb_NoAnswer.TabStop = true;
			this.rb_NoAnswer.Text = "No Answer";
			this.rb_NoAnswer.UseVisualStyleBackColor = true;
			this.rb_NoAnswer.CheckedChanged += new System.EventHandler(this.rb_NoAnswer_CheckedChanged);
			// 
			// btn_SaveCalled
			// 
			this.btn_SaveCalled.Location = new System.Drawing.Point(419, 290);
			this.btn_SaveCalled.Name = "btn_SaveCalled";
			this.btn_SaveCalled.Size = new System.Drawing.Size(75, 23);
			this.btn_SaveCalled.TabIndex = 16;
			this.btn_SaveCalled.Text = "Save";
			this.btn_SaveCalled.UseVisualStyleBackColor = true;
			this.btn_SaveCalled.Click += new System.EventHandler(this.btn_Save_Click);
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point,
			((byte)(0)));
			this.label8.Location = new System.Drawing.Point(460, 28);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(185, 13);
			this.label8.TabIndex = 127;
			this.label8.Text = "Call List (Select Phone number)";
			// 
			// err
			// 
			this.err.ContainerControl = this;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(30, 96);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(42, 13);
			this.label1.TabIndex = 128;
			this.label1.Text = "Facility:";
			// 
			// tb_Facility
			// 
			this.tb_Facility.Location = new System.Drawing.Point(78, 93);
			this.tb_Facility.Name = "tb_Facility";
			this.tb_Facility.Size = new System.Drawing.Size(321, 20);
			this.tb_Facility.TabIndex = 129;
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(22, 44);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(38, 13);
			this.label2.TabIndex = 130;
			this.label2.Text = "Room:";
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(189, 44);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(33, 13);
			this.label9.TabIndex = 131;
			this.label9.Text = "Ward";
			// 
			// tb_Room
			// 
			this.tb_Room.Location = new System.Drawing.Point(78, 41);
			this.tb_Room.Name = "tb_Room";
			this.tb_Room.Size = new System.Drawing.Size(83, 20);
			this.tb_Room.TabIndex = 132;
			// 
			// tb_Ward
			// 
			this.tb_Ward.Location = new System.Drawing.Point(228, 41);
			this.tb_Ward.Name = "tb_Ward";
			this.tb_Ward.Size = new System.Drawing.Size(171, 20);
			this.tb_Ward.TabIndex = 133;
			// 
			// dCallCriticals
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(966, 561);
			this.ControlBox = false;
			this.Controls.Add(this.tb_Ward);
			this.Controls.Add(this.tb_Room);
			this.Controls.Add(this.label9);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.tb_Facility);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label8);
			this.Controls.Add(this.gb_Calling);
			this.Controls.Add(this.fg_PhoneList);
			this.Controls.Add(this.tb_Physician);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.tb_Patient);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.rtb_Results);
			this.Controls.Add(this.label3);
			this.Name = "dCallCriticals";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "dCallCriticals";
			this.Shown += new System.EventHandler(this.dCallCriticals_Shown);
			((System.ComponentModel.ISupportInitialize)(this.fg_PhoneList)).EndInit();
			this.gb_Calling.ResumeLayout(false);
			this.gb_Calling.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
	}
}
