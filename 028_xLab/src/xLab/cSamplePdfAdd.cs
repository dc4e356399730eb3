/*
 * Lets the user pick a lab sample by accession number, list its stored PDF attachments, view them,
 * attach new PDF files and remove old ones. The patient finder raises a selection, and
 * SetupPatientSample then loads the patient and first sample, shows a header line and fills the
 * attachment grid. "Attach a File" asks for a PDF, opens it as the shared stream and shows it in
 * the viewer; Save then copies that stream into a new Sample_Pdf record and rebuilds the grid.
 * Checking a row's View box opens the stored bytes in the viewer, and checking Remove marks that
 * record inactive. The stream, m_NewFileLoaded and initialize fields are shared by these handlers,
 * and ResetStream closes the viewer and the stream between uses.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using xLabShared;
using xLab.Enums;

namespace xLab
{
    public partial class cSamplePdfAdd : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Stream shown in the viewer: either a file opened by GetFilePath or a MemoryStream over
        /// stored attachment bytes.
        /// </summary>
        private Stream stream;
        private Patient m_Patient;
        private Sample m_Sample;
        /// <summary>
        /// Full path picked in the dialog; it becomes the new attachment's file value and is used
        /// for the duplicate check.
        /// </summary>
        private string FileName;
        /// <summary>
        /// Set while the View handler edits grid cells itself, so the CellChecked events those
        /// edits raise are ignored.
        /// </summary>
        private bool initialize;
        private CellStyle csSelected;
        private CellStyle csNotSelected;
        /// <summary>
        /// Grid row that currently has the csSelected style; -1 means none, and row 0 is the
        /// header.
        /// </summary>
        private int AttachmentSelectedRow = -1;
        private string m_CurrentAccno = string.Empty;
        /// <summary>
        /// True only while the viewer shows a file from disk that has not been saved yet; Save
        /// stores the stream only then, so viewing an existing attachment and pressing Save adds no
        /// copy.
        /// </summary>
        private bool m_NewFileLoaded;

        public cSamplePdfAdd()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Sets the finder to accession search, hooks its SelectionMade event, enlarges it and
        /// hides both group boxes, so only the search is visible at first.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;

            this.xFindPatient1.SelectionMade += new System.EventHandler(this.xFindPatient1_SelectionMade);
            this.xFindPatient1.setFindType(CommonControls.xFindPatientType.AccessionNumber);
            this.xFindPatient1.Clear();
            this.xFindPatient1.Visible = true;
            this.xFindPatient1.BackColor = System.Drawing.Color.Transparent;
            this.xFindPatient1.Location = new System.Drawing.Point(27, 100);
            this.xFindPatient1.Size = new System.Drawing.Size(890, 326);

            gb_Viewer.Visible = false;
            gb_Viewer.Location = new System.Drawing.Point(25, 83);
            gb_Viewer.Size = new System.Drawing.Size(965, 605);

            gb_Attachments.Visible = false;
        }
        /// <summary>
        /// Closes the viewer and any open stream and always reports false.
        /// </summary>
        public bool isDirty()
        {
            if (gViewer1 != null)
            {
                gViewer1.close();
            }
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
            return false;
        }

        /// <summary>
        /// An empty accession keeps the finder on screen and loads nothing.
        /// </summary>
        private void xFindPatient1_SelectionMade(object sender, EventArgs e)
        {
            m_CurrentAccno = xFindPatient1.selectedAccession;
            if (m_CurrentAccno == string.Empty)
            {
                xFindPatient1.Visible = true;
                return;
            }
            SetupPatientSample();
        }
        /// <summary>
        /// Rereads the patient for the current accession each time; Save and Cancel also call it to
        /// return from the viewer to the list. Only the first entry of samplist is used.
        /// </summary>
        private void SetupPatientSample()
        {
            PatientHelper patientState = new PatientHelper();
            m_Patient = patientState.readBySample(m_CurrentAccno);
            m_Sample = m_Patient.samplist[0];

            DateTimeHandler xDTH = new DateTimeHandler();

            String pInfo = m_Patient.pt_lname.Get() + "," + m_Patient.pt_fname.Get() + " " + m_Patient.pt_mi.Get() +
                   " DOB: " + xDTH.convertdbDate2str(m_Patient.pt_dob.Get()) + " Sex: " + m_Patient.pt_sex.Get() +
                   " Accession: " + m_Patient.samplist[0].s_accno.Get();

            lbl_currentRecord.Text = pInfo;
            lbl_currentRecord.Visible = true;

            xFindPatient1.Visible = false;
            if (m_Sample.SampleAttachments.Count > 0)
            {
                SetupFgAttachments(m_Patient);
            }
            else
            {
                // With no attachments only the header row is kept.
                fg_Attachments.Rows.Count = 1;
            }
            gb_Attachments.Visible = true;
        }

        /// <summary>
        /// Returns false when the dialog is cancelled or the user declines to attach a duplicate;
        /// the caller then shows the list again. Here the viewer is placed at the top at full
        /// height, over the hidden attachment list.
        /// </summary>
        private bool GetAndView()
        {
            stream = GetFilePath();
            if (stream == null)
            {
                return false;
            }
            gb_Viewer.Visible = true;
            gb_Viewer.Location = new System.Drawing.Point(25, 83);
            gb_Viewer.Size = new System.Drawing.Size(965, 605);
            gViewer1.open(stream);
            m_NewFileLoaded = true;
            return true;
        }

        /// <summary>
        /// The CellChecked handler is detached while rows are filled, so setting the boolean cells
        /// does not fire it, and is attached again at the end. The hidden "object" column holds
        /// each row's Sample_Pdf.
        /// </summary>
        private void SetupFgAttachments(Patient patient_)
        {
            fg_Attachments.CellChecked -= new RowColEventHandler(fg_Attachments_CellChecked);
            fg_Attachments.Rows.Count = 1;
            fg_Attachments.Cols.Count = 4;
            fg_Attachments.Cols[0].Name = "object";
            fg_Attachments.Cols[1].Name = "View";
            fg_Attachments.Cols[2].Name = "FileName";
            fg_Attachments.Cols[3].Name = "Remove";

            fg_Attachments.Cols["FileName"].AllowEditing = false;

            fg_Attachments.Rows[0]["Remove"] = "Remove";
            fg_Attachments.Rows[0]["FileName"] = "FileName";
            fg_Attachments.Rows[0]["View"] = "View";



            fg_Attachments.Cols["object"].Visible = false;
            fg_Attachments.Cols["Remove"].DataType = typeof(bool);
            fg_Attachments.Cols["View"].DataType = typeof(bool);


            // Styles for highlighting the row whose attachment is being viewed.
            this.csSelected = this.fg_Attachments.Styles.Add("Selected");
            this.csSelected.BackColor = System.Drawing.Color.Blue;
            this.csSelected.ForeColor = System.Drawing.Color.White;
            this.csSelected.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);

            this.csNotSelected = this.fg_Attachments.Styles.Add("NotSelected");
            this.csNotSelected.BackColor = System.Drawing.Color.White;
            this.csNotSelected.ForeColor = System.Drawing.Color.Black;
            this.csNotSelected.Font = new System.Drawing.Font(this.Font, System.Drawing.FontStyle.Bold);

            foreach (Sample_Pdf item in m_Sample.SampleAttachments)
            {
                fg_Attachments.Rows.Add();
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["object"] = item;
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["Remove"] = false;
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["FileName"] = item.file;
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["View"] = false;
            }
            fg_Attachments.CellChecked += new RowColEventHandler(fg_Attachments_CellChecked);
            fg_Attachments.AutoSizeCols();
        }

        private void fg_Attachments_CellChecked(object sender, RowColEventArgs e)
        {
            if (initialize) { return; }
            // Row 0 is the header.
            if (e.Row < 1) { return; }
            // Remove stores the record with INACTIVE status instead of deleting it, drops the
            // first in-memory attachment with the same file name, removes the grid row and closes
            // the viewer.
            if (e.Col == fg_Attachments.Cols.IndexOf("Remove"))
            {
                Sample_Pdf itmToView = (Sample_Pdf)fg_Attachments.Rows[e.Row]["object"];
                itmToView.Status = eStatus.INACTIVE;
                Sample_Pdf.InsertOrUpdate(itmToView);
                Sample_Pdf itemtoRemove = m_Sample.SampleAttachments.Find(a => a.file == itmToView.file);
                if (itemtoRemove != null)
                {
                    m_Sample.SampleAttachments.Remove(itemtoRemove);
                }
                fg_Attachments.Rows.Remove(e.Row);
                ResetStream();
            }
            // View opens the stored bytes in a shorter viewer placed below the grid, so both stay
            // visible; clearing m_NewFileLoaded keeps Save from storing these bytes again.
            if (e.Col == fg_Attachments.Cols.IndexOf("View"))
            {
                Sample_Pdf itmToView = (Sample_Pdf)fg_Attachments.Rows[e.Row]["object"];
                stream = new MemoryStream(itmToView.Data_);
                m_NewFileLoaded = false;
                gb_Viewer.Location = new System.Drawing.Point(26, 255);
                gb_Viewer.Size = new System.Drawing.Size(965, 352);
                gb_Viewer.Visible = true;
                gViewer1.open(stream);

                // Guards the reset of the View checkbox below, so unticking it does not run this
                // handler again.
                initialize = true;

                // The bounds check matters because rows may have been removed since the last
                // highlight.
                if (AttachmentSelectedRow > 0 && AttachmentSelectedRow < fg_Attachments.Rows.Count)
                { fg_Attachments.Rows[AttachmentSelectedRow].Style = csNotSelected; }

                AttachmentSelectedRow = e.Row;
                fg_Attachments.Rows[e.Row].Style = csSelected;

                fg_Attachments.Rows[e.Row]["View"] = false;
                fg_Attachments.AutoSizeCols();

                initialize = false;
            }
        }

        /// <summary>
        /// Returns an open read stream for the chosen PDF, or null. The duplicate check compares
        /// the full path with the file value of the first sample's existing attachments.
        /// </summary>
        private Stream GetFilePath()
        {
            System.IO.Stream stream = null;
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "pdf files|*.pdf";
                openFileDialog.Title = "Select the .PDF File";

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    FileName = openFileDialog.FileName;
                    if (m_Patient.samplist[0].SampleAttachments.Find(a => a.file == FileName) != null)
                    {
                        DialogResult res = MessageBox.Show("You have already attached this report to this sample" +
                         Environment.NewLine +
                         "File: " + FileName + "," +
                         Environment.NewLine +
                         "Do you want to attach it again?", "WARNING", MessageBoxButtons.YesNo);
                        // stream is still null here, so the caller treats a "No" like a cancel.
                        if (res == DialogResult.No) { return stream; }
                    }
                    stream = File.OpenRead(openFileDialog.FileName);
                }
            }
            return stream;
        }
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }
        /// <summary>
        /// Builds a record for the first sample with the chosen path as file. Seeking to 0 makes
        /// the copy start at the beginning wherever the viewer left the position.
        /// </summary>
        private void SavePdf()
        {
            Sample_Pdf pdf = new Sample_Pdf()
            { Sid = m_Patient.samplist[0].s_id.Get(), file = FileName };
            pdf.Data_ = new byte[stream.Length];
            using (var memoryStream = new MemoryStream())
            {
                stream.Seek(0, SeekOrigin.Begin);
                stream.CopyTo(memoryStream);
                pdf.Data_ = memoryStream.ToArray();
            }
            Sample_Pdf.InsertOrUpdate(pdf);
            // Also added to the in-memory list, which the duplicate check searches.
            m_Sample.SampleAttachments.Add(pdf);
        }
        private void ResetStream()
        {
            if (gViewer1 != null)
            {
                gViewer1.close();
            }
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
        }
        /// <summary>
        /// Returns the control to its search state and closes the viewer and stream.
        /// </summary>
        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            gb_Viewer.Visible = false;
            xFindPatient1.Visible = true;
            gb_Attachments.Visible = false;
            lbl_currentRecord.Visible = false;
            ResetStream();
        }
        private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The attachment list is hidden while a file is chosen and viewed, and shown again if
        /// nothing was opened.
        /// </summary>
        private void btn_Continue_Click(object sender, EventArgs e)
        {
            gb_Attachments.Visible = false;

            ResetStream();
            if (!GetAndView())
            {
                gb_Attachments.Visible = true;
            }
        }


        /// <summary>
        /// Closes the viewer group, stores the stream only for a newly opened file, then rebuilds
        /// the list.
        /// </summary>
        private void btn_SaveAttachment_Click(object sender, EventArgs e)
        {
            gb_Viewer.Visible = false;
            if (m_NewFileLoaded)
            {
                SavePdf();
                m_NewFileLoaded = false;
            }
            SetupPatientSample();
        }

        /// <summary>
        /// Nothing is stored; the list is rebuilt from the database.
        /// </summary>
        private void btn_CancelAttachment_Click(object sender, EventArgs e)
        {
            gb_Viewer.Visible = false;
            SetupPatientSample();
        }

        /// <summary>
        /// Same as Clear: back to the search state.
        /// </summary>
        private void btn_Done_Click(object sender, EventArgs e)
        {
            clearToolStripMenuItem_Click(sender, e);
        }
    }
}
