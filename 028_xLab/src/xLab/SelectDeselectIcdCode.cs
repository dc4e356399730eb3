using System;
using System.Collections.Generic;
using System.Windows.Forms;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
    /// <summary>
    /// Picks the ICD codes of a sample from the ICD list, the codes it has already checked. After
    /// OK, SelectedIcd holds the codes whose choice changed: checked ones with Status New,
    /// unchecked ones with Status Deleted; Canceled tells that the dialog was left without OK.
    /// </summary>
    public class SelectDeselectIcdCode : Form
    {
        private CheckedListBox clb_Icd;
        private Button btn_OK;
        private Button btn_Cancel;
        private readonly List<IcdDto> m_PreSelected;

        public bool Canceled { get; private set; } = true;
        public List<IcdDto> SelectedIcd { get; } = new List<IcdDto>();

        /// <summary>The caller passes false for the flag; what true would change is not known.</summary>
        public SelectDeselectIcdCode(List<IcdDto> preSelected_, bool flag_)
        {
            m_PreSelected = preSelected_;
            InitializeComponent();
            foreach (IcdDto icd in IcdModel.Persistent)
                clb_Icd.Items.Add(icd, m_PreSelected.Exists(p => p.icd_code == icd.icd_code));
        }

        private void InitializeComponent()
        {
            this.clb_Icd = new CheckedListBox();
            this.btn_OK = new Button();
            this.btn_Cancel = new Button();
            this.SuspendLayout();
            this.clb_Icd.CheckOnClick = true;
            this.clb_Icd.DisplayMember = "icd_code";
            this.clb_Icd.Location = new System.Drawing.Point(12, 12);
            this.clb_Icd.Name = "clb_Icd";
            this.clb_Icd.Size = new System.Drawing.Size(360, 304);
            this.btn_OK.Location = new System.Drawing.Point(216, 326);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Text = "OK";
            this.btn_OK.Click += new EventHandler(this.btn_OK_Click);
            this.btn_Cancel.Location = new System.Drawing.Point(297, 326);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            this.ClientSize = new System.Drawing.Size(384, 361);
            this.Controls.Add(this.clb_Icd);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.btn_Cancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "SelectDeselectIcdCode";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select ICD Codes";
            this.ResumeLayout(false);
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < clb_Icd.Items.Count; i++)
            {
                IcdDto icd = (IcdDto)clb_Icd.Items[i];
                bool was = m_PreSelected.Exists(p => p.icd_code == icd.icd_code);
                if (clb_Icd.GetItemChecked(i) == was)
                    continue;
                icd.Status = was ? eStatus.Deleted : eStatus.New;
                SelectedIcd.Add(icd);
            }
            Canceled = false;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
