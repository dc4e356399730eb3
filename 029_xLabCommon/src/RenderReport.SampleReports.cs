/*
 * Builds Crystal Reports data sets for patient reports and exports them to PDF.
 * renderSeparateReports stores the patient, visit, sample, device, report type and options in
 * instance fields. SampleReport, AddHeader and AddPatientAndSample then read those fields instead
 * of taking parameters, so these helpers work only after the fields are set. CriticalCallReport
 * uses only its arguments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CrystalDecisions.Shared;
using Reporting;

namespace xLab.Common
{
    /// <summary>
    /// The sample report path: each sample of the patient fills a crSampleReport data set, the
    /// report file of key "sample_report" renders it to PDF, and the PDFs are merged into one
    /// stream.
    /// </summary>
    public partial class RenderReport
    {
        /// <summary>
        /// The critical results of a call as a PDF: the report file of key "critical_report"
        /// renders the patient, the sample and each result with its flag and whether it was
        /// acknowledged.
        /// </summary>
        public Stream CriticalCallReport(PatientDto patient_, CriticalCallDto call_)
        {
            var ds = new Reporting.CriticalCallReport();
            // Only the first visit's first sample is reported, so the patient needs at least one
            // of each or this throws.
            SampleDto sample = patient_.Visits[0].Samples[0];
            FacilityDto facility = FacilityModel.FromId(call_.facility);
            // An unknown facility leaves the header's address fields null instead of failing; the
            // time goes in as a DateTime, not as formatted text.
            ds.Tables["Header"].Rows.Add(facility?.fname, facility?.faddr1, facility?.fcity, facility?.fstate, facility?.fzip, facility?.fphone, "Critical Results", DateTime.Now);
            ds.Tables["Patient"].Rows.Add(patient_.FullName, patient_.pt_mrn, patient_.pt_dob, patient_.pt_sex, call_.calltoname, call_.reflocation);
            ds.Tables["Sample"].Rows.Add(sample.s_accno, sample.s_dtcollected, sample.s_dtreceived, sample.s_status, call_.comments);
            foreach (CriticalResultsDto r in call_.results)
                ds.Tables["Results"].Rows.Add(r.r_name, r.r_value, r.r_flag, r.ack ? "Yes" : "No");
            var cr = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
            // The report file is picked for the call's facility.
            cr.Load(ParamSysModel.ReportFromKey("critical_report", call_.facility));
            cr.SetDataSource(ds);
            return cr.ExportToStream(ExportFormatType.PortableDocFormat);
        }

        /// <summary>
        /// fFinalOnly_ leaves out results that are not verified; fNotGrouped_ and fBWonly_ change
        /// nothing in this rendering. Null when no sample could be rendered.
        /// </summary>
        public Stream renderSeparateReports(PatientDto patient, int devid, RReportType rtype, bool fNotGrouped_ = false, bool fFinalOnly_ = false, bool fBWonly_ = false)
        {
            m_Patient = patient;
            m_devid = devid;
            m_rtype = rtype;
            m_device = DeviceModel.FromId(devid);
            useFinalOnly = fFinalOnly_;
            m_BwOnly = fBWonly_;
            List<Stream> reportstreams = new List<Stream>();
            foreach (VisitDto visit in patient.Visits)
            {
                m_Visit = visit;
                foreach (SampleDto sample in visit.Samples)
                {
                    m_Sample = sample;
                    // A patient without a facility passes -1, which SetFacility turns into the
                    // client's facility.
                    SetFacility(patient.pt_facility ?? -1);
                    var cr = new CrystalDecisions.CrystalReports.Engine.ReportDocument();
                    // A sample that fails to load or render is logged and skipped; the other
                    // samples still go into the merge.
                    try
                    {
                        cr.Load(ParamSysModel.ReportFromKey("sample_report", m_Facility));
                        cr.SetDataSource(SampleReport());
                        reportstreams.Add(cr.ExportToStream(ExportFormatType.PortableDocFormat));
                        cr.Close();
                    }
                    catch (Exception xe)
                    {
                        LogMessage("Sample report error " + xe.Message + ", " + xe.StackTrace);
                    }
                }
            }
            // Null when there were no samples or every sample failed.
            if (reportstreams.Count == 0) return null;
            return CreateReportMS(reportstreams);
        }

        /// <summary>-1 takes the facility the client works for.</summary>
        private void SetFacility(int facility_)
        {
            // E.g. -1 with QSCommonEnv.Facility 7 gives 7; with QSCommonEnv.Facility null it stays
            // -1. Values of 0 and above are kept.
            m_Facility = facility_ < 0 ? QSCommonEnv.Facility ?? facility_ : facility_;
        }

        private void AddHeader(System.Data.DataSet ds_, string reportType_)
        {
            // An unknown facility still yields a header row, taken from an empty FacilityDto.
            FacilityDto f = FacilityModel.FromId(m_Facility) ?? new FacilityDto();
            // The print time is text in the client's short date and short time patterns.
            ds_.Tables["Header"].Rows.Add(f.fname, f.faddr1, f.fcity, f.fstate, f.fzip, f.fphone, reportType_, DateTime.Now.ToString(QSCommonEnv.DateTimeFormat.ShortDatePattern + " " + QSCommonEnv.DateTimeFormat.ShortTimePattern));
        }

        private void AddPatientAndSample(System.Data.DataSet ds_)
        {
            // A null birth date gives an empty cell; the ordering physician and location go in as
            // text.
            ds_.Tables["Patient"].Rows.Add(m_Patient.FullName, m_Patient.pt_mrn, m_Patient.pt_dob?.ToString(QSCommonEnv.DateTimeFormat.ShortDatePattern), m_Patient.pt_sex,
                m_Sample.s_orderphysician?.ToString(), m_Sample.s_orderlocation?.ToString());
            ds_.Tables["Sample"].Rows.Add(m_Sample.s_accno, m_Sample.s_dtcollected.ToString(QSCommonEnv.DateTimeFormat.ShortDatePattern), m_Sample.s_dtreceived.ToString(QSCommonEnv.DateTimeFormat.ShortDatePattern),
                m_Sample.s_status, m_Sample.s_comments);
        }

        private crSampleReport SampleReport()
        {
            var sr = new crSampleReport();
            // The header's report type is the name of m_rtype.
            AddHeader(sr, m_rtype.ToString());
            AddPatientAndSample(sr);
            foreach (OrderDto order in m_Sample.SampleOrders)
            {
                // A test missing from the cache gives null code and name cells.
                TestsDto test = TestModel.FromTid(order.o_testid);
                // An order without its own results takes every result of the sample. Otherwise
                // only the results whose r_id the order lists are taken, e.g. order results 5 and
                // 9 keep sample results 5 and 9.
                foreach (DResultDto r in m_Sample.resultList.Where(r => order.Results.Count == 0 || order.Results.Any(o => o.r_id == r.r_id)))
                {
                    if (useFinalOnly && r.r_status != "V") continue;
                    // With a known test, results outside its result list are dropped; with an
                    // unknown test, no result is dropped here.
                    if (test != null && !test.resultsList.Any(t => t.rs_id == r.r_rsid)) continue;
                    // A verified date of DateTime.MinValue prints as an empty cell.
                    sr.Tables["Results"].Rows.Add(test?.ts_code, test?.ts_name, r.rs_code, r.rs_name, r.r_raw, r.r_units, r.r_range, r.r_refflag, r.r_status,
                        r.r_dtverified == DateTime.MinValue ? string.Empty : r.r_dtverified.ToString(QSCommonEnv.DateTimeFormat.ShortDatePattern));
                }
            }
            return sr;
        }

        private crSampleReject SampleReject(string msg_)
        {
            var sr = new crSampleReject();
            AddHeader(sr, "Sample Rejected");
            AddPatientAndSample(sr);
            sr.Tables["Reason"].Rows.Add(msg_);
            return sr;
        }

        /// <summary>The physician or location the faxes go to; null for anything else.</summary>
        private FaxValidation fax_Validation(object phyloc)
        {
            // Fills a header and one Recipient row from the physician's or location's code, name,
            // fax and phone.
            var fv = new FaxValidation();
            AddHeader(fv, "Fax Validation");
            if (phyloc is PhysicianDto doc)
                fv.Tables["Recipient"].Rows.Add(doc.doc_code, doc.doc_lname + ", " + doc.doc_fname, doc.doc_fax, doc.doc_phone);
            else if (phyloc is LocationDto loc)
                fv.Tables["Recipient"].Rows.Add(loc.loc_code, loc.loc_name, loc.loc_fax, loc.loc_phone);
            else
                return null;
            return fv;
        }

        /// <summary>The PDFs one after the other in one stream, at its start.</summary>
        private Stream CreateReportMS(List<Stream> reportstreams_)
        {
            // The merge target is a temporary file, read fully into memory before the finally
            // block deletes it, so the returned stream outlives the file. The file is deleted even
            // when the merge throws.
            string file = Path.GetTempFileName();
            try
            {
                APFileIO.MergePDFs(file, reportstreams_);
                return new MemoryStream(File.ReadAllBytes(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
