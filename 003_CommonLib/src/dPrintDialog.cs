/*
 * Lets the user pick an output device, such as a printer, fax, host, email server or label
 * printer. The constructor fixes which kinds to offer and prepares an in-memory table. When the
 * form is shown, the builders for that kind append rows to the table, which is then copied into a
 * flex grid whose type, id and device id columns are hidden. A mouse down on a data row copies
 * that row into the Selected properties and reveals the output field and the OK button. Callers
 * read SelectedType after the form closes; it is None unless a row was clicked and Cancel was not
 * pressed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLabShared;

namespace CommonLib
{
    public class dPrintDialog : Form
    {
        private xDeviceHelper dh;
        private HostHelper hh;

        private List<xReportPrinter> PrinterList;
        private List<xLabelPrinter> LabelPrinterList;
        private List<xFaxPrinter> FaxList;
        private List<Host> HostList;
        /// <summary>
        /// The rows that the list builders gather before they are copied into the grid: dType and
        /// dTypeName hold the kind, dID holds the kind-specific id, dName holds the device name and
        /// deviceId holds the device's own id.
        /// </summary>
        private DataTable dtList;
        private dPrintDialogType _type { get; set; }

        private System.ComponentModel.IContainer components = null;
        private C1FlexGrid fg_device;
        private System.Windows.Forms.Label lbl_OutTo;
        private System.Windows.Forms.TextBox tb_outTo;
        private System.Windows.Forms.Button btn_OK;
        private System.Windows.Forms.Button btn_Cancel;

        /// <summary>
        /// The four Selected values are set only by fg_device_MouseDown. SelectedType is reset to
        /// None when the form is shown and when Cancel is pressed.
        /// </summary>
        public kvDeviceType SelectedType { get; set; }
        public int SelectedID { get; set; }
        public string SelectedName { get; set; }
        public int SelectedDeviceId { get; set; }

        /// <summary>
        /// Only the dialog type is stored here; devices are read when Shown fires, not at
        /// construction.
        /// </summary>
        public dPrintDialog(dPrintDialogType type)
        {
            InitializeComponent();

            _type = type;

            dh = new xDeviceHelper();
            hh = new HostHelper();

            this.dtList = new DataTable();
            // These column names are the keys that every list builder and the Shown handler write
            // and read.
            dtList.Columns.Add("dType", typeof(kvDeviceType));
            dtList.Columns.Add("dTypeName", typeof(string));
            dtList.Columns.Add("dID", typeof(int));
            dtList.Columns.Add("dName", typeof(string));
            dtList.Columns.Add("deviceId", typeof(int));
        }

        private void printerList()
        {
            PrinterList = new List<xReportPrinter>();
            // The read result replaces the empty list created on the line above.
            PrinterList = dh.readReportPrinterAll(xDeviceHelper.ePrinterLocation.All);

            foreach (xReportPrinter prt in PrinterList)
            {
                DataRow dr = dtList.NewRow();
                dr["dType"] = kvDeviceType.Printer;
                dr["dTypeName"] = "Printer";
                // dID holds the report-printer id, while deviceId holds the id of the underlying
                // device.
                dr["dID"] = prt.rpd_id.Get();
                dr["dName"] = prt.device.dev_name.Get();
                dr["deviceId"] = prt.device.dev_id.Get();
                dtList.Rows.Add(dr);
            }
        }

        private void emailList()
        {
            eMailHelper em = new eMailHelper();
            eMailServer server = em.readEmailServer();

            // With no email server read, no row is added and the dialog simply offers none.
            if (server == null) return;

            DataRow dr = dtList.NewRow();
            dr["dType"] = kvDeviceType.EmailServer;
            dr["dTypeName"] = "Email Server";
            // An email server has only device_id, so the same value fills both dID and deviceId.
            dr["dID"] = server.device_id.Get();
            dr["dName"] = server.name.Get();
            dr["deviceId"] = server.device_id.Get();
            dtList.Rows.Add(dr);
        }

        private void labelPrinterList()
        {
            LabelPrinterList = new List<xLabelPrinter>();
            LabelPrinterList = dh.readLabelPrinterAll();

            foreach (xLabelPrinter prt in LabelPrinterList)
            {
                DataRow dr = dtList.NewRow();
                dr["dType"] = kvDeviceType.LabelPrinter;
                dr["dTypeName"] = "Label Printer";
                dr["dID"] = prt.lpd_id.Get();
                dr["dName"] = prt.device.dev_name.Get();
                dr["deviceId"] = prt.device.dev_id.Get();
                dtList.Rows.Add(dr);
            }
        }

        private void faxList()
        {
            FaxList = new List<xFaxPrinter>();
            FaxList = dh.readFaxPrinterAll();

            foreach (xFaxPrinter prt in FaxList)
            {
                DataRow dr = dtList.NewRow();
                dr["dType"] = kvDeviceType.Fax;
                dr["dTypeName"] = "Fax";
                dr["dID"] = prt.fax_id.Get();
                dr["dName"] = prt.device.dev_name.Get();
                dr["deviceId"] = prt.device.dev_id.Get();
                dtList.Rows.Add(dr);
            }
        }

        /// <summary>
        /// Sender and Output hosts are listed for HostResults or AllOutput, Charges hosts for
        /// HostCharges.
        /// </summary>
        private void hostList(dPrintDialogType _type)
        {
            // Hosts not matching the dialog type are skipped with continue before their row is
            // added, so the row from NewRow is dropped. For example, HostCharges lists only
            // Charges hosts, as OutboundCharges.
            HostList = new List<Host>();
            HostList = hh.readAllHosts(false);

            DataRow dr = null;

            foreach (Host sh in HostList)
            {
                dr = dtList.NewRow();
                if (sh.host_type == HostType.Sender)
                {
                    if (_type == dPrintDialogType.HostResults || _type == dPrintDialogType.AllOutput)
                    {
                        dr["dType"] = kvDeviceType.HostResults;
                    }
                    else continue;
                }
                else if (sh.host_type == HostType.Output)
                {
                    if (_type == dPrintDialogType.HostResults || _type == dPrintDialogType.AllOutput)
                    {
                        dr["dType"] = kvDeviceType.Output;
                    }
                    else continue;
                }
                else if (sh.host_type == HostType.Charges)
                {
                    if (_type == dPrintDialogType.HostCharges)
                    {
                        dr["dType"] = kvDeviceType.OutboundCharges;
                    }
                    else continue;
                }
                else continue;

                // Every listed host gets the "Host Results" label.
                dr["dTypeName"] = "Host Results";
                // For hosts, dID comes from host_Devid and deviceId from the attached device.
                dr["dID"] = sh.host_Devid;
                dr["dName"] = sh.device.dev_name.Get();
                dr["deviceId"] = sh.device.dev_id.Get();
                dtList.Rows.Add(dr);
            }
        }

        private void fileIoList(dPrintDialogType _type)
        {
            List<xFileIO> fileIOList = dh.readFileIoAll();
        }

        private void dPrintDialog_Shown(object sender, EventArgs e)
        {
            // Output field, label and OK stay hidden until a row is clicked, so OK can only close
            // the dialog after a choice.
            this.btn_OK.Visible = false;
            this.tb_outTo.Visible = false;
            this.lbl_OutTo.Visible = false;

            this.SelectedType = kvDeviceType.None;

            // Each dialog type selects its builders, and the order of calls is the order of rows;
            // any other type leaves the table empty and the grid shows only its header.
            switch (_type)
            {
                case dPrintDialogType.Printer:
                    printerList();
                    break;
                case dPrintDialogType.Fax:
                    faxList();
                    break;
                case dPrintDialogType.HostResults:
                case dPrintDialogType.HostCharges:
                    hostList(_type);
                    break;
                case dPrintDialogType.PrinterAndFax:
                    printerList();
                    faxList();
                    break;
                case dPrintDialogType.AllOutput:
                    printerList();
                    faxList();
                    hostList(_type);
                    emailList();
                    break;
                case dPrintDialogType.LabelPrinter:
                    labelPrinterList();
                    break;
                default:
                    break;
            }

            // Six columns are used, with column 0 hidden by the designer's ColumnInfo; setting
            // Rows.Count to 1 keeps only the header row 0.
            this.fg_device.Cols.Count = 6;
            this.fg_device.Rows.Count = 1;

            // Naming the columns lets rows be addressed by name below; the grid uses "deviceid"
            // where dtList uses "deviceId".
            this.fg_device.Cols[1].Name = "dType";
            this.fg_device.Cols[2].Name = "dID";
            this.fg_device.Cols[3].Name = "dTypeName";
            this.fg_device.Cols[4].Name = "dName";
            this.fg_device.Cols[5].Name = "deviceid";

            this.fg_device.Rows[0][3] = "Device Type";
            this.fg_device.Rows[0][4] = "Device Name";

            // Type, id and device id stay in hidden columns so that a click can return them
            // without showing them.
            this.fg_device.Cols[1].Visible = false;
            this.fg_device.Cols[2].Visible = false;
            this.fg_device.Cols[5].Visible = false;

            foreach (DataRow dr in dtList.Rows)
            {
                this.fg_device.Rows.Add();
                // The Device Type cell is filled from dType, not copied from dtList's dTypeName;
                // kinds without a case leave it empty.
                switch ((kvDeviceType)dr["dType"])
                {
                    case kvDeviceType.Fax:
                        this.fg_device.Rows[this.fg_device.Rows.Count - 1]["dTypeName"] = "Fax";
                        break;
                    case kvDeviceType.Printer:
                        this.fg_device.Rows[this.fg_device.Rows.Count - 1]["dTypeName"] = "Printer";
                        break;
                    case kvDeviceType.HostResults:
                        this.fg_device.Rows[this.fg_device.Rows.Count - 1]["dTypeName"] = "Host Results";
                        break;
                    case kvDeviceType.LabelPrinter:
                        this.fg_device.Rows[this.fg_device.Rows.Count - 1]["dTypeName"] = "Label Printer";
                        break;
                    default:
                        break;
                }
                // Rows.Count - 1 is the row added at the top of this iteration.
                this.fg_device.Rows[this.fg_device.Rows.Count - 1]["dType"] = dr["dType"];
                this.fg_device.Rows[this.fg_device.Rows.Count - 1]["dID"] = dr["dID"];
                this.fg_device.Rows[this.fg_device.Rows.Count - 1]["dName"] = dr["dName"].ToString();
                this.fg_device.Rows[this.fg_device.Rows.Count - 1]["deviceid"] = dr["deviceId"];
            }
            this.fg_device.ExtendLastCol = true;
            this.fg_device.AutoSizeCols();

            this.fg_device.MouseDown += new MouseEventHandler(fg_device_MouseDown);
        }

        private void fg_device_MouseDown(object sender, MouseEventArgs e)
        {
            // Row 0 is the header, and a press outside the data rows gives a value outside
            // 1..Rows.Count-1, so both cases are ignored.
            int row = this.fg_device.MouseRow;
            if (row < 1 || row > this.fg_device.Rows.Count - 1)
            {
                return;
            }
            this.SelectedName = this.fg_device.Rows[row]["dName"].ToString();
            // The enum stored in the cell is read back through Convert.ToInt32 and cast to
            // kvDeviceType.
            this.SelectedType = (kvDeviceType)Convert.ToInt32(this.fg_device.Rows[row]["dtype"]);
            this.SelectedID = Convert.ToInt32(this.fg_device.Rows[row]["dID"]);
            this.SelectedDeviceId = Convert.ToInt32(this.fg_device.Rows[row]["deviceid"]);

            this.tb_outTo.Text = this.fg_device.Rows[row]["dName"].ToString();
            this.lbl_OutTo.Visible = true;
            this.tb_outTo.Visible = true;
            this.btn_OK.Visible = true;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Only SelectedType is cleared, so the other Selected values keep the last click;
            // callers should test SelectedType first.
            this.SelectedType = kvDeviceType.None;
            this.Close();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // OK leaves the values set by the most recent row click.
            this.Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the controls and wires the Shown event, which loads the device list, so the grid
        /// stays empty until the form is displayed.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbl_OutTo = new System.Windows.Forms.Label();
            this.tb_outTo = new System.Windows.Forms.TextBox();
            this.btn_OK = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.fg_device = new C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_device)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_OutTo
            // 
            this.lbl_OutTo.AutoSize = true;
            this.lbl_OutTo.Location = new System.Drawing.Point(12, 360);
            this.lbl_OutTo.Name = "lbl_OutTo";
            this.lbl_OutTo.Size = new System.Drawing.Size(54, 13);
            this.lbl_OutTo.TabIndex = 1;
            this.lbl_OutTo.Text = "Output to:";
            // 
            // tb_outTo
            // 
            this.tb_outTo.Location = new System.Drawing.Point(72, 357);
            this.tb_outTo.Name = "tb_outTo";
            this.tb_outTo.Size = new System.Drawing.Size(241, 20);
            this.tb_outTo.TabIndex = 2;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(322, 353);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 3;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(322, 393);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // fg_device
            // 
            this.fg_device.AllowDragging = AllowDraggingEnum.None;
            this.fg_device.AllowEditing = false;
            this.fg_device.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_device.Location = new System.Drawing.Point(12, 12);
            this.fg_device.Name = "fg_device";
            this.fg_device.Rows.DefaultSize = 19;
            this.fg_device.Size = new System.Drawing.Size(387, 319);
            this.fg_device.TabIndex = 0;
            // 
            // dPrintDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(411, 428);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.tb_outTo);
            this.Controls.Add(this.lbl_OutTo);
            this.Controls.Add(this.fg_device);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dPrintDialog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Select Output Device";
            this.Shown += new System.EventHandler(this.dPrintDialog_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_device)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
