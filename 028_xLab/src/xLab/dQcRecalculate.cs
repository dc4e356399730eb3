/*
 * Lets a user set a new mean for one QC definition from a chosen effective date, preview a QC
 * report, and then recalculate the stored results. The Shown handler fills the form and wires the
 * viewer toolbar to the Gv* methods. Start validates the inputs, builds the report through
 * CreateQcReport and shows it in the viewer as a PDF stream. Each toolbar output action delivers
 * the report, marks it as output and then calls ResetSd, which saves the new mean, logs the
 * reason, and rewrites the standard deviation and Westgard violations of the results from the
 * effective date onward. Done stays hidden until a reset has been attempted or the viewer is
 * closed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using MySqlClient;
using prineTia.Framework;
using xWidgets;
using System.Linq;
using CrystalDecisions.CrystalReports.Engine;
using xLab.Common;
using CrystalDecisions.Shared;
using xLab.Enums;
using xLab.BsModel;
using GhostViewer;

namespace xLab
{
    public partial class dQcRecalculate : Form
    {
        ///////////////////////////////////////////////////////////////////////////////
        private QcDefDto? QcMeanChanged;
        /// <summary>
        /// Read only by GvEmail, where its Instrument, Material and Procedure strings become lines
        /// of the mail body.
        /// </summary>
        private QcReportContent m_ReportContent;
        /// <summary>
        /// Passed to CreateReport at Start, and chooses which omitted-values line goes into the
        /// email body.
        /// </summary>
        private bool m_ExcludeOmitted = true;
        /// <summary>
        /// Set by each output action that delivers the report and cleared at Start; GvClose checks
        /// it to decide whether to show the report-required warning.
        /// </summary>
        private bool m_HasBeenOutput;
        /// <summary>
        /// Cleared at Start, so each new preview allows one more reset.
        /// </summary>
        private bool m_HasBeenReset;
        /// <summary>
        /// PDF export of crDoc that is shown in the viewer and handed to the print, file, fax and
        /// email actions; Start closes and replaces it, and GvClose drops it.
        /// </summary>
        private Stream? m_Stream;
        /// <summary>
        /// Report built at Start; GvWord exports it again in Word format.
        /// </summary>
        private ReportDocument crDoc;
        /// <summary>
        /// Created on Shown; its dtExport table feeds the Excel and CSV exports.
        /// </summary>
        private CreateQcReport qcReport;
        /// <summary>
        /// First fax printer of the facility, or null when there is none, in which case GvFax does
        /// nothing.
        /// </summary>
        private FaxPrinterDto faxPrinter;
        private EmailServerDto eMailServer;

        /// <summary>
        /// Every read and write in this form uses this definition's material, instrument and
        /// result-set ids.
        /// </summary>
        public dQcRecalculate(QcDefDto QcMeanChanged_)
        {
            QcMeanChanged = QcMeanChanged_;
            InitializeComponent();
        }

        private void dQcRecalculate_Shown(object sender, EventArgs e)
        {
            gb_Reset.Text = "Reset Qc Results for " + QcMaterialModel.FromId(QcMeanChanged.qcd_qcmid).qcm_name!;
            tb_Reason.Text = String.Empty;
            dtb_Start.Text = String.Empty;
            err.SetError(tb_Reason, "");
            err.SetError(dtb_Start, "");

            dtb_Start.DateFormat = QSCommonEnv.DateTimeFormat.ShortDatePattern;  // Set format for input validation

            // The old mean is shown read-only as its stored string; the new mean is typed
            // separately into ntb_NewMean.
            tb_OldMean.Text = QcMeanChanged.qcd_mean;
            tb_OldMean.Enabled = false;

            ntb_NewMean.Format = "##,###.00";
            
            ctl_SelectOutput.Initialize();

            // Each viewer toolbar item calls one of these handlers; every handler returns an empty
            // list.
            Dictionary<kvGvMenu, Func<object>> gvMenuActions = new Dictionary<kvGvMenu, Func<object>>
            {
                { kvGvMenu.Close, GvClose },
                { kvGvMenu.Print, GvPrint },
                { kvGvMenu.Excel, GvExcel },
                { kvGvMenu.Word,  GvWord },
                { kvGvMenu.CSV,   GvCSV },
                { kvGvMenu.File,  GvFile },
                { kvGvMenu.Fax,   GvFax },
                { kvGvMenu.Email, GvEmail }
            };

            qcReport = new CreateQcReport();

            List<FaxPrinterDto> faxPrinters = FaxPrinterModel.ReadFaxPrinters(QSCommonEnv.Facility);
            if (faxPrinters.Count > 0)
            {
                faxPrinter = faxPrinters[0];
            }
            gViewer1.SetToolStripItems(gvMenuActions);

            // The viewer stays hidden until Start produces a report; the progress bar and its
            // label appear only while ResetSd runs.
            gViewer1.Visible = false;
            pb_Value.Visible = false;
            lbl_Value.Visible = false;
            btn_Done.Visible = false;
        }

        private void btn_StartReset_Click(object sender, EventArgs e)
        {
            bool fError = false;

            // The box is initialised to tick 0, which is DateTime.MinValue, so this value means no
            // date was entered.
            if (dtb_Start.Datetime == DateTime.MinValue)
            {
                err.SetError(dtb_Start, "You must enter an Effective Date");
                fError = true;
            }

            if (string.IsNullOrWhiteSpace(tb_Reason.Text))
            {
                err.SetError(tb_Reason, "You must enter a reason for resetting");
                fError = true;
            }

            // Zero counts as missing, since the box minimum is 0; as a result, a mean of exactly 0
            // cannot be set.
            if (ntb_NewMean.Value == 0)
            {
                err.SetError(ntb_NewMean, "You must enter a New Mean");
                fError = true;
            }

            // ctl_SelectOutput validations
            if (ctl_SelectOutput.OutPutType == QcOutPutType.NONE)
            {
                ctl_SelectOutput.SetError(SelectQcOutput.ErrorField.Output, "You must select an Output Device");
                fError = true;
            }
            // A save path is required only when the output type is FILE.
            if (ctl_SelectOutput.OutPutType == QcOutPutType.FILE && string.IsNullOrWhiteSpace(ctl_SelectOutput.OutPath))
            {
                ctl_SelectOutput.SetError(SelectQcOutput.ErrorField.Path, "You must select a where to save the file");
                fError = true;
            }
            if (ctl_SelectOutput.ReportFormat == QcReportFormats.NONE)
            {
                ctl_SelectOutput.SetError(SelectQcOutput.ErrorField.ReportFormat, "You must select a Report Format");
                fError = true;
            }
            
            // Every check runs before this return, so all missing fields are flagged at once.
            if (fError) { return; }

            // The report covers a single instrument and a single QC definition, from the effective
            // date up to now.
            List<InstrumentDto> instruments = new List<InstrumentDto>();
                instruments.Add(InstrumentModel.ReadInstrument(QcMeanChanged.qcd_instid));

            List<QcDefDto> selectedQc = new List<QcDefDto>();
                selectedQc.Add(QcMeanChanged);

            crDoc = qcReport.CreateReport( QcMeanChanged.qcd_instid.Value,
                                            instruments, 
                                            QcMeanChanged.qcd_qcmid.Value,
                                            QcMaterialViewModel.FromId(QcMeanChanged.qcd_qcmid),
                                            QcMeanChanged.qcd_rsid.Value,
                                            selectedQc,
                                            ctl_SelectOutput.ReportFormat,
                                            dtb_Start.Datetime, 
                                            DateTime.Now,
                                            m_ExcludeOmitted);

            Cursor.Current = Cursors.WaitCursor;
            // Clearing both flags means the new preview must be output again, and that output runs
            // a fresh reset.
            m_HasBeenOutput = false;

            m_HasBeenReset = false;
            gViewer1.Visible = false;
            gViewer1?.close();
            // The previous preview stream is closed before it is replaced.
            if (m_Stream != null)
            {
                m_Stream.Close();
                m_Stream.Dispose();
            }
            m_Stream = crDoc.ExportToStream(ExportFormatType.PortableDocFormat);

            // If the export returns null, the viewer stays hidden.
            if ( m_Stream !=  null )
            {
                gViewer1.open(m_Stream);
                gViewer1.Visible = true;
            }
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Reads this material's results for the instrument and result set from the effective date
        /// up to now, saves a definition carrying the new mean and date, logs the reason, then
        /// rewrites each result's SD and Westgard violations while advancing the progress bar.
        /// </summary>
        private void ResetSd()
        {
            // Every output action calls this method, so the flag makes only the first completed
            // run after each Start store the new mean and rewrite results. A run that throws leaves
            // the flag false, and the next output runs it again.
            if (m_HasBeenReset == true) { return; }

            using (MySqlClientProxy ada = new MySqlClientProxy())
            {
                try
                {
                    QcDataDto qcData = QcResultsModel.readQCData(QcMeanChanged.qcd_qcmid.Value,
                                            QcMeanChanged.qcd_instid.Value,
                                            QcMeanChanged.qcd_rsid.Value,
                                            dtb_Start.Datetime,
                                            DateTime.Now,
                                            false);

                    // The maximum equals the result count, and the loop adds 1 per result, so the
                    // bar is full after the last one. With no results the loop is skipped, but the
                    // new mean and comment are still written.
                    pb_Value.Maximum = qcData.qcdataList.Count;
                    pb_Value.Minimum = 0;
                    pb_Value.Value = 0;
                    pb_Value.Visible = true;

                    // Effective date, modification time and mean are overwritten on the clone
                    // before saving; the mean is stored as the box text.
                    QcDefDto newQCrecord = QcMeanChanged.Clone();
                    newQCrecord.effectiveDate = dtb_Start.Datetime;
                    newQCrecord.lastmodified = DateTime.Now;
                    newQCrecord.qcd_mean = ntb_NewMean.Text;
                    QcDefModel.InsertOrUpdate(newQCrecord);

                    // The comment record ties the reason to the original definition id, material
                    // and result set, along with the current user, the time now and the effective
                    // date.
                    QcDefCommentDto qcDefCommentDto = new QcDefCommentDto();
                    qcDefCommentDto.qcd_id = QcMeanChanged.qcd_id;
                    qcDefCommentDto.qcm_id = QcMeanChanged.qcd_qcmid;
                    qcDefCommentDto.rsid = QcMeanChanged.qcd_rsid;
                    qcDefCommentDto.comment = tb_Reason.Text;
                    qcDefCommentDto.userid = QSCommonEnv.mUID;
                    qcDefCommentDto.timestamp = DateTime.Now;
                    qcDefCommentDto.modifiedresult_timestamp = dtb_Start.Datetime;
                    QcDefCommentModel.InsertOrUpdate(qcDefCommentDto);

                    foreach (QcResultsDto dr in qcData.qcdataList)
                    {
                        lbl_Value.Text = qcData.qcd.ResultName;
                        lbl_Value.Visible = true;
                        pb_Value.Value = pb_Value.Value + 1;

                        // recalc stan dev with new qc_mean
                        double rStanDev;  // calculated stan dev
                        QcDefDto cnew;
                        // The SD is computed for the run time and result value before the parse
                        // check. Results whose text does not parse as a double get no update, but
                        // the progress bar still counts them.
                        QcResultsModel.getQCSD(dr.qcr_dtrun,
                            QcMeanChanged.qcd_qcmid.Value,
                            QcMeanChanged.qcd_instid.Value,
                            QcMeanChanged.qcd_rsid.Value,
                            dr.qcr_result,
                            out rStanDev,
                            out cnew);
                        double controlResult;
                        if (double.TryParse((String)dr.qcr_result, out controlResult))
                        {
                            var groupMult = QcWestgardModel.getViolationWG(dr.qcr_dtrun,
                                QcMeanChanged.qcd_qcmid.Value,
                                QcMeanChanged.qcd_instid.Value,
                                QcMeanChanged.qcd_rsid.Value,
                                rStanDev).ToArray();  // group mult for this qcr_result
                            var groupMult1 = String.Join(",", groupMult);

                            // The SD is rounded to the definition's decimal places, e.g. 1.23456
                            // with qcd_dp 2 is stored as "1.23"; violations are joined with
                            // commas, so items a and b become "a,b".
                            dr.qcr_sd = Math.Round(rStanDev, QcMeanChanged.qcd_dp!.Value).ToString();
                            dr.qcr_wgviol = groupMult1;

                            String query = @"
UPDATE qcresults
Set
`qcr_sd` = @SD,
`qcr_wgviol` = @WGV
WHERE
`qcr_id` = @IDX
";
                            // Parameters are cleared for each row so that values from the previous
                            // result are not reused on the shared proxy.
                            ada.ClearParameters();
                            ada.SetAndAdd("@SD", dr.qcr_sd!, ada);
                            ada.SetAndAdd("@WGV", dr.qcr_wgviol!, ada);
                            ada.SetAndAdd("@IDX", dr.qcr_id, ada);
                            ada.Update(query);
                        }
                    }

                    m_HasBeenReset = true;
                }
                catch (Exception ex)
                {
                    // On failure only the stack trace is shown; m_HasBeenReset stays false, so the
                    // next output action tries again.
                    MessageBox.Show("Exception: " + ex.StackTrace);
                }

                // Done is shown whether the reset succeeded or failed.
                btn_Done.Visible = true;
            }

        }

        /// <summary>
        /// Closing without any output only shows the warning and does not block; Done still
        /// appears, and no reset runs.
        /// </summary>
        public List<Int32> GvClose()
        {
            if (!m_HasBeenOutput)
            {
                lbl_ReportRequired.Visible = true;
            }

            gViewer1.close();
            m_Stream = null;
            btn_Done.Visible = true;
            return new List<Int32>();
        }

        /// <summary>
        /// If the dialog returns no printer, nothing is printed, flagged or reset.
        /// </summary>
        public List<Int32> GvPrint()
        {
            dSelectPrinter dia_SelectPrinter = new dSelectPrinter(QSCommonEnv.Facility);
            dia_SelectPrinter.ShowDialog();
            if (dia_SelectPrinter.Printer != null)
            {
                APExport.PrintStream(m_Stream, dia_SelectPrinter.Printer, FENRILIAMessageType.QC);
                m_HasBeenOutput = true;
                ResetSd();
            }

            return new List<Int32>();
        }

        /// <summary>
        /// Excel and CSV use qcReport's data table rather than the PDF stream.
        /// </summary>
        public List<Int32> GvExcel()
        {
            APExport.ApvExportExcel(qcReport.dtExport);
            m_HasBeenOutput = true;
            ResetSd();
            return new List<Int32>();
        }

        public List<Int32> GvWord()
        {
            APExport.ApvExportWord(crDoc.ExportToStream(ExportFormatType.WordForWindows));
            m_HasBeenOutput = true;
            ResetSd();
            return new List<Int32>();
        }

        public List<Int32> GvCSV()
        {
            APExport.ApvExportCsv(qcReport.dtExport);
            m_HasBeenOutput = true;
            ResetSd();
            return new List<Int32>();
        }

        public List<Int32> GvFile()
        {
            APExport.ApvExportPdf(m_Stream);
            m_HasBeenOutput = true;
            ResetSd();
            return new List<Int32>();
        }

        /// <summary>
        /// Without a fax printer there is no dialog and no reset; with one, the flag and the reset
        /// follow the dialog whatever the user did in it.
        /// </summary>
        public List<Int32> GvFax()
        {
            if (faxPrinter != null)
            {
                dFaxDialog t_FaxDialog = new dFaxDialog(faxPrinter, QSCommonEnv.Facility, m_Stream, FENRILIAMessageType.QC);
                t_FaxDialog.ShowDialog();
                m_HasBeenOutput = true;
                ResetSd();
            }

            return new List<Int32>();
        }

        /// <summary>
        /// If the facility has no email server, nothing is sent and no reset runs.
        /// </summary>
        public List<Int32> GvEmail()
        {
            DateTime ExpireTime = DateTime.Now;

            eMailServer = EmailServerModel.Read(QSCommonEnv.Facility);
            if (eMailServer != null)
            {
                FacilityDto facilityDto = FacilityModel.FromId(QSCommonEnv.Facility);
                string Date0 = dtb_Start.Datetime.ToString("MM/dd/yyyy");
                string Date1 = ExpireTime.ToString("MM/dd/yyy");
                // The attachment name becomes QCReport_, the effective date as MMddyyyy, an
                // underscore, today as MMddyyyy, then .pdf.
                string fileNamePart = "QCReport_" + dtb_Start.Datetime.ToString("MMddyyyy") + "_" + ExpireTime.ToString("MMddyyyy");
                string subject = "Qc Report From " + Date0 + " to " + Date1;
                string Body = "Attached QC Report is for:" + System.Environment.NewLine;
                Body = Body + "    " + m_ReportContent.Instrument + System.Environment.NewLine;
                Body = Body + "    " + m_ReportContent.Material + System.Environment.NewLine;
                Body = Body + "    " + m_ReportContent.Procedure + System.Environment.NewLine;
                if (m_ExcludeOmitted)
                    Body = Body + "    Excluding omitted values" + System.Environment.NewLine;
                else
                    Body = Body + "    Including omitted values" + System.Environment.NewLine;

                string fileName = fileNamePart + ".pdf";
                dEmailDialog t_EmailDialog = new dEmailDialog(m_Stream, eMailServer, facilityDto, subject, Body, fileName);
                t_EmailDialog.ShowDialog();
                m_HasBeenOutput = true;
                ResetSd();
                Cursor.Current = Cursors.Default;
            }
            
            return new List<Int32>();
        }

        private void btn_Done_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Every property defaults to an empty string.
        /// </summary>
        private class QcReportContent
        {
            public String Instrument { get; set; } = String.Empty;
            public String Material { get; set; } = String.Empty;
            public String Procedure { get; set; } = String.Empty;
            public String Format { get; set; } = String.Empty;
            public String ExcludeOmitted { get; set; } = String.Empty;
        }

        /// <summary>
        /// Editing the date clears its error, so a stale message does not linger after it is
        /// corrected.
        /// </summary>
        private void dtb_Start_TextChanged(object sender, EventArgs e)
        {
            err.SetError(dtb_Start, "");
        }
    }
}
