/*
 * A fixed-size modal form for editing one multiline text. On Load the box is filled from
 * ReasonText, so the caller sets ReasonText before showing the form. OK copies the box back into
 * ReasonText and records OK. Cancel records Cancel and leaves ReasonText untouched. Closing
 * through the title bar changes neither property, so EditorDialogResult keeps its initial Cancel.
 */
using System;
using System.Windows.Forms;

namespace xLab
{
    /// <summary>
    /// Edits a free text (the reason a sample is rejected). ReasonText holds the text given before
    /// ShowDialog and, after OK, the text entered; Cancel leaves it as it was. EditorDialogResult
    /// tells which button closed the dialog.
    /// </summary>
    public class dTextEditor : Form
    {
        private TextBox tb_Text;
        private Button btn_OK;
        private Button btn_Cancel;

        public string ReasonText { get; set; } = string.Empty;
        public DialogResult EditorDialogResult { get; private set; } = DialogResult.Cancel;

        public dTextEditor()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.tb_Text = new TextBox();
            this.btn_OK = new Button();
            this.btn_Cancel = new Button();
            this.SuspendLayout();
            this.tb_Text.Location = new System.Drawing.Point(12, 12);
            this.tb_Text.Multiline = true;
            this.tb_Text.Name = "tb_Text";
            this.tb_Text.ScrollBars = ScrollBars.Vertical;
            this.tb_Text.Size = new System.Drawing.Size(460, 200);
            this.btn_OK.Location = new System.Drawing.Point(316, 222);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
            this.btn_Cancel.Location = new System.Drawing.Point(397, 222);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            this.ClientSize = new System.Drawing.Size(484, 257);
            this.Controls.Add(this.tb_Text);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "dTextEditor";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reason";
            this.Load += new EventHandler(this.dTextEditor_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void dTextEditor_Load(object sender, EventArgs e)
        {
            tb_Text.Text = ReasonText;
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            ReasonText = tb_Text.Text;
            EditorDialogResult = DialogResult.OK;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            EditorDialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
