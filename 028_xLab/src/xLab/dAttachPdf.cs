/*
 * Lists one sample's file attachments in a grid and lets the user view, exclude, remove or add
 * them, then writes the changes back through SamplePdfModel. On Shown it empties the temp viewer
 * folder, reads the patient by accession, takes the first sample of the first visit, and fills the
 * grid from that sample's SamplePdf list. Each grid row keeps its SamplePdfDto in the hidden
 * "object" column. Checkbox changes go through Fg_Attachments_CellChecked, which sets the dto's
 * Status and the row style, and Save walks the grid and persists rows by that status. The shared
 * stream field holds the copy of the document last opened for viewing, and GvPrint prints it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;
using System.IO;
using C1.Win.C1FlexGrid;
using System.Linq;
using xLabShared;
using prineTia.Framework;
using xLab.Enums;
using GhostViewer;

namespace xLab
{
    public partial class dAttachPdf : Form
    {
        /// <summary>
        /// Copy of the attachment last opened with View; replaced on each View click, closed by
        /// ResetStream and read by GvPrint.
        /// </summary>
        Stream stream;

        /// <summary>
        /// Folder under common application data where attachments for the external viewer are
        /// written; it is emptied each time the form is shown.
        /// </summary>
        private string m_ViewPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), 
            "TorsaLor", "temp", @"Viewer");
        /// <summary>
        /// Collects the full path of each temp file handed to the external viewer.
        /// </summary>
        List<string> m_FilesToDelete = new List<string>();

        PatientDto m_Patient;
        SampleDto m_Sample;

        public string m_CurrentAccno { get; set; }
        string FileName;

        /// <summary>
        /// Grid row index of the attachment last viewed, drawn with csSelected; -1 means none, and
        /// row 0 is the header, so real values start at 1.
        /// </summary>
        int AttachmentSelectedRow = -1;

        /// <summary>
        /// While true, the CellChecked handler returns at once, so its own writes to the View cell
        /// do not re-enter it.
        /// </summary>
        bool initialize = false;

        C1.Win.C1FlexGrid.CellStyle csSelected;
        C1.Win.C1FlexGrid.CellStyle csNotSelected;
        C1.Win.C1FlexGrid.CellStyle csDeleted;

        /// <summary>
        /// Only the accession is stored here; all data loading waits for the Shown event.
        /// </summary>
        public dAttachPdf(string accno_)
        {
            m_CurrentAccno = accno_;
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: the temp folder is cleared, the print callback registered and the patient
        /// read before the grid is built. Visits[0].Samples[0] throws if the patient has no visit
        /// or the visit has no sample.
        /// </summary>
        private void dAttachPdf_Shown(object sender, EventArgs e)
        {
            CleanUpFiles(m_ViewPath);

            gViewer1.SetToolStripItems(new Dictionary<kvGvMenu, Func<object>>()
                { { kvGvMenu.Print, GvPrint } });
            m_Patient = PatientModel.Read(m_CurrentAccno, ePatientRead.SampleAccno);

            // Get first sample.
            m_Sample = m_Patient.Visits[0].Samples[0];
            Text = "Attach PDF Files for " + m_Patient.pt_lname + "," + m_Patient.pt_fname + " " + m_CurrentAccno;

            gb_Attachments.Visible = true;

            SetupPatientSample();
        }

        /// <summary>
        /// the implementation of PDF Document View toolstrip print menu item's callback for gViewer
        /// </summary>
        /// <returns>a list of all printed page numbers</returns>
        public List<int> GvPrint()
        {
            // The shared stream is rewound so printing starts at its first byte, and the embedded
            // viewer is closed first; the returned list is always empty.
            stream.Seek(0, SeekOrigin.Begin);
            gViewer1.close();
            Cursor.Current = Cursors.WaitCursor;

            PrintReportOut printout = new PrintReportOut(QSCommonEnv.ws_log);
            dSelectPrinter dpnt = new dSelectPrinter(QSCommonEnv.Facility);
            dpnt.ShowDialog();

            // If the printer dialog ends with no printer chosen, nothing is printed.
            if (dpnt.Printer != null)
            {
                printout.PrintReportStream(stream, dpnt.Printer);
            }

            return new List<int>();
        }

        /// <summary>
        /// Deletes only the files directly in the folder; a file that cannot be deleted is skipped,
        /// so the rest are still removed.
        /// </summary>
        private void CleanUpFiles(string path)
        {
            if (!Directory.Exists(path))
                return;

            DirectoryInfo di = new DirectoryInfo(path);

            foreach (FileInfo file in di.EnumerateFiles())
            {
                try
                {
                    file.Delete();
                }
                catch
                {
                }
            }
        }

        private void SetupPatientSample()
        {
            string row1 = m_Patient.pt_lname + "," + m_Patient.pt_fname + " " + m_Patient.pt_mi + " DOB: " +
            m_Patient.pt_dob.ToDate(QSCommonEnv.DateTimeFormat) + " Sex: " + m_Patient.pt_sex + " Accession: " + m_CurrentAccno;

            lbl_currentRecord.Text = row1;
            lbl_currentRecord.Visible = true;

            // The grid is reset to its header row before rows are added from m_Sample, so calling
            // this again rebuilds rather than appends.
            InitFgAttachments();
            SetupFgAttachments(m_Sample);
        }

        private void InitFgAttachments()
        {
            // The handler is detached so resetting the grid raises no CellChecked;
            // SetupFgAttachments attaches it again.
            fg_Attachments.CellChecked -= new RowColEventHandler(Fg_Attachments_CellChecked);

            // Keeping one row leaves only the header, dropping any earlier data rows.
            fg_Attachments.Rows.Count = 1;
            fg_Attachments.Cols.Count = 5;

            fg_Attachments.Cols[0].Name = "object";
            fg_Attachments.Cols[1].Name = "View";
            fg_Attachments.Cols[2].Name = "FileName";
            fg_Attachments.Cols[3].Name = "Exclude";
            fg_Attachments.Cols[4].Name = "Remove";

            fg_Attachments.Cols["FileName"].AllowEditing = false;

            fg_Attachments.Rows[0]["Remove"] = "Remove";
            fg_Attachments.Rows[0]["Exclude"] = "Exclude From Report";
            fg_Attachments.Rows[0]["FileName"] = "FileName";
            fg_Attachments.Rows[0]["View"] = "View";

            fg_Attachments.Cols["object"].Visible = false;

            // Bool columns show as checkboxes, and toggling them raises CellChecked.
            fg_Attachments.Cols["Exclude"].DataType = typeof(bool);
            fg_Attachments.Cols["Remove"].DataType = typeof(bool);
            fg_Attachments.Cols["View"].DataType = typeof(bool);

            csSelected = fg_Attachments.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(Font, FontStyle.Bold);

            csNotSelected = fg_Attachments.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(Font, FontStyle.Bold);

            csDeleted = fg_Attachments.Styles.Add("Deleted");
            csDeleted.BackColor = Color.White;
            csDeleted.ForeColor = Color.LightGray;
            csDeleted.Font = new Font(Font, FontStyle.Strikeout);
        }

        /// <summary>
        /// Adds one row per SamplePdfDto with Remove and View unchecked and Exclude copied from the
        /// dto; the handler is attached only after filling so the fill raises no events.
        /// </summary>
        private void SetupFgAttachments(SampleDto sample)
        {
            foreach (SamplePdfDto pdfdto in sample.SamplePdf)
            {
                fg_Attachments.Rows.Add();
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["object"] = pdfdto;
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["Remove"] = false;
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["Exclude"] = pdfdto.exclude;
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["FileName"] = pdfdto.file;
                fg_Attachments.Rows[fg_Attachments.Rows.Count - 1]["View"] = false;
            }

            fg_Attachments.CellChecked += new RowColEventHandler(Fg_Attachments_CellChecked);
            fg_Attachments.AutoSizeCols();
        }

        private void Fg_Attachments_CellChecked(object sender, RowColEventArgs e)
        {
            if (initialize)
                return;

            // Row 0 is the header row and holds no dto.
            if (e.Row < 1)
                return;

            // Checking Remove on an unsaved (Add) row drops it from both grid and sample; a saved
            // row is kept, struck out and marked Delete. Example: with row 4 selected, removing
            // row 2 shifts the selection to 3. Unchecking marks the dto Update.
            if (e.Col == fg_Attachments.Cols.IndexOf("Remove"))
            {
                SamplePdfDto pdfdto = (SamplePdfDto)fg_Attachments.Rows[e.Row]["object"];
                if ((bool)fg_Attachments.Rows[e.Row]["Remove"])
                {
                    fg_Attachments.Rows[e.Row].Style = csDeleted;
                    if (pdfdto.Status == eStatus.Add) // Nothing happens: remove from Grid.
                    {
                        fg_Attachments.Rows.Remove(e.Row);
                        if (AttachmentSelectedRow == e.Row)
                            AttachmentSelectedRow = -1;
                        else if (AttachmentSelectedRow > e.Row)
                            AttachmentSelectedRow--;
                        // remove from sample
                        m_Sample.SamplePdf.Remove(pdfdto);
                    }
                    else
                    {
                        pdfdto.Status = eStatus.Delete;
                    }
                }
                else
                {
                    fg_Attachments.Rows[e.Row].Style = csNotSelected;
                    pdfdto.Status = eStatus.Update;
                }
                // Any Remove toggle closes the viewer, closes the stream and hides the viewer
                // group.
                ResetStream();
            }
            if (e.Col == fg_Attachments.Cols.IndexOf("View"))
            {
                SamplePdfDto pdfdto = (SamplePdfDto)fg_Attachments.Rows[e.Row]["object"];

                if (ckb_UseWindowsViewer.Checked)
                {
                    // create temp stream for display
                    string filename = Path.GetFileName(pdfdto.file);

                    // If the dto has no pdfStream the handler returns here, so the row is not
                    // highlighted and its View box stays checked.
                    stream = new MemoryStream();
                    if (pdfdto.pdfStream == null)
                        return;
                    pdfdto.pdfStream.Seek(0, SeekOrigin.Begin);
                    pdfdto.pdfStream.CopyTo(stream);
                    stream.Seek(0, SeekOrigin.Begin);
                    // The temp file is written under the attachment's bare file name.
                    LaunchPdgView(filename, stream);
                }
                else
                {
                    // The embedded viewer group is moved, enlarged and shown before the document
                    // is loaded.
                    gb_Viewer.Location = new Point(26, 255);
                    gb_Viewer.Size = new Size(965, 352);
                    gb_Viewer.Visible = true;

                    stream = new MemoryStream();

                    if (pdfdto.pdfStream == null)
                        return;

                    pdfdto.pdfStream.Seek(0, SeekOrigin.Begin);
                    pdfdto.pdfStream.CopyTo(stream);
                    // The copy in stream is kept for printing, while the dto's own stream is
                    // rewound and given to gViewer1.
                    pdfdto.pdfStream.Seek(0, SeekOrigin.Begin);
                    gViewer1.open(pdfdto.pdfStream);
                }

                // turn of event processing while we reload grid
                initialize = true;
                // The previous highlight is reset first; the > 0 test skips the -1 case. View is
                // then unchecked so it acts like a button.
                if (AttachmentSelectedRow > 0)
                {
                    fg_Attachments.Rows[AttachmentSelectedRow].Style = csNotSelected;
                }

                AttachmentSelectedRow = e.Row;
                fg_Attachments.Rows[e.Row].Style = csSelected;
                fg_Attachments.Rows[e.Row]["View"] = false;
                fg_Attachments.AutoSizeCols();
                //turn event processing back on
                initialize = false;
            }

            if (e.Col == fg_Attachments.Cols.IndexOf("Exclude"))
            {
                SamplePdfDto pdfdto = (SamplePdfDto)fg_Attachments.Rows[e.Row]["object"];
                // Only NoChange is promoted to Update, so an Add or Delete status is kept when
                // Exclude changes.
                pdfdto.exclude = (bool)fg_Attachments.Rows[e.Row]["Exclude"];

                if (pdfdto.Status == eStatus.NoChange)
                {
                    pdfdto.Status = eStatus.Update;
                }
            }
        }

        private void ResetStream()
        {
            // Used before a row is removed or changed so the viewer and stream no longer hold the
            // old document.
            if (gViewer1 != null)
                gViewer1.close();

            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
            gb_Viewer.Visible = false;
        }

        /// <summary>
        /// Writes the stream into the temp folder and opens the file with the shell's default
        /// application; any failure, such as no associated program, is shown in a message box.
        /// </summary>
        private void LaunchPdgView(string filename_, Stream stream_)
        {
            try
            {
                //Copy stream to temp file and launch it.
                string tempPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "TorsaLor", "temp", @"Viewer");

                APFileIO.StreamToFile(stream_, tempPath, filename_, false);

                string filepath = Path.Combine(tempPath, filename_);

                m_FilesToDelete.Add(filepath);
                System.Diagnostics.Process.Start(filepath);
            }
            catch (Exception ex)
            {
                MessageBox.Show("No default application set.  " + ex.Message + " ");
            }
        }

        /// <summary>
        /// GetFilePath has already added the new dto to m_Sample, so rebuilding the grid from the
        /// sample shows it; a cancelled dialog or a null stream leaves the grid unchanged.
        /// </summary>
        private void btn_AddAttachment_Click(object sender, EventArgs e)
        {
            Stream newStream = GetFilePath();
            if (newStream == null)
                return;

            InitFgAttachments();
            SetupPatientSample();
        }

        /// <summary>
        /// The local stream shadows the field; it is returned as null when the dialog is cancelled.
        /// </summary>
        private Stream GetFilePath()
        {
            Stream stream = null;

            using (OpenFileDialog ofd = new OpenFileDialog())
            {
                ofd.Filter = @"(*.PDF;*.BMP;*.JPG;*.GIF)|*.PDF;*.BMP;*.JPG;*.GIF|All files (*.*)|*.*";
                ofd.Title = "Select File to attach";

                if (ofd.ShowDialog() != DialogResult.OK)
                    return stream;

                FileName = ofd.FileName;

                // The opened FileStream is handed to the dto and not disposed here.
                FileStream saveStream = System.IO.File.OpenRead(ofd.FileName);
                SamplePdfDto pdfdto = new SamplePdfDto() { key = m_CurrentAccno, stream = saveStream, file = Path.GetFileName(ofd.FileName) };

                SamplePdfModel.ToPdf(pdfdto);
                // The dto's file is replaced with the path from AttachmentFullPath after
                // conversion.
                pdfdto.file = SamplePdfModel.AttachmentFullPath(FileName, m_CurrentAccno);

                // add to current sample.
                m_Sample.SamplePdf.Add(pdfdto);

                // The caller treats a null pdfStream as nothing added, though the dto is already
                // in m_Sample.
                return pdfdto.pdfStream;
            }
        }

        private void SavePdf()
        {
            // Starts at 1 to skip the header. Rows with any status other than NoChange go to
            // InsertOrUpdate, which acts on that status; removed Add rows are already gone from
            // grid and sample and are never sent.
            for (int i = 1; i < fg_Attachments.Rows.Count; i++)
            {
                SamplePdfDto pdfdto = (SamplePdfDto)fg_Attachments.Rows[i]["object"];
                if (pdfdto.Status == eStatus.NoChange)
                {
                    // A NoChange row with Remove checked is matched to the sample's dto by idx,
                    // marked Delete and sent to InsertOrUpdate.
                    if ((bool)fg_Attachments.Rows[i]["Remove"])
                    {
                        SamplePdfDto pdfToRemove = (SamplePdfDto)fg_Attachments.Rows[i]["object"];
                        SamplePdfDto delPddto = m_Sample.SamplePdf.Find(p => p.idx == pdfToRemove.idx);

                        if (delPddto != null)
                        {
                            delPddto.Status = eStatus.Delete;

                            // physically remove the record.
                            SamplePdfModel.InsertOrUpdate(delPddto, m_Sample);
                        }
                    }
                }
                else
                {
                    SamplePdfModel.InsertOrUpdate(pdfdto, m_Sample);
                }
            }
        }

        private void btn_SaveUpdate_Click(object sender, EventArgs e)
        {
            SavePdf();
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
