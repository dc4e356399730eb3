/*
 * Renders lab documents to PDF with Crystal Reports: a fax validation sheet returned as bytes, and
 * a sample rejection report returned as a stream. Each entry point first fixes m_Facility and then
 * reads that facility's report options and parameter dictionaries from ParamSysModel. It then
 * loads a Crystal layout by key, binds a data source built by a helper, and exports to PDF.
 * Instance fields such as m_Facility, parm and the patient, visit and sample properties are shared
 * state, set at the start of a call before the helpers run. The fax path goes through a temporary
 * file; the rejection path passes its stream to CreateReportMS.
 */
using Ghostscript.NET.Processor;
using iTextSharp.text;
using iTextSharp.text.pdf;

using Newtonsoft.Json.Linq;
using Reporting;

using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Windows.Forms;

using WebPortal.Types;

using prineTia.Connector;
using prineTia.Framework;

using xLab.BsModel;
using xLab.Enums;

using C1.C1Pdf;
using C1.Win.C1FlexGrid;

using CheckBox = System.Windows.Forms.CheckBox;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using Font = System.Drawing.Font;
using Image = System.Drawing.Image;
using RichTextBox = System.Windows.Forms.RichTextBox;

namespace xLab.Common
{
    public partial class RenderReport
    {
        private Functions m_ScriptFunctions;
        private ReportOptions roh;
        private ReportOptionParms parm;
        private xParamDictionary xlReportParams;
        private xParamDictionary coverParms;
        private APFileIO apfileio;
        private PdfCreator pdfc;
        private ComboSamplePM comboReport;
        private int m_sid;
        private bool m_BwOnly;
        private int m_devid;
        private OutType m_otype;
        private RReportType m_rtype;

        private xLogger logger = xLogger.Instance;
        private Logger m_log = null;

        private bool useFinalOnly = false;
        /// <summary>
        /// The logger is optional; without one, LogMessage writes nothing. APFileIO is built with a
        /// null logger either way.
        /// </summary>
        public RenderReport(Logger log_ = null)
        {
            m_log = log_;
            roh = new ReportOptions();
            apfileio = new APFileIO((Logger)null);
            pdfc = new PdfCreator();
        }

        /// <summary>
        /// With error true the message goes to Error, otherwise to Debug1.
        /// </summary>
        public void LogMessage(string msg_, bool error = true)
        {
            if (m_log != null)
            {
                if (error) m_log.Error(msg_);
                else m_log.Debug1(msg_);
            }
        }

        /// <summary>
        /// Returns null when fax_Validation yields no data or when the layout fails to load,
        /// otherwise the exported PDF bytes. SetFacility runs first so that m_Facility is set
        /// before the option and parameter lookups that use it.
        /// </summary>
        public byte[] renderFaxValidation(object phyloc)
        {
            SetFacility(-1);
            parm = roh.readReportOptions(m_Facility);
            coverParms = ParamSysModel.FromType("fax_cover", m_Facility);
            Reporting.FaxValidation fbs = fax_Validation(phyloc);
            if (fbs != null)
            {
                CrystalDecisions.CrystalReports.Engine.ReportDocument cr_val = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                xParamDictionary validParms = ParamSysModel.FromType("fax_validation", m_Facility);

                Stream validationCR;
                try
                {
                    // The layout comes from the "fax_validation" key, matching validParms; a load
                    // failure is logged and returns null instead of a
                    // partial PDF.
                    cr_val.Load(ParamSysModel.ReportFromKey("fax_validation", m_Facility));
                }
                catch (Exception xe)
                {
                    LogMessage("Fax Cover Sheet error " + xe.Message + ", " + xe.StackTrace);
                    return null;
                }
                // The data source must be bound before export. The stream is taken before Close
                // releases the document.
                cr_val.SetDataSource(fbs);
                validationCR = cr_val.ExportToStream(ExportFormatType.PortableDocFormat);
                cr_val.Close();

                // write Report 
                APFileIO.FileInfo finfo = apfileio.StreamToFile(validationCR, "pdf");
                // The bytes are read back from the temporary file before it is deleted.
                byte[] pdfFile = apfileio.FileToByte(finfo.fullFile);
                try
                {
                    APFileIO.DeleteFile(finfo.fullFile);
                }
                catch (Exception we)
                {
                    QSCommonEnv.ws_log.Error("EXCEPTION: " + we.Message);
                }
                return pdfFile;

            }
            else return null;

        }
        /// <summary>
        /// Loads the patient by sample id with all model flags, then delegates with all three
        /// boolean flags false.
        /// </summary>
        public Stream renderSeparateReports(int sid, OutType ot, int devid, RReportType rtype)
        {
            PatientDto patient = PatientModel.Read(sid, ePatientRead.SampleId, eModelFlags.All, "");
            return renderSeparateReports(patient, devid, rtype, false, false, false);
        }

