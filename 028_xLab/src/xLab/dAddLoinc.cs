using System;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;

namespace xLab
{
    /// <summary>
    /// Adds a LOINC code that loinccodes does not hold yet, with the short name the user gives it.
    /// ShortName stays empty when the user cancels or gives no name.
    /// </summary>
    public class dAddLoinc : Form
    {
        private TextBox tb_ShortName;
        private readonly string m_Code;

        public string ShortName { get; private set; } = string.Empty;

        public dAddLoinc(string code_, string name_, string xLabCode_)
        {
            m_Code = code_;
            InitializeComponent();
            Text = $"Add LOINC {code_} for {xLabCode_} {name_}";
            tb_ShortName.Text = name_;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(tb_ShortName.Text) && LoincModel.Insert(new LoincDto { loinc_num = m_Code, shortname = tb_ShortName.Text.Trim() }))
                ShortName = tb_ShortName.Text.Trim();
            Close();
        }

        private void InitializeComponent()
        {
            tb_ShortName = new TextBox { Name = "tb_ShortName", Location = new Point(100, 20), Size = new Size(260, 20), TabIndex = 0 };
            Button btn_OK = new Button { Name = "btn_OK", Text = "Add", Location = new Point(204, 55), Size = new Size(75, 23), TabIndex = 1 };
            Button btn_Cancel = new Button { Name = "btn_Cancel", Text = "Cancel", Location = new Point(285, 55), Size = new Size(75, 23), TabIndex = 2, DialogResult = DialogResult.Cancel };
            btn_OK.Click += new EventHandler(btn_OK_Click);
            Controls.Add(new Label { Text = "Short Name", Location = new Point(20, 23), AutoSize = true });
            Controls.AddRange(new Control[] { tb_ShortName, btn_OK, btn_Cancel });
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            ClientSize = new Size(380, 92);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "dAddLoinc";
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
