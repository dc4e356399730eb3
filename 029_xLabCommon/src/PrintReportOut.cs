/*
 * Prepares lab sample reports for output to printers, hosts or email, and answers web portal
 * report requests. The output methods load the patient's first visit and first sample into the
 * shared fields, take the destination from the runtime type of the device object, ask updateOutput
 * which output is due, and pass the result to queueReport. The portal methods check for a race
 * condition, lock the sample, read the patient and return an ApiObj that describes what to output.
 * In every path that acquires a lock, the finally block releases it. IsOkToWeb maps a sample's
 * order location to a persistent portal client.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using xLab.Enums;
using xLab.Types;
using Newtonsoft.Json;
using WebPortal.Types;



using MySqlClient;
namespace xLab.Common
{
    public partial class PrintReportOut
    {

        private prineTia.Framework.Logger m_log { get; set; }
        private PatientHelper ph;   
        private DateTimeHandler dth;
        
        private RenderReport reporting;
        

        /// <summary>
        /// Each output method overwrites these per-call fields, so each call's values replace the
        /// previous call's. WebPortalFinalReport sets only m_sample.
        /// </summary>
        private PatientDto m_patient { get; set; }
        private VisitDto m_visit { get; set; }
        private SampleDto m_sample { get; set; }

        xLogger logger = xLogger.Instance;


        public PrintReportOut(prineTia.Framework.Logger log_)
        {
            
            this.m_log = log_;

            this.ph = new PatientHelper(); ;
            this.dth = new DateTimeHandler();

            this.reporting = new RenderReport(m_log);
        }

        /// <summary>
        /// Returns null when the sample row is missing, the order location is null, or the location
        /// has a blank guid. Otherwise it returns the portal client whose ClientUid equals the
        /// location guid.
        /// </summary>
        public static PortalClientDto IsOkToWeb(int sid, HostDto host)
        {
            SampleDto sample = new SampleDto();
            string mysql = string.Format(@"
SELECT
    *
FROM
    samples
WHERE
    s_id = {0}", sid);

            using (MySqlClientProxy prog = new MySqlClientProxy())
            {
                DataTable dt = prog.DtQuery(mysql);
                // If no row matches, the method returns before SampleModel.Init, so Init is never
                // given a missing row.
                if(dt.Rows.Count == 0)
                {
                    return null;
                }

                SampleModel mod = new SampleModel();
                sample = mod.Init(dt.Rows[0]);

            }
            if (sample == null) { return null; }

            if (sample.s_orderlocation == null)
            {
                return null;
            }

            LocationDto loc = LocationModel.FromId(sample.s_orderlocation);
            if (string.IsNullOrWhiteSpace(loc.loc_guid))
            {
                return null;
            }

           return PortalClientModel.Persistent.Find(p => p.ClientUid == loc.loc_guid);
        }


        /// <summary>
        /// Queues an interim report for the sample's fully verified orders. Example: order A has
        /// status V and results V and D, so it qualifies; order B has status V and one result P, so
        /// it is skipped. Only A's id reaches updateOutput. If no order qualifies, the method
        /// returns an empty list and calls neither updateOutput nor queueReport.
        /// </summary>
        public List<FenriliaDto> outputReportInterim(PatientDto patient_, object device_, RReportType rtype, List<object> oList = null)
        {


            m_patient = patient_;
            m_visit = m_patient.Visits[0];
            m_sample = m_visit.Samples[0];

            DataTable tempDt = new DataTable();

            dynamic queueTo_obj = null;
            // The comparisons use exact types, so a subclass matches none of them and queueTo_obj
            // stays null. Because the variable is dynamic, later calls pick their updateOutput
            // overload at runtime.
            if (device_.GetType() == typeof(ReportPrinterDto) )
            {
                queueTo_obj = (ReportPrinterDto)device_;

            }
            else if(device_.GetType() == typeof(HostDto))
            {
                queueTo_obj = (HostDto)device_;
            }
            else if (device_.GetType() == typeof(EmailDto))
            {
                queueTo_obj = (EmailDto)device_;
            }

            List<int> oIds = new List<int>();
            List<FenriliaDto> qDtoOut = new List<FenriliaDto>();
            foreach (OrderDto ord in m_sample.SampleOrders)
            {

                // Only orders with status V are considered.
                if(ord.o_status != "V")
                {
                    continue;
                }
                // This finds any result whose status is neither D nor V. One such result excludes
                // the whole order.
                DResultDto res = ord.Results.Find(r=>r.r_status != "D" && r.r_status != "V");
                if (res != null) { continue; }

             
                oIds.Add(ord.o_id.Value);

            }

            List<FenriliaDto> retqDto;

            if (oIds.Count == 0) { retqDto = new List<FenriliaDto>(); }
            else
            {


                try
                {

                    dynamic outputObj = null;


                    if (device_.GetType() == typeof(EmailDto))
                    {

                        // Email output is keyed to the first configured email server's device id,
                        // not to the EmailDto. It therefore uses the overload that takes an id, a
                        // report type and order ids.
                        EmailServerDto emsrv = EmailServerModel.Persistent[0];

                        outputObj = updateOutput(emsrv.device_id.Value, rtype, oIds);

                    }
                    else
                    {
                        outputObj = updateOutput(queueTo_obj, m_sample.s_id.Value, m_patient, rtype, oIds);
                    }

                    // OutType.None means updateOutput found nothing new, so nothing is queued and
                    // the empty list is returned.
                    if (outputObj == OutType.None)
                    {
                        m_log.Debug4("No new reports to output for this sample");

                    }
                    else
                    {


                        // The report type is fixed to Interim here, whatever rtype the caller
                        // passed.
                        qDtoOut = queueReport(queueTo_obj, m_sample, m_patient, RReportType.Interim, outputObj, oList);
                    }

                }
                catch (Exception exp_)
                {
                    // The exception is logged and swallowed. The caller receives whatever qDtoOut
                    // held, which is the empty list if queueReport did not finish.
                    m_log.Error("*** Exception ***");
                    m_log.Error(exp_.Message);
                   
                }
                finally
                {
                  
                }

                retqDto = qDtoOut;
            }



                return retqDto;
        }


        /// <summary>
        /// Sends an already rendered stream straight to the printer as a PrintSampleReport message
        /// and wraps the single result in a list. It does not read or change the shared patient
        /// fields.
        /// </summary>
        public List<FenriliaDto> PrintReportStream(System.IO.Stream stream, ReportPrinterDto printer)
        {
            List<FenriliaDto> opOut = new List<FenriliaDto>();
            OutputHelper proExe = new OutputHelper(QSCommonEnv.xLabGUID.ToString(), m_log);
            m_log.Debug4("Outputting Report");

            FenriliaDto printmsg = proExe.printStream(stream, printer, FENRILIAMessageType.PrintSampleReport);
            opOut.Add(printmsg);

            return opOut;
        }


        /// <summary>
        /// Queues a final report. Unlike the interim path, it returns null when the sample is in a
        /// race condition, and it skips any filtering of orders by status before calling
        /// updateOutput.
        /// </summary>
        public List<FenriliaDto> outputReportFinal(PatientDto patient_, object device_, RReportType rtype, List<object> oList = null)
        {


            m_patient = patient_;
            m_visit = m_patient.Visits[0];
            m_sample = m_visit.Samples[0];
 
            if (SampleModel.IsRaceCondition(m_sample))  return null; 
          

            dynamic queueTo_obj = null;
            if (device_.GetType() == typeof(ReportPrinterDto))
            {
                queueTo_obj = (ReportPrinterDto)device_;

            }
            else if (device_.GetType() == typeof(HostDto))
            {
                queueTo_obj = (HostDto)device_;
            }
            else if (device_.GetType() == typeof(EmailDto))
            {
                queueTo_obj = (EmailDto)device_;
            }

            LockingDto lckRes = null;

            List<FenriliaDto> qDtoOut = new List<FenriliaDto>();


            try
            {

                dynamic outputObj = null;
                if (device_.GetType() == typeof(EmailDto))
                {

                    EmailServerDto emsrv = EmailServerModel.Persistent[0];

                    // For email the order-id argument is null; the other overload is called
                    // without order ids.
                    outputObj = updateOutput(emsrv.device_id.Value, rtype, null);

                }
                else
                {

                    outputObj = updateOutput(queueTo_obj, m_sample.s_id.Value, m_patient, rtype);
                }
                if (m_log != null) m_log.Debug4("Queueing Report");
                // queueReport is called even when outputObj is OutType.None; the interim path
                // skips that case.
                qDtoOut = queueReport(queueTo_obj, m_sample, m_patient, rtype, outputObj, oList);

            }
            catch (Exception exp_)
            {
                m_log.Error("*** Exception ***");
                m_log.Error(exp_.Message);
            }
            finally
            {
                if (lckRes != null) LockingModel.releaseLock(lckRes);

            }

            return qDtoOut;
        }


        /// <summary>
        /// Locks the sample, reads the patient for the host's facility and returns an ApiObj
        /// carrying the updateOutput result. Nothing is queued here. The race check runs before
        /// locking, so a sample in a race condition is rejected without taking a lock.
        /// </summary>
        public ApiObj WebPortalFinalReport(int sid, HostDto device_, RReportType rtype)
        {
        
            ApiObj outApi = new ApiObj() { status = WebPortalReportStatus.None };

     
            if (isSampleRaceCondition(sid))
            {
                return new ApiObj() { status = WebPortalReportStatus.RaceContition };
            }

           

            SampleDto sample = null;
            LockingDto lckRes = null;



            try
            {

                m_log.Debug3(string.Format("Locking Sample ID {0}", sid));

                // The lock result and the sample are both returned through out parameters.
                SampleModel.LockAndRead(sid, LockType.LSample, UserModel.FromId(QSCommonEnv.mUID), eModelFlags.Samples, out lckRes, out sample);


                // On this early return the finally block still runs. It releases any non-null lock
                // result, including a failed one.
                if (lckRes.Lockstatus != LockStatus.LockOK)
                {
                    m_log.Debug("Failed to Lock SID ", sid);
                    return new ApiObj() { status = WebPortalReportStatus.Locked };
                }

                m_log.Debug4("Reading Output Data for " + sample.s_accno);
                PatientDto patient_2 = PatientModel.Read(sid, device_.dev_facility, ePatientRead.SampleId);
            
                // A blank MRN counts as a failed patient read. The exception turns the response
                // into an Error status with OutType.None.
                if (string.IsNullOrWhiteSpace(patient_2.pt_mrn)) throw new Exception(string.Format("Error Reading Patient record for SID: {0}", sid));
                // Only m_sample is refreshed here; m_patient and m_visit keep their values from
                // earlier calls.
                m_sample = patient_2.Visits[0].Samples[0];
             
                  
                dynamic outputObj = updateOutput(device_, sid, patient_2, rtype);


                m_log.Debug4("Queueing Report");
              
                outApi = new ApiObj() { sid = sid, host = device_, outType = outputObj, rReportType = RReportType.Final, status = WebPortalReportStatus.Ok };


            }
            catch (Exception exp_)
            {

                outApi = new ApiObj() { sid = sid, host = device_, outType = OutType.None, rReportType = RReportType.Final, status = WebPortalReportStatus.Error };

                m_log.Error("*** Exception ***");
                m_log.Error(exp_.Message);

            }
            finally
            {
                if (lckRes != null) LockingModel.releaseLock(lckRes);
            }




            return outApi;
        }
    
        
        /// <summary>
        /// Builds an interim portal response for one sample. The query selects verified orders of
        /// this sample that are linked in ooutlist to the host's device id, where the sample status
        /// is neither V nor D. The query runs before the try block, so a query failure reaches the
        /// caller instead of becoming an Error status.
        /// </summary>
        public ApiObj WebPortalInterimReport(int sid, HostDto device_, RReportType rtype)
        {
            LockingDto lckRes = null;
            SampleDto sample = null;


            List<int> oidl = new List<int>();


            ApiObj apibj = new ApiObj() { status = WebPortalReportStatus.None };

            string msql = string.Format(@"
SELECT 
    o_sid, o_id 
FROM 
    orders 
LEFT JOIN samples ON s_id = o_sid 
LEFT JOIN ooutlist ON oo_oid = o_id 
WHERE 
    o_status = 'V' 
AND 
    s_status NOT IN ('V','D') 
AND 
    oo_devid = {0} 
AND
    o_sid={1};", device_.host_devid, sid);


            DataTable smpls = ph.genericDtQuery(msql);
          
            try
            {
                PatientDto patient_;

                foreach (DataRow smpl in smpls.Rows)
                {
                   
                    // The o_id column is read from each row and converted to int.
                    int oid = Convert.ToInt32(smpl["o_id"]);

                    // Orders in a race condition are dropped one by one. The remaining ids are the
                    // only ones passed to updateOutput.
                    if(isOrderRaceCondition(oid))
                    {
                        continue;
                    }

                    oidl.Add(oid);


                }
                // This status is returned both when every order was dropped and when the query
                // found no rows. It is returned before any lock is taken.
                if(oidl.Count == 0) return new ApiObj() { status = WebPortalReportStatus.RaceContition };


                m_log.Debug3(string.Format("Locking Sample ID {0}", sid));
                SampleModel.LockAndRead(sid, LockType.LSample, UserModel.FromId(QSCommonEnv.mUID), eModelFlags.Samples, out lckRes, out sample);

                if (lckRes.Lockstatus != LockStatus.LockOK)
                {
                    m_log.Debug("Failed to Lock SID ", sid);
                    return new ApiObj() { status = WebPortalReportStatus.Locked };
                }

                m_log.Debug4("Reading Output Data for " + sample.s_accno);
                patient_ = PatientModel.Read(sid, device_.dev_facility, ePatientRead.SampleId);



                if (lckRes.Lockstatus == LockStatus.LockOK)
                {

                    // Only the filtered order ids are passed, so updateOutput decides output for
                    // those orders alone.
                    dynamic outputObj = updateOutput(device_, sid, patient_, RReportType.Interim, oidl);

                    if (outputObj == OutType.None)
                    {
                        m_log.Debug4("No new reports to output for this sample");
                        // NoData keeps the other ApiObj fields unset.
                        apibj.status = WebPortalReportStatus.NoData;

                    }
                    else
                    {

                        // Any result other than None is reported as OutType.Report, not as the
                        // value updateOutput returned.
                        apibj = new ApiObj() { sid = sid, host = device_, outType = OutType.Report, rReportType = RReportType.Interim, status = WebPortalReportStatus.Ok };
                      
                    }



                }
                else
                {
                    m_log.Debug4("Unable ot Lock Sample");
                    return new ApiObj() { status = WebPortalReportStatus.Locked };
                }


            }
            catch (Exception exp_)
            {
                m_log.Error("*** Exception ***");
                m_log.Error(exp_.Message);

                // Only the status changes to Error. The response stays the object it was when the
                // exception occurred, which is usually the one built at the start with no sid or
                // host.
                apibj.status = WebPortalReportStatus.Error;
            }
            finally
            {
                if (lckRes != null) LockingModel.releaseLock(lckRes);

            }


            return apibj;
        }




    }
}
