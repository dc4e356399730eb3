/*
 * A user control that lets the user pick a QC report format and an output target, and keeps the
 * choice in one mutable OutPut record that the read-only properties expose. Initialize fills both
 * combo boxes and clears all error marks. The output list holds fixed targets, an optional e-mail
 * entry and the report printers read from DeviceModel. The two SelectedIndexChanged handlers copy
 * each new choice into the record, and picking File shows the folder row. The host calls SetError
 * to flag a field it judged invalid.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
	public partial class SelectQcOutput : UserControl
	{
		#region Variables

		/// <summary>
		/// Created only in setupCBoxOutput, so Initialize must run before any property below is
		/// read; until then it is null.
		/// </summary>
		OutPut currentOutput;

		#endregion

		#region Properties

		public string OutPath
		{
			get { return this.currentOutput.qcPath; }
		}
		
		public QcOutPutType OutPutType
		{
			get { return this.currentOutput.type; }
		}
		
		public QcReportFormats ReportFormat
		{
			get { return this.currentOutput.qcReportFormat; }
		}
		
		/// <summary>
		/// Zero for the fixed targets; the e-mail entry carries the server's idx and each printer
		/// entry its rpd_id.
		/// </summary>
		public int? OutPutId
		{
			get { return this.currentOutput.OutID; }
		}
		
		public string OutPutName
		{
			get { return this.currentOutput.OutName; }
		}
        #endregion

        #region ErrorField Enum
        public enum ErrorField
        {
            ReportFormat = 0,
            Output = 1,
            Path = 2
        }
        #endregion

        #region Constructor
        public SelectQcOutput()
		{
			this.InitializeComponent();
		}
		#endregion

		#region Methods
		
		/// <summary>
		/// Both handlers are detached while the lists are rebound, because binding and the forced
		/// index 0 would raise them, and on the first call they would write to a still-null
		/// currentOutput.
		/// </summary>
		public void Initialize()
		{
			// Report Format
			cb_ReportFormat.SelectedIndexChanged -= Cb_ReportFormat_SelectedIndexChanged;
			cb_ReportFormat.DataSource = null;
			cb_ReportFormat.Items.Clear();
			
			// Enum.GetNames orders names by value, and the handler casts the selected index back
			// to the enum, so index 3 becomes value 3; this holds while the enum's values run 0,
			// 1, 2 in step.
			string[] tt = Enum.GetNames(typeof(QcReportFormats));
			cb_ReportFormat.DataSource = tt;
			cb_ReportFormat.SelectedIndex = 0;
			
			cb_ReportFormat.SelectedIndexChanged += Cb_ReportFormat_SelectedIndexChanged;
			
			// Output To
			cb_OutPut.SelectedIndexChanged -= cb_OutPut_SelectedIndexChanged;
			// Also replaces currentOutput, so a second Initialize drops any earlier target, format
			// and path.
			this.setupCBoxOutput();
			
			cb_OutPut.SelectedIndex = 0;
			
			cb_OutPut.SelectedIndexChanged += cb_OutPut_SelectedIndexChanged;
			
			// An empty message removes the error icon from each control.
			err.SetError(cb_ReportFormat, "");
			err.SetError(cb_OutPut, "");
			err.SetError(tb_browse, "");
		}

		/// <summary>
		/// A field value outside the three cases is ignored; passing an empty string clears that
		/// field's mark.
		/// </summary>
		public void SetError(ErrorField field_, string errmsg_)
		{
            switch (field_)
            {
                case ErrorField.ReportFormat:
                    this.err.SetError(this.cb_ReportFormat, errmsg_);
                    break;

                case ErrorField.Output:
                    this.err.SetError(this.cb_OutPut, errmsg_);
                    break;

                case ErrorField.Path:
                    this.err.SetError(this.tb_browse, errmsg_);
                    break;
            }
        }
		
		
		#endregion

		#region Events

		void Cb_ReportFormat_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.currentOutput.qcReportFormat = (QcReportFormats) this.cb_ReportFormat.SelectedIndex;
			this.err.SetError(this.cb_ReportFormat, "");
		}
		
		/// <summary>
		/// Only the id, name and type are copied from the chosen entry, so the report format and
		/// path already held in currentOutput are kept.
		/// </summary>
		void cb_OutPut_SelectedIndexChanged(object sender, EventArgs e)
		{
			err.SetError(this.cb_OutPut, "");
			
			// The as cast yields null when nothing is selected, and the handler then leaves
			// currentOutput unchanged.
			OutPut obj = cb_OutPut.SelectedItem as OutPut;
			if (obj == null)
				return;

			this.currentOutput.OutID = obj.OutID;
			this.currentOutput.OutName = obj.OutName;

			if (obj.type == QcOutPutType.File)
				this.browseFileOn();
			else
				this.browseFileOff();
			this.currentOutput.type = obj.type;
		}
		#endregion

		#region Private

		private OutPut AddType(QcOutPutType Type_, int? Id_, string Name_)
		{
			OutPut Out = new OutPut
				{
						type = Type_
						, OutID = Id_
						, OutName = Name_
				};
			
			return Out;
		}
		
		private void setupCBoxOutput()
		{
			List<OutPut> items = new List<OutPut>();
			List<ReportPrinterDto> printers = DeviceModel.ReadReportPrinters();

			// A None placeholder goes first, so index 0, selected below, means no target has been
			// chosen yet.
			items.Add(AddType(QcOutPutType.None, 0, "<Select>"));
			items.Add(AddType(QcOutPutType.Screen, 0, "Screen"));
			items.Add(AddType(QcOutPutType.File, 0, "File"));
			items.Add(AddType(QcOutPutType.Fax, 0, "Fax"));
			
			// The eMail entry is added only when a server record exists for the current facility.
			EmailServerDto Email = EmailServerModel.Read(QSCommonEnv.Facility);
			
			if(Email != null)
			{
				items.Add(AddType(QcOutPutType.Email, Email.idx, "eMail"));
			}
			
			items.Add(AddType(QcOutPutType.MicrosoftWord, 0, "Microsoft Word"));
			items.Add(AddType(QcOutPutType.MicrosoftExcel, 0, "Microsoft Excel"));
			items.Add(AddType(QcOutPutType.SimpleCommaSeparated, 0, "Comma Separated FIle"));

		    // One Printer entry per report printer, listed after all fixed targets.
		    foreach (var row in printers)
		    {
		        items.Add(AddType(QcOutPutType.Printer, row.rpd_id, row.dev_name));
		    }

			BindingSource bs = new BindingSource();
			bs.DataSource = items;

			// The combo is bound to the list itself; OutName is shown and OutID is the value.
			this.cb_OutPut.DataSource = bs.DataSource;
			this.cb_OutPut.DisplayMember = "OutName";
			this.cb_OutPut.ValueMember = "OutID";

			cb_OutPut.SelectedIndex = 0;

			// A fresh record matching the "<Select>" entry, with PDF as the starting report
			// format.
			this.currentOutput = new OutPut
				{
					type = QcOutPutType.None
					, OutID = 0
					, OutName = string.Empty
					, qcReportFormat = QcReportFormats.PDF
				};
		}
		
		private void browseFileOff()
		{
			lbl_browse.Visible = false;
			tb_browse.Visible = false;
			btn_browse.Visible = false;
		}
		
		private void browseFileOn()
		{
			lbl_browse.Visible = true;
			tb_browse.Visible = true;
			btn_browse.Visible = true;
		}
		#endregion

		#region Page Controls' Events
		void btn_browse_Click(object sender, EventArgs e)
		{
			// Clearing first means a cancelled dialog leaves the path empty rather than keeping
			// the old one.
			this.tb_browse.Text = string.Empty;
			this.currentOutput.qcPath = string.Empty;
			
			// The dialog picks a folder, so OutPath holds a directory, not a file name.
			using(FolderBrowserDialog dialog = new FolderBrowserDialog())
			{
				if(dialog.ShowDialog() == DialogResult.OK)
				{
					this.tb_browse.Text = dialog.SelectedPath;
					this.currentOutput.qcPath = dialog.SelectedPath;
				}
			}
		}
		
		#endregion
		
		#region OutPut Class

		/// <summary>
		/// Serves both as each row of the output list, where only type, id and name are set, and as
		/// currentOutput, which also carries the chosen format and folder path.
		/// </summary>
		class OutPut
		{
			int? _id;
			string _name;
			QcOutPutType _type;
			
			// report format
			QcReportFormats _ReportFormat;
			
			// File path
			string _path;

			public string qcPath
			{
				get { return _path; }
				set { _path = value; }
			}
			
			public QcReportFormats qcReportFormat
			{
				get { return _ReportFormat; }
				set { _ReportFormat = value; }
			}
			
			public QcOutPutType type
			{
				get { return _type; }
				set { _type = value; }
			}

			public int? OutID
			{
				get { return _id; }
				set { _id = value; }
			}

			public string OutName
			{
				get { return _name; }
				set { _name = value; }
			}
			
			public OutPut() { }
			
			public OutPut(QcOutPutType type, int? id, string name)
			{
				this._type = type;
				this._id = id;
				this._name = name;
			}
		}
		#endregion
	}
}
