/*
 * Lets a user look up a patient sample by accession, render its final or interim report as a PDF
 * stream in the embedded viewer, and send that report to the selected output device or by email.
 * Load wires the finder's SelectionMade event, sets up the output device and decides whether the
 * email menu exists at all. A selection fills the shared fields m_patient, sid, typeOfReport and
 * stream, which the print and email handlers then read, so those handlers depend on a selection
 * having been made first. Clear closes the stream and resets the screen, and the email handler
 * calls it when it finishes. The control also supplies a logger context whose level comes from the
 * "Inquiry" parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLab.Common;
using System.IO;
using CommonControls;
using C1.Win.FlexViewer;
using C1.Win.C1Document;
using prineTia.Framework;
using CommonLib;
using xLab.Enums;


namespace xLab
{
    public partial class cNewPatientInquiry : UserControl,IProvideLoggerContext
    {
        /// <summary>
        /// Taken from QSCommonEnv.ws_log on Load and passed to the print and fax helpers.
        /// </summary>
        private Logger m_log;
        /// <summary>
        /// Current output target, created on Load; Change Output updates its fields in place and
        /// Print branches on its type.
        /// </summary>
        private OutPutDevice outputdevice;
        private EmailServerDto mailserver;
        /// <summary>
        /// PDF rendered for the current selection; it is both the viewer's source and what local
        /// printing sends.
        /// </summary>
        private Stream stream;
        private PatientDto patient;
        private PatientDto m_patient;
        private VisitDto m_visit;
        private SampleDto m_sample;
        /// <summary>
        /// Sample id of the first sample of the first visit, used to look up the last reported
        /// output type when faxing.
        /// </summary>
        private int sid;
        /// <summary>
        /// Final or Intrim, chosen from the sample status; decides whether FinalAO or IntrimAO is
        /// used when rendering, printing and emailing.
        /// </summary>
        private RReportType typeOfReport;
        /// <summary>
        /// Read only by MaxLogLevel; when it is null the level falls back to Max.
        /// </summary>
        private xParamDictionary m_params;
        xLabShared.xLogger logger = xLabShared.xLogger.Instance;
        public cNewPatientInquiry()
        {
            InitializeComponent();
        }
        private void cNewPatientInquiry_Load(object sender, EventArgs e)
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;
            // The finder is set to search by accession before it is cleared, so it starts empty in
            // accession mode.
            xFindPatient1.SelectionMade += xFindPatient1_SelectionMade;
            xFindPatient1.setFindType(xFindPatientType.Accession);
            xFindPatient1.Clear();
            xFindPatient1.BackColor = Color.Transparent;

            m_log = QSCommonEnv.ws_log;
            OutPutDeviceHelper outputhelper = new OutPutDeviceHelper();
            // The helper receives tb_currentPrinter, the box that shows the selected output.
            outputdevice = outputhelper.initOutPutDevice(tb_currentPrinter);

            // With no email server configured the menu item is removed entirely; otherwise it
            // stays disabled until a report is shown, and only the first server is kept.
            if (EmailServerModel.Persistent.Count == 0)
            {
                menuStrip1.Items.Remove(eMailtoolStripMenuItem1);
            }
            else
            {
                eMailtoolStripMenuItem1.Enabled = false;
                // just get the first/only one in list
                mailserver = EmailServerModel.Persistent[0];
            }
        }
        private void xFindPatient1_SelectionMade(object sender, EventArgs e)
        {
            // The finder is hidden as soon as a choice arrives; an empty accession restores it and
            // stops.
            xFindPatient1.Visible = false;
            if (xFindPatient1.selectedAccession == String.Empty)
            {
                xFindPatient1.Visible = true;
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            m_patient = PatientModel.Read(xFindPatient1.selectedAccession, 
                ePatientRead.P_P_V_S_So_SOR_OBR_OBX, eModelFlags.All, "");
            // Only the first visit and its first sample are used, so the report covers that sample
            // alone.
            m_visit = m_patient.Visits[0];
            m_sample = m_visit.Samples[0];
            sid = m_sample.s_id.Value;
            // we really only need to know if there is results
            if (m_sample.SampleOrders
                .FindAll(o => o.o_status == "V" 
                || o.o_status == "S").Count == 0)
            {
                // Reached only when no order has status "V" or "S". The sample still qualifies if
                // at least one attached PDF is not excluded. For example, orders with statuses "P"
                // and "P" and every PDF excluded give the message, and the finder stays hidden
                // until Clear.
                if ((m_sample.SamplePdf.Find(p => p.exclude == false)) == null)
                {
                    lbl_Type.Text = "Selected patient sample has no validated results available to report";
                    lbl_Type.ForeColor = Color.Red;
                    lbl_Type.Visible = true;
                    Cursor.Current = Cursors.Default;

                    return;
                }
            }
            // Any sample status other than "V" gives an interim report with a red banner; "V"
            // gives a final report with a green banner.
            if (m_sample.s_status != "V")
            {
                typeOfReport = RReportType.Intrim;
                lbl_Type.Text = "INTRIM REPORT (Not all results have been verified)";
                lbl_Type.ForeColor = Color.Red;
                lbl_Type.Visible = true;
            }
            else
            {
                typeOfReport = RReportType.Final;
                lbl_Type.Text = "FINAL REPORT";
                lbl_Type.ForeColor = Color.DarkGreen;

                lbl_Type.Visible = true;

            }
            // The whole patient is rendered with the AO report types; only the second boolean
            // argument differs between final (true) and interim (false).
            RenderReport rreport = new RenderReport(QSCommonEnv.ws_log);
            if (typeOfReport == RReportType.Final)
            {
                stream = rreport.renderSeparateReports(m_patient, -1, RReportType.FinalAO, false, true, false);
            }
            else
            {
                stream = rreport.renderSeparateReports(m_patient, -1, RReportType.IntrimAO, false, false, false);
            }
            // A null stream means nothing was rendered, so the viewer stays hidden and the Print
            // and Email items are not enabled.
            if (stream == null)
            {
                MessageBox.Show("No Reports have been selected in System Parameters");
                return;
            }
            // may have been positioned a end of last read! 
            stream.Seek(0, SeekOrigin.Begin);

            // The viewer reads the PDF from this stream, and local printing later sends the same
            // stream.
            c1PdfDocumentSource1.Stream = stream;

            gb_Viewer.Visible = true;
            // can only eMail if there is a defined eMail server
            if (mailserver != null)
            {
                eMailtoolStripMenuItem1.Enabled = true;
            }  
            PrintF2ToolStripMenuItem.Enabled = true;
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Releases the rendered report stream when the control is closed.
        /// </summary>
        public void Close()
        {
            if (stream != null)
            {
                stream.Close();
                stream.Dispose();
            }
        }

        public string CallerName { get { return "xLabInquiry"; } }
        public string LogDirectory { get { return "xLab"; } }

        /// <summary>
        /// Maps the "Inquiry" parameter string to a log level. The match is case-sensitive, so
        /// "Warning" gives LL.Warning, while "warning" or any unknown text hits the default case
        /// and leaves Max.
        /// </summary>
        LL IProvideLoggerContext.MaxLogLevel
        {
            get
            {   // can't read the level so default to Max
                LL levelEnum = LL.Max;
                string level = m_params != null ? m_params.ParamString("Inquiry", "Max") : "Max";
                switch (level)
                {
                    case "None":
                        levelEnum = LL.None;
                        break;
                    case "Error":
                        levelEnum = LL.Error;
                        break;
                    case "Warning":
                        levelEnum = LL.Warning;
                        break;
                    case "Info":
                        levelEnum = LL.Info;
                        break;
                    case "Debug":
                        levelEnum = LL.Debug;
                        break;
                    case "Debug1":
                        levelEnum = LL.Debug1;
                        break;
                    case "Debug2":
                        levelEnum = LL.Debug2;
                        break;
                    case "Debug3":
                        levelEnum = LL.Debug3;
                        break;
                    case "Debug4":
                        levelEnum = LL.Debug4;
                        break;
                    case "Max":
                        levelEnum = LL.Max;
                        break;
                    default:
                        break;
                }
                return levelEnum;
            }
        }
        /// <summary>
        /// selectOutPutDevice opens the Qin dialog. A NOTYPE result means the dialog was canceled,
        /// and the previous device is kept.
        /// </summary>
        private void btn_ChangeOutput_Click(object sender, EventArgs e)
        {
            OutPutDeviceHelper outputhelper = new OutPutDeviceHelper();
            OutPutDevice device = outputhelper.selectOutPutDevice(tb_currentPrinter,
                dPrintDialogType.Qin);
            if (device.type == kvDeviceType.NOTYPE)
            {
                // user canceled!
                return;
            }
            // Copying the fields keeps the same outputdevice instance that Print reads.
            outputdevice.devid = device.devid;
            outputdevice.type = device.type;
            outputdevice.name = device.name;
        }

        /// <summary>
        /// Hides the viewer, closes the stream, and brings the finder back empty for a new search.
        /// </summary>
        private void clearToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            gb_Viewer.Visible = false;
            if (stream != null) // if not closed!
            {
                stream.Close();
                stream.Dispose();
            }
            lbl_Type.Visible = false;
            xFindPatient1.Visible = true;
            xFindPatient1.Clear();
            // Email goes back to its Load state: removed without a server, otherwise disabled
            // until the next report is shown. Print is disabled as well.
            if (mailserver == null)
            {
                menuStrip1.Items.Remove(eMailtoolStripMenuItem1);
            }
            else
            {
                eMailtoolStripMenuItem1.Enabled = false;
            }
            PrintF2ToolStripMenuItem.Enabled = false;
        }
        private void eMailtoolStripMenuItem1_Click(object sender, EventArgs e)
        {
            if (EmailServerModel.Persistent == null)
            {
                return;  // no email server defined!
            }

            // The attachment name is built from the patient's last name, first name and middle
            // initial, followed by the selected accession.
            string fileName = m_patient.pt_lname + "_" + m_patient.pt_fname + "_\r\n" +
                 m_patient.pt_mi + "_Accession: " + xFindPatient1.selectedAccession + ".pdf";

            // export the report
            dEmail emaildlg = new dEmail(String.Empty,
                String.Empty, fileName, true);

            emaildlg.ShowDialog();
            // A null address from the dialog is treated as a cancel. Feedback is shown, and the
            // screen is not cleared.
            if (emaildlg.email_ == null)
            {
                // no email entered, user canceled!
                lbl_FeedBack.Text = "Email canceled by user";
                lbl_FeedBack.ForeColor = Color.Red;
                lbl_FeedBack.Visible = true;
                return;
            }
            // The first email configuration is used; the argument list carries only the entered
            // address.
            EmailDto emailhelper = EmailModel.Persistent[0];
            List<object> arguments = new List<object>();
            arguments.Add(emaildlg.email_);
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                PrintReportOut printreport = new PrintReportOut(m_log);
                List<FenriliaDto> fenriliaThreads;
                if (typeOfReport == RReportType.Final)
                {
                    fenriliaThreads = printreport.outputReportFinal(
                        m_patient, emailhelper,RReportType.FinalAO, arguments);
                }
                else
                {
                    fenriliaThreads = printreport.outputReportInterim(
                        m_patient, emailhelper, RReportType.IntrimAO, arguments);
                }
                // Only the first returned item is queued on the shared email handler.
                if (fenriliaThreads.Count > 0)
                {
                    QSCommonEnv.emailHandler.Add(fenriliaThreads[0]);
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported in a message box, and the code still goes on to clear
                // the screen.
                MessageBox.Show("Email Error: " + ex.Message);
            }
            Cursor.Current = Cursors.Default;

            // tidy up
            clearToolStripMenuItem1_Click(sender, EventArgs.Empty);
        }
        private void PrintF2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A NOTYPE device means no output was chosen, so nothing is sent.
            if (outputdevice.type == kvDeviceType.NOTYPE)
            {
                // user canceled!
                return;
            }
            Cursor.Current = Cursors.WaitCursor;
            PrintReportOut printreport = new PrintReportOut(m_log);
            OutputHelper outhelper = 
                new OutputHelper(QSCommonEnv.xLabGUID, (Logger)null);
            switch (outputdevice.type)
            {
                // Local printing sends the already rendered stream to the report printer found by
                // device id; if no printer is found, the handler returns.
                case kvDeviceType.LocalPrinter:
                    ReportPrinterDto rptPrinter =
                        ReportPrinterModel.ReadPrinterByDevId(outputdevice.devid);
                    if (rptPrinter == null)
                    {
                        return;
                    }
                    printreport.PrintReportStream(stream, rptPrinter);
                    break;
                case kvDeviceType.Fax:
                    FaxPrinterDto faxPrinter = DeviceModel.ReadFaxPrinter(outputdevice.devid);
                    if (faxPrinter != null)
                    {
                        // fax the report
                        FaxReportOut faxreport = new FaxReportOut(m_log);
                        OutType outtype;
                        RReportType outReportTypeEnum;
                        if (typeOfReport == RReportType.Final)
                        {
                            // Both branches look up the last reported output type for the sample
                            // and differ only in the report type passed to the fax.
                            OOutListModel.GetOoutLastReported(sid, out outtype);
                            outReportTypeEnum = RReportType.FinalAO;
                        }
                        else
                        {
                            // Intrim report
                            OOutListModel.GetOoutLastReported(sid, out outtype);
                            outReportTypeEnum = RReportType.IntrimAO;
                        }
                        faxreport.faxReport(faxPrinter, outtype, outReportTypeEnum,
                            m_patient, true); 
                        // The fax branch resets the cursor and returns itself. A missing fax
                        // printer falls through to the break instead.
                        Cursor.Current = Cursors.Default;
                        return;
                    }
                    break;
                case kvDeviceType.ACLF: 
                case kvDeviceType.Reflex:
                    // ACLF and Reflex devices resolve to a host, and the report is produced again
                    // for that host with no extra arguments.
                    HostDto host = HostModel.FromDevice(outputdevice.devid);
                    if (host == null)
                    {
                        return;
                    }
                    if (typeOfReport == RReportType.Final)
                    {
                        printreport.outputReportFinal(
                            m_patient, host, RReportType.FinalAO, null);
                    }
                    else
                    {
                        printreport.outputReportInterim(
                            m_patient, host, RReportType.IntrimAO, null);
                    }
                    break;
                // Any other device type sends nothing.
                default:
                    break;
            }
            Cursor.Current = Cursors.Default;
        }
        private void helpF1ToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            // The help page lives under the program data path and is opened through the shell.
            string helppath = string.Format("{0}\\Help\\Patients\\Inquiry.html",
                QSCommonEnv.programDataPath);

            // A Win32Exception is shown only for that one error code and is otherwise ignored; any
            // other exception is always shown.
            try
            {
                System.Diagnostics.Process.Start(helppath);
            }
            catch (Win32Exception ex)
            {
                // so if it does exist and IE is just not installed it wont show this!
                if (ex.ErrorCode == -2147467259)
                {
                    MessageBox.Show(ex.Message);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show(exc.Message);
            }
        }
    }
}
