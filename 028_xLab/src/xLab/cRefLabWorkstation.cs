/*
 * Shows the samples held for one reference-lab instrument in a grid, and lets the user reprint
 * their labels, download them again or pick an output device. InitControl must run before any of
 * this: it loads the workstation chosen by the target form's argument and keeps its instrument and
 * download device. It then sets up the output device and builds the grid through CreateSampleList,
 * which fills a DataTable and binds it to the grid. The print and download handlers later read the
 * bound rows back into ReDownload records and pass them to dialogs. The add and remove helpers
 * create each menu item once and after that only toggle its visibility.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLogger = xLabShared.xLogger;
using prineTia.Framework;
using xLab.Common;

namespace xLab
{
	/// <summary>
	/// Summary description for cRefLabWorkstation.
	/// </summary>
	public class cRefLabWorkstation : UserControl, IControlInit
	{
		private C1FlexGrid fg_SampleList;
		private MenuStrip menuStrip1;
		private Label lbl_WorklistInfo;
		private TabControl tab_Control;
		private TabPage Tab_Patient;
		private TabPage currentTab;

		private Label label4;
		private xLogger logger = xLogger.Instance;
		private ToolStripMenuItem helpF1ToolStripMenuItem1;
		/// <summary>
		/// Replaced by each CreateSampleList call with the samples read for the current instrument;
		/// every grid row keeps its own entry in the "object" column.
		/// </summary>
		private List<RefsamplesDto> m_RefLabSamples = new List<RefsamplesDto>();
		private WorkstationDto m_Workstation;
		private InstrumentDto m_Instrument;
		/// <summary>
		/// Set true while InitControl runs and false once the grid is built and before the tab is
		/// selected.
		/// </summary>
		private bool initializing = true;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private OutPutDevice outputdevice;
		private Button btn_ChangeOutput;
		private Label label16;
		private TextBox tb_currentPrinter;
		private DataTable dtAccList;
		private DataSet dsAccList = new DataSet();

		public cRefLabWorkstation()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}

		public void InitControl()
		{
			initializing = true;
			// The workstation's Instrument and its Device must both be set, or building the label
			// text below throws.
			m_Workstation =
				WorkstationModel.ReadWorkstation(
										QSCommonEnv.targetFormInfo.arg1);
			m_Instrument = m_Workstation.Instrument;
			lbl_WorklistInfo.Text = "Workstation " + m_Workstation.Name + "," +
									m_Workstation.Facility + ", " +
									m_Workstation.Instrument.Device.dev_name + " ";
			lbl_WorklistInfo.Visible = true;
			MenuColors.SetScreenToolStrip(menuStrip1);
			// This nullable id decides whether downloading is offered. A null value compares false
			// against 0, so only the workstation's download type counts then.
			m_DownloadDevice = m_Workstation.Instrument.inst_dl_devid;
			BackColor = Color.Transparent;
			currentTab = Tab_Patient;
			OutPutDeviceHelper cod = new OutPutDeviceHelper();
			// The helper fills tb_currentPrinter and returns the device that
			// btn_ChangeOutput_Click later updates in place.
			outputdevice = cod.initOutPutDevice(tb_currentPrinter);
			// The grid is filled before initializing is cleared and before the tab is selected.
			CreateSampleList();
			initializing = false;
			tab_Control.SelectTab(Tab_Patient);
		}

		private void addLabelPrint()
		{
			// The first call creates the item and wires its Click handler. Later calls only make
			// the same item visible again, so the handler is never attached twice.
			if (!menuStrip1.Items.Contains(LabelPrint))
			{
				LabelPrint = new ToolStripMenuItem();
				LabelPrint.ForeColor = Color.White;
				LabelPrint.Text = "Print Labels";
				LabelPrint.Click += LabelPrint_Click;
				menuStrip1.Items.Add(LabelPrint);
			}
			else
			{
				menuStrip1.Items[menuStrip1.Items.IndexOf(LabelPrint)].Visible = true;
			}
		}

		private void removeLabelPrint()
		{
			if (menuStrip1.Items.Contains(LabelPrint))
			{
				menuStrip1.Items[menuStrip1.Items.IndexOf(LabelPrint)].Visible = false;
			}
		}

		private void LabelPrint_Click(object sender, EventArgs e)
		{
			var r = new List<ReDownload>();
			// Row 0 is the grid's fixed header row, so data rows start at 1.
			for (int i = 1; i < fg_SampleList.Rows.Count; i++)
			{
				// A sample with no container on this instrument has no label to print.
				if (fg_SampleList.Rows[i]["cup_idx"] is DBNull) continue;
				// Only cup_idx is tested for DBNull, so each of the other columns read here must
				// hold a value of the cast type.
				var redownload = new ReDownload
				                 {
				                 	cup_idx = (int)fg_SampleList.Rows[i]["cup_idx"],
				                 	cup_sid = (int)fg_SampleList.Rows[i]["cup_sid"],
				                 	Accession = (string)fg_SampleList.Rows[i]["Accession"],
				                 	Patient = (string)fg_SampleList.Rows[i]["Patient"],
				                 	DOB = (string)fg_SampleList.Rows[i]["DOB"],
				                 	Sex = (string)fg_SampleList.Rows[i]["Sex"],
				                 	Collected = (string)fg_SampleList.Rows[i]["Collected"],
				                 	ContainerId = (string)fg_SampleList.Rows[i]["Container ID"],
				                 	Tests = (string)fg_SampleList.Rows[i]["Tests"]
				                 };
				r.Add(redownload);
			}
			// The workstation is read again by its Id, so Id must have a value here.
			var d = new dWorklistLabels(r, new xLabShared.WorkstationHelper().readWorkstation(m_Workstation.Id.Value));
			d.ShowDialog();
		}

		private void addDownload()
		{
			// Downloading is offered when the instrument has a positive download device id, or
			// when the workstation's download type is CAP, SpecNet or NSomeone. Otherwise an
			// existing item is hidden.
			if (m_DownloadDevice > 0 ||
			    m_Workstation.DownloadType == WorkstationDownloadType.CAP ||
			    m_Workstation.DownloadType == WorkstationDownloadType.SpecNet ||
			    m_Workstation.DownloadType == WorkstationDownloadType.NSomeone)
			{
				if (!menuStrip1.Items.Contains(download))
				{
					download = new ToolStripMenuItem();
					download.ForeColor = Color.White;
					download.Text = "Download";
					download.Click += download_Click;
					menuStrip1.Items.Add(download);
				}
				else
				{
					menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = true;
				}
			}
			else
			{
				if (menuStrip1.Items.Contains(download))
				{
					menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = false;
				}
			}
		}

		private void removeDownload()
		{
			if (menuStrip1.Items.Contains(download))
			{
				menuStrip1.Items[menuStrip1.Items.IndexOf(download)].Visible = false;
			}
		}

		private void download_Click(object sender, EventArgs e)
		{
			// The same condition is checked again when clicked, so a hidden item that still gets a
			// click does nothing.
			if (m_DownloadDevice > 0 ||
			    m_Workstation.DownloadType == WorkstationDownloadType.CAP ||
			    m_Workstation.DownloadType == WorkstationDownloadType.SpecNet ||
			    m_Workstation.DownloadType == WorkstationDownloadType.NSomeone)
			{
				var r = new List<ReDownload>();
				for (int i = 1; i < fg_SampleList.Rows.Count; i++)
				{
					// A sample with no container on this instrument has nothing to download.
					if (fg_SampleList.Rows[i]["cup_idx"] is DBNull) continue;
					var redownload = new ReDownload
					                 {
					                 	cup_idx = (int)fg_SampleList.Rows[i]["cup_idx"],
					                 	cup_sid = (int)fg_SampleList.Rows[i]["cup_sid"],
					                 	Accession = (string)fg_SampleList.Rows[i]["Accession"],
					                 	Patient = (string)fg_SampleList.Rows[i]["Patient"],
					                 	DOB = (string)fg_SampleList.Rows[i]["DOB"],
					                 	Sex = (string)fg_SampleList.Rows[i]["Sex"],
					                 	Collected = (string)fg_SampleList.Rows[i]["Collected"],
					                 	ContainerId = (string)fg_SampleList.Rows[i]["Container ID"],
					                 	Tests = (string)fg_SampleList.Rows[i]["Tests"]
					                 };
					r.Add(redownload);
				}
				var d = new dReDownload(r);
				d.ShowDialog();
			}
		}

		/// <summary>
		/// Always false, so the host never sees unsaved changes on this screen.
		/// </summary>
		public bool isDirty()
		{
			return false;
		}

		private void UnLockSample()
		{
		}

		private void CreateTable()
		{
			// These column names, including "Recieved", must match the names the handlers read and
			// the names CreateSampleList hides. A mismatch throws when the column is looked up.
			dtAccList = new DataTable("AccList");
			dtAccList.Columns.Add("object", typeof(RefsamplesDto));
			dtAccList.Columns.Add("cup_idx", typeof(int));
			dtAccList.Columns.Add("cup_sid", typeof(int));
			dtAccList.Columns.Add("Container ID", typeof(string));
			dtAccList.Columns.Add("Accession", typeof(string));
			dtAccList.Columns.Add("Patient", typeof(string));
			dtAccList.Columns.Add("MRN", typeof(string));
			dtAccList.Columns.Add("DOB", typeof(string));
			dtAccList.Columns.Add("Sex", typeof(string));
			dtAccList.Columns.Add("Collected", typeof(string));
			dtAccList.Columns.Add("Uploaded", typeof(string));
			dtAccList.Columns.Add("Recieved", typeof(string));

			dtAccList.Columns.Add("Tests", typeof(string));
		}

		private void CreateSampleList()
		{
			CreateTable();
			// Reads the samples for this instrument's id, passing an empty list as the second
			// argument.
			m_RefLabSamples = ReferenceLabSamplesModel.Read(m_Instrument.inst_id, new List<string>());
			foreach (RefsamplesDto s in m_RefLabSamples)
			{
				DataRow dr = dtAccList.NewRow();
				dr["object"] = s;
				// These two id columns are the ones the print and download handlers test for
				// DBNull before building a record.
				dr.FromDbItem("cup_idx", s.cup_idx);
				dr.FromDbItem("cup_sid", s.sid);
				dr["Container ID"] = s.ContainerId;
				dr["Accession"] = s.Accession;
				dr["Patient"] = s.Patient;
				dr["MRN"] = s.MRN;
				dr["Sex"] = s.Sex;
				dr["Tests"] = s.testlist;
				// The DOB is formatted as a date and the other three times as date-times, all with
				// the shared format setting. The columns hold strings, so the grid shows the text
				// as formatted here.
				dr["DOB"] = s.DOB.ToDate(QSCommonEnv.DateTimeFormat);
				dr["Collected"] = s.Collected.ToDateTime(QSCommonEnv.DateTimeFormat);
				dr["Uploaded"] = s.uploaded.ToDateTime(QSCommonEnv.DateTimeFormat);
				dr["Recieved"] = s.recieved.ToDateTime(QSCommonEnv.DateTimeFormat);
				dtAccList.Rows.Add(dr);
			}
			// A DataSet rejects a second table named "AccList", so the old table is removed before
			// the rebuilt one is added on a repeated call.
			if (dsAccList.Tables.Count > 0)
			{
				dsAccList.Tables.Clear();
			}
			dsAccList.Tables.Add(dtAccList);
			// The data member "AccList" must equal the table name given in CreateTable for the
			// binding to find it.
			var dvm = new DataViewManager(dsAccList);
			fg_SampleList.SetDataBinding(dvm, "AccList");
			// The "object" column keeps the whole RefsamplesDto with its row but is never shown, nor
			// are the ids of the container and the sample.
			fg_SampleList.Cols["object"].Visible = false;
			fg_SampleList.Cols["cup_idx"].Visible = false;
			fg_SampleList.Cols["cup_sid"].Visible = false;
			fg_SampleList.AutoResize = true;
			fg_SampleList.ExtendLastCol = true;
		}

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

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			fg_SampleList = new C1.Win.C1FlexGrid.C1FlexGrid();
			menuStrip1 = new System.Windows.Forms.MenuStrip();
			helpF1ToolStripMenuItem1 = new System.Windows.Forms.ToolStripMenuItem();
			lbl_WorklistInfo = new System.Windows.Forms.Label();
			tab_Control = new System.Windows.Forms.TabControl();
			Tab_Patient = new System.Windows.Forms.TabPage();
			label4 = new System.Windows.Forms.Label();
			btn_ChangeOutput = new System.Windows.Forms.Button();
			label16 = new System.Windows.Forms.Label();
			tb_currentPrinter = new System.Windows.Forms.TextBox();
			tb_Downloading = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(fg_SampleList)).BeginInit();
			menuStrip1.SuspendLayout();
			tab_Control.SuspendLayout();
			Tab_Patient.SuspendLayout();
			SuspendLayout();
			//
			// fg_SampleList
			//
			fg_SampleList.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}" + "\t9{Style:\"TextAlign:GeneralCenter;\";}" + "\t";
			fg_SampleList.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
			fg_SampleList.Location = new System.Drawing.Point(6, 6);
			fg_SampleList.Name = "fg_SampleList";
			fg_SampleList.Rows.DefaultSize = 19;
			fg_SampleList.Size = new System.Drawing.Size(902, 495);
			fg_SampleList.TabIndex = 18;
			//
			// menuStrip1
			//
			menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
			menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
			menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            helpF1ToolStripMenuItem1});
			menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
			menuStrip1.Location = new System.Drawing.Point(2, 0);
			menuStrip1.Name = "menuStrip1";
			menuStrip1.Size = new System.Drawing.Size(199, 24);
			menuStrip1.TabIndex = 17;
			menuStrip1.Text = "menuStrip1";
			//
			// helpF1ToolStripMenuItem1
			//
			helpF1ToolStripMenuItem1.Name = "helpF1ToolStripMenuItem1";
			helpF1ToolStripMenuItem1.ShortcutKeys = System.Windows.Forms.Keys.F1;
			helpF1ToolStripMenuItem1.Size = new System.Drawing.Size(67, 20);
			helpF1ToolStripMenuItem1.Text = "Help (F1)";
			helpF1ToolStripMenuItem1.Click += new System.EventHandler(helpF1ToolStripMenuItem_Click);
			//
			// lbl_WorklistInfo
			//
			lbl_WorklistInfo.AutoSize = true;
			lbl_WorklistInfo.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold,
			                                                System.Drawing.GraphicsUnit.Point, 0);
			lbl_WorklistInfo.Location = new System.Drawing.Point(154, 33);
			lbl_WorklistInfo.Name = "lbl_WorklistInfo";
			lbl_WorklistInfo.Size = new System.Drawing.Size(282, 17);
			lbl_WorklistInfo.TabIndex = 31;
			lbl_WorklistInfo.Text = "Selected Worklist Full text information";
			//
			// tab_Control
			//
			tab_Control.Controls.Add(Tab_Patient);
			tab_Control.Location = new System.Drawing.Point(37, 132);
			tab_Control.Name = "tab_Control";
			tab_Control.SelectedIndex = 0;
			tab_Control.Size = new System.Drawing.Size(942, 562);
			tab_Control.TabIndex = 32;
			//
			// Tab_Patient
			//
			Tab_Patient.Controls.Add(fg_SampleList);
			Tab_Patient.Location = new System.Drawing.Point(4, 22);
			Tab_Patient.Name = "Tab_Patient";
			Tab_Patient.Padding = new System.Windows.Forms.Padding(3);
			Tab_Patient.Size = new System.Drawing.Size(934, 536);
			Tab_Patient.TabIndex = 0;
			Tab_Patient.Text = "Patient Review";
			Tab_Patient.UseVisualStyleBackColor = true;
			//
			// label4
			//
			label4.AutoSize = true;
			label4.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			label4.ForeColor = System.Drawing.Color.FromArgb(255, 102, 0);
			label4.Location = new System.Drawing.Point(25, 33);
			label4.Name = "label4";
			label4.Size = new System.Drawing.Size(123, 16);
			label4.TabIndex = 35;
			label4.Text = "Worklist Review";
			//
			// btn_ChangeOutput
			//
			btn_ChangeOutput.Location = new System.Drawing.Point(903, 50);
			btn_ChangeOutput.Name = "btn_ChangeOutput";
			btn_ChangeOutput.Size = new System.Drawing.Size(94, 23);
			btn_ChangeOutput.TabIndex = 58;
			btn_ChangeOutput.Text = "Change Output";
			btn_ChangeOutput.UseVisualStyleBackColor = true;
			btn_ChangeOutput.Click += new System.EventHandler(btn_ChangeOutput_Click);
			//
			// label16
			//
			label16.AutoSize = true;
			label16.Location = new System.Drawing.Point(552, 55);
			label16.Name = "label16";
			label16.Size = new System.Drawing.Size(128, 13);
			label16.TabIndex = 57;
			label16.Text = "Currently Selected Output";
			//
			// tb_currentPrinter
			//
			tb_currentPrinter.Location = new System.Drawing.Point(686, 52);
			tb_currentPrinter.Name = "tb_currentPrinter";
			tb_currentPrinter.Size = new System.Drawing.Size(198, 20);
			tb_currentPrinter.TabIndex = 56;
			//
			// tb_Downloading
			//
			tb_Downloading.Location = new System.Drawing.Point(686, 29);
			tb_Downloading.Name = "tb_Downloading";
			tb_Downloading.Size = new System.Drawing.Size(162, 20);
			tb_Downloading.TabIndex = 61;
			tb_Downloading.Visible = false;
			//
			// cRefLabWorkstation
			//
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Controls.Add(tb_Downloading);
			Controls.Add(btn_ChangeOutput);
			Controls.Add(label16);
			Controls.Add(tb_currentPrinter);
			Controls.Add(label4);
			Controls.Add(tab_Control);
			Controls.Add(lbl_WorklistInfo);
			Controls.Add(menuStrip1);
			Name = "cRefLabWorkstation";
			Size = new System.Drawing.Size(1024, 710);
			((System.ComponentModel.ISupportInitialize)(fg_SampleList)).EndInit();
			menuStrip1.ResumeLayout(false);
			menuStrip1.PerformLayout();
			tab_Control.ResumeLayout(false);
			Tab_Patient.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		private void btn_ChangeOutput_Click(object sender, EventArgs e)
		{
			var cod = new OutPutDeviceHelper();
			var od = cod.selectOutPutDevice(tb_currentPrinter,
				dPrintDialogType.noLabels);

			// An unknown type means no device was chosen, and the current device is kept.
			// Otherwise the fields are copied into the existing object instead of replacing it.
			if (od.type != kvDeviceType.unknown)
			{
				outputdevice.devid = od.devid;
				outputdevice.type = od.type;
				outputdevice.name = od.name;
			}
		}
	
		private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// The help page lives under the program data path, in the Help\Worklists folder.
			var filepath = string.Format("{0}\\Help\\Worklists\\TBWorklist.html", QSCommonEnv.programDataPath);
			try
			{
				System.Diagnostics.Process.Start(filepath);
			}
			catch (System.ComponentModel.Win32Exception noBrowser)
			{
				// Of the Win32Exception cases, only this error code shows a message; any other
				// code is ignored without notice.
				if (noBrowser.ErrorCode == -2147467259)
					MessageBox.Show(noBrowser.Message);
			}
			catch (Exception other)
			{
				MessageBox.Show(other.Message);
			}
		}

		private TextBox tb_Downloading;
		private ToolStripMenuItem download;
		private ToolStripMenuItem LabelPrint;
		/// <summary>
		/// Starts at -1 so that downloading stays off until InitControl copies the instrument's
		/// download device id.
		/// </summary>
		private Nullable<Int32> m_DownloadDevice = -1;
	}
}
