using System;
using System.Windows.Forms;
using xLab.Common;

namespace xLab
{
    /// <summary>Looks up patients by name in a web-portal client's database (PortalPatientRepository).</summary>
    public class dFindClientPatient : Form
    {
        private PortalClientDto m_Client;
        private TextBox tb_LastName;
        private TextBox tb_FirstName;
        private DataGridView dgv_Patients;

        public dFindClientPatient(PortalClientDto client_)
        {
            m_Client = client_;
            InitializeComponent();
        }

        private void btn_Find_Click(object sender, EventArgs e)
        {
            // No client chosen yet: there is no database to look in.
            if (m_Client == null) return;
            PortalPatientRepository repository = new PortalPatientRepository
            {
                LookupData = new PortalPatientLookupDTO { patient_lname = tb_LastName.Text, patient_fname = tb_FirstName.Text }
            };
            dgv_Patients.DataSource = repository.GetPatientDetailsList_FromQuery(m_Client, 0, 100);
        }

        private void InitializeComponent()
        {
            tb_LastName = new TextBox { Name = "tb_LastName", Location = new System.Drawing.Point(80, 12), Width = 150 };
            tb_FirstName = new TextBox { Name = "tb_FirstName", Location = new System.Drawing.Point(320, 12), Width = 150 };
            Button btn_Find = new Button { Name = "btn_Find", Text = "Find", Location = new System.Drawing.Point(490, 10) };
            dgv_Patients = new DataGridView { Name = "dgv_Patients", Location = new System.Drawing.Point(12, 44), Size = new System.Drawing.Size(560, 300), ReadOnly = true, AllowUserToAddRows = false };
            btn_Find.Click += btn_Find_Click;
            Controls.Add(new Label { Text = "Last Name:", Location = new System.Drawing.Point(12, 15), AutoSize = true });
            Controls.Add(new Label { Text = "First Name:", Location = new System.Drawing.Point(250, 15), AutoSize = true });
            Controls.AddRange(new Control[] { tb_LastName, tb_FirstName, btn_Find, dgv_Patients });
            AcceptButton = btn_Find;
            ClientSize = new System.Drawing.Size(584, 356);
            StartPosition = FormStartPosition.CenterParent;
            Text = "Find Client Patient";
        }
    }
}
