using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;

namespace xLab
{
    /// <summary>Faxes a report: asks for the fax number and queues the fax on the fax printer.</summary>
    public class dFaxDialog : Form
    {
        private FaxPrinterDto m_FaxPrinter;
        private Stream m_Stream;
        private FENRILIAMessageType m_Type;
        private TextBox tb_FaxNumber;
        private Button btn_Send;
        private Button btn_Cancel;

        public dFaxDialog(FaxPrinterDto faxPrinter_, int? facility_, Stream stream_, FENRILIAMessageType type_)
        {
            InitializeComponent();
            m_FaxPrinter = faxPrinter_;
            m_Stream = stream_;
            m_Type = type_;
        }

        private void btn_Send_Click(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tb_FaxNumber.Text)) return;
            APExport.FaxStream(m_Stream, m_FaxPrinter, new FaxReceipentDto { faxnumber = tb_FaxNumber.Text.Trim() }, kvPriority.Normal, null, m_Type);
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            var lbl = new Label { Location = new Point(12, 15), Size = new Size(80, 20), Text = "Fax Number:" };
            tb_FaxNumber = new TextBox { Location = new Point(98, 12), Size = new Size(180, 20), Name = "tb_FaxNumber" };
            btn_Send = new Button { Location = new Point(203, 44), Size = new Size(75, 23), Name = "btn_Send", Text = "Send" };
            btn_Cancel = new Button { Location = new Point(12, 44), Size = new Size(75, 23), Name = "btn_Cancel", Text = "Cancel" };
            btn_Send.Click += btn_Send_Click;
            btn_Cancel.Click += btn_Cancel_Click;
            ClientSize = new Size(290, 79);
            Controls.AddRange(new Control[] { lbl, tb_FaxNumber, btn_Send, btn_Cancel });
            Name = "dFaxDialog";
            Text = "Fax";
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