        /// <summary>
        /// Uses only the first visit and its first sample, so an empty Visits or Samples list
        /// throws. A null Facility_ throws InvalidOperationException at .Value. These fields are
        /// set before SampleReject(msg_) runs.
        /// </summary>
        public Stream RenderSampleRejectReport(PatientDto patient, int? Facility_, string msg_, bool fBWonly = false)
        {
            m_Patient = patient;
            m_Visit = m_Patient.Visits[0];
            m_Sample = m_Visit.Samples[0];
            m_BwOnly = fBWonly;
            m_Facility = Facility_.Value;
            Stream retVal = null;

            List<Stream> reportstreams = new List<Stream>();

            parm = roh.readReportOptions(m_Facility);
            xlReportParams = ParamSysModel.FromType("xlReport_params", m_Facility);
            reportOptione = ParamSysModel.FromType("Report_Options", m_Facility);

            crSampleReject sr = SampleReject(msg_);

            CrystalDecisions.CrystalReports.Engine.ReportDocument cr = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            string strFile = ParamSysModel.ReportFromKey("sample_reject", m_Facility);
            try
            {
                cr.Load(strFile);
                // Only ReportHeader.rpt and SR_Reason.rpt get their own data; other subreports are
                // left as loaded. Tables are copied because a DataTable can belong to only one
                // DataSet, and sr still owns the originals.
                foreach (CrystalDecisions.CrystalReports.Engine.ReportDocument subrep in cr.Subreports)
                {

                    String subname = subrep.Name.ToString();
                    if (subname == "ReportHeader.rpt")
                    {
                        DataSet dsSummary = new DataSet();
                        dsSummary.Tables.Add(sr.Tables["Header"].Copy());
                        dsSummary.Tables.Add(sr.Tables["Patient"].Copy());
                        dsSummary.Tables.Add(sr.Tables["Sample"].Copy());
                        subrep.SetDataSource(dsSummary);
                    }
                    if (subname == "SR_Reason.rpt")
                    {
                        DataSet dsIcon = new DataSet();
                        dsIcon.Tables.Add(sr.Tables["Reason"].Copy());
                        subrep.SetDataSource(dsIcon);
                    }
                }

                // The main report is bound after its subreports, with the whole sample rejection
                // data set.
                cr.SetDataSource(sr);
                retVal = cr.ExportToStream(ExportFormatType.PortableDocFormat);
                cr.Close();

            }
            catch (Exception xe)
            {
                LogMessage("DS_screen error " + xe.Message + ", " + xe.StackTrace);
                return null;
            }

            reportstreams.Add(retVal);
    
            // The single PDF stream is wrapped in a list because CreateReportMS takes a list of
            // streams.
            return CreateReportMS(reportstreams);

        }
        private CrystalDecisions.CrystalReports.Engine.ReportDocument crDoc = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
        private List<CustomReports> m_CustomReports = new List<CustomReports>();

        private PatientDto m_Patient { set; get; }
        private VisitDto m_Visit { set; get; }
        private SampleDto m_Sample { set; get; }
        private DeviceDto m_device { set; get; }
        private int m_Facility { set; get; }

        /// <summary>
        /// These dictionaries start null and are filled only where a method assigns them.
        /// </summary>
        private xParamDictionary pmHeader = null;
        private xParamDictionary pmPrescribed = null;
        private xParamDictionary pmConsistent = null;
        private xParamDictionary pmNotConsistent = null;
        private xParamDictionary pmPresent = null;
        private xParamDictionary pmNotReported = null;
        private xParamDictionary pmSpecimenValidity = null;

        /// <summary>
        /// Filled from the "Report_Options" type in RenderSampleRejectReport.
        /// </summary>
        private xParamDictionary reportOptione = null;

    }
}
