/*
 * Lists the report printers ReportPrinterModel reads for a facility and hands back the chosen one
 * in Printer.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;

namespace xLab
{
    /// <summary>Picks one of the facility's report printers; Printer stays null on Cancel.</summary>
    public class dSelectPrinter : Form
    {
        private ListBox lb_Printers;
        private Button btn_OK;
        private Button btn_Cancel;

        public ReportPrinterDto Printer { get; private set; }

        public dSelectPrinter(int? facility_)
        {
            InitializeComponent();
            // Items stay ReportPrinterDto objects while the list shows their dev_name.
            lb_Printers.DisplayMember = "dev_name";
            foreach (ReportPrinterDto p in ReportPrinterModel.ReadReportPrinters(facility_))
                lb_Printers.Items.Add(p);
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // OK with nothing selected also leaves Printer null, just as Cancel does.
            Printer = lb_Printers.SelectedItem as ReportPrinterDto;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lb_Printers = new ListBox { Location = new Point(12, 12), Size = new Size(300, 160), Name = "lb_Printers" };
            btn_OK = new Button { Location = new Point(237, 182), Size = new Size(75, 23), Name = "btn_OK", Text = "OK" };
            btn_Cancel = new Button { Location = new Point(12, 182), Size = new Size(75, 23), Name = "btn_Cancel", Text = "Cancel" };
            btn_OK.Click += btn_OK_Click;
            btn_Cancel.Click += btn_Cancel_Click;
            ClientSize = new Size(324, 217);
            Controls.AddRange(new Control[] { lb_Printers, btn_OK, btn_Cancel });
            Name = "dSelectPrinter";
            Text = "Select Printer";
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
