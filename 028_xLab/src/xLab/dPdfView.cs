/*
 * Shows the file names of the PDFs stored for one result of the patient's first sample and lets
 * the user attach another. The constructor finds the result by its rsid and lists what
 * ResultPdfModel reads for it; Add saves a new ResultPdfDto and, only when that save succeeds,
 * lists it and sets ResultPdfState.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
    /// <summary>
    /// The PDFs of a PDF result (resultpdf rows keyed by the result's r_id) of the patient's sample:
    /// lists them and adds another one.
    /// </summary>
    public class dPdfView : Form
    {
        private PatientDto m_Patient;
        private DResultDto m_Result;
        private ListBox lb_Pdfs;
        private Button btn_Add;
        private Button btn_Close;

        /// <summary>New once a PDF was added; null when none was.</summary>
        public eResultPdfState? ResultPdfState { get; private set; }

        public dPdfView(PatientDto patient_, int rsid_)
        {
            InitializeComponent();
            m_Patient = patient_;
            // Only the first visit's first sample is searched; Find yields null when no result has
            // this rsid.
            m_Result = m_Patient.Visits[0].Samples[0].resultList.Find(r => r.r_rsid == rsid_);
            foreach (ResultPdfDto pdf in ResultPdfModel.Read(m_Result?.r_id, false))
                lb_Pdfs.Items.Add(pdf.file);
        }

        private void btn_Add_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "PDF (*.pdf)|*.pdf" })
            {
                // With no result found, Add returns before the file dialog opens.
                if (m_Result == null || dlg.ShowDialog() != DialogResult.OK) return;
                // key carries the result's r_id as text, linking the new PDF to that result.
                ResultPdfDto pdf = new ResultPdfDto { key = m_Result.r_id.ToString(), file = dlg.FileName, Status = eStatus.New };
                if (!ResultPdfModel.InsertOrUpdate(pdf, m_Patient.Visits[0].Samples[0])) return;
                lb_Pdfs.Items.Add(pdf.file);
                ResultPdfState = eResultPdfState.New;
            }
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            lb_Pdfs = new ListBox { Location = new Point(12, 12), Size = new Size(460, 200), Name = "lb_Pdfs" };
            btn_Add = new Button { Location = new Point(397, 222), Size = new Size(75, 23), Name = "btn_Add", Text = "Add PDF" };
            btn_Close = new Button { Location = new Point(12, 222), Size = new Size(75, 23), Name = "btn_Close", Text = "Close" };
            btn_Add.Click += btn_Add_Click;
            btn_Close.Click += btn_Close_Click;
            ClientSize = new Size(484, 257);
            Controls.AddRange(new Control[] { lb_Pdfs, btn_Add, btn_Close });
            Name = "dPdfView";
            Text = "Result PDFs";
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
