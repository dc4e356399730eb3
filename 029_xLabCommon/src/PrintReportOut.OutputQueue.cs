/*
 * Records which output devices have already received a sample's report and queues the rendered
 * report for delivery to a host interface, report printer, email recipients or fax. The
 * updateOutput overloads reduce each device type to a device id. The shared worker then marks the
 * matching sample or order output records as reported and returns the output type to use. The
 * queueReport overloads and QueueCriticalEmail render the report for the device through the
 * reporting field and wrap it in FenriliaDto items built by OutputHelper. Email recipients come
 * from getEmailList, and the two race-condition checks count results or orders whose status is not
 * 'V' or 'D'.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;

namespace xLab.Common
{
    public partial class PrintReportOut
    {
        /// <summary>
        /// Dispatches on the report type and returns the output type that was applied; any type
        /// that does not return inside the switch falls through to None at the end.
        /// </summary>
        private Enums.OutType updateOutput(int devid_,RReportType type,List<int> orderlist = null)
        {
            switch (type)
            {
                case (RReportType.Final):
                    {
                        // final report
                        SoutListDto soutout = SampleModel.GetNotReported(m_sample, devid_);
                        // A missing record, or one whose output type is None, means nothing is
                        // pending for this device, so nothing is marked and orders are left
                        // untouched.
                        if (soutout == null || soutout.so_outtype == Enums.OutType.None) return Enums.OutType.None;
                        soutout.so_rpttype = Enums.OutRptType.Final;
                        soutout.so_dt = System.DateTime.Now;
                        soutout.Status = Enums.eStatus.Updated;
                        DateTime ut = DateTime.Now;
                        // The sample record is marked first because each order below copies its
                        // output type and timestamp, so sample and orders share one report time.
                        SoutListModel.SetSoutReported(soutout);
                        // Update Orders
                        foreach (OrderDto itm in m_sample.SampleOrders)
                        {
                            // Orders with no pending output record for this device are skipped;
                            // the rest inherit the sample's output type instead of keeping their
                            // own.
                            OOutListDto ooutout = SampleModel.GetNotReported(itm, devid_);
                            if (ooutout == null) continue;
                            ooutout.oo_outtype = soutout.so_outtype;
                            ooutout.oo_dt = soutout.so_dt;
                            OOutListModel.SetOoutReported(ooutout);
                        }
                        // The sample record's output type is returned, not Final, so callers see
                        // whatever type was pending on it.
                        return soutout.so_outtype;
                    }
                case (RReportType.Interim):
                    {
                        // A null order list breaks out of the switch, so the method returns None
                        // and marks nothing.
                        if (orderlist == null) break;
                        bool isAmmended = false;
                        foreach (int oid in orderlist)
                        {
                            OOutListDto ooutout = OOutListModel.GetOoutNotReported(oid, devid_);
                            if (ooutout == null) continue;
                            // One amended order is enough to report the whole batch as amended;
                            // for example, orders 5 and 6 with types Interim and Ammended give
                            // Ammended.
                            if (ooutout.oo_outtype == Enums.OutType.Ammended) isAmmended = true;
                            ooutout.oo_dt = System.DateTime.Now;
                            OOutListModel.SetOoutReported(ooutout);
                        }

                        if (isAmmended) return Enums.OutType.Ammended;
                        // Interim is returned even when no order in the list had a pending record.
                        return Enums.OutType.Interim; 
                    }
                // The inquiry branches look up the last reported record but always return None;
                // the lookup result does not reach the caller.
                case (RReportType.FinalInquiry):
                    {
                        Enums.OutType rstat = Enums.OutType.None;
                        var sout = SampleModel.GetFinalLastReported(m_sample, devid_);
                        return rstat;
                    }
                case (RReportType.InterimInquiry):
                    {
                        Enums.OutType rstat = Enums.OutType.None;
                        var oout = SampleModel.GetInterimLastReported(m_sample, devid_);
                        return rstat;
                    }
            }
            return Enums.OutType.None;
        }

        /// <summary>
        /// Each device-specific overload only extracts that device's id and hands off to the shared
        /// worker; the sample id and patient arguments are not passed on.
        /// </summary>
        private Enums.OutType updateOutput(HostDto device, int sid, PatientDto patient, RReportType type, List<int> orderlist = null)
        {
            return updateOutput((int)device.device.dev_id, type, orderlist);
        }

        private Enums.OutType updateOutput(ReportPrinterDto device, int sid, PatientDto patient, RReportType type, List<int> orderlist = null)
        {
            return updateOutput((int)device.rpd_devid, type, orderlist);
        }

        private Enums.OutType updateOutput(EmailServerDto device, int sid, PatientDto patient, RReportType type, List<int> orderlist = null)
        {
            EmailServerDto ed = EmailServerModel.Persistent[0];
            return updateOutput((int)device.device_id, type, orderlist);
        }


        private Enums.OutType updateOutput(FaxPrinterDto device, int sid, PatientDto patient, RReportType type, List<int> orderlist = null)
        {
            return updateOutput((int)device.fax_devid, type, orderlist);
        }

        /// <summary>
        /// Returns a list holding one HL7 message for the host, or an empty list when the required
        /// report image cannot be rendered.
        /// </summary>
        private List<FenriliaDto> queueReport(HostDto device, SampleDto sample, PatientDto patient, RReportType rtype, Enums.OutType type,List<object> list = null)
        {
            List<FenriliaDto> dsqs = new List<FenriliaDto>();
            OutputHelper oh = new OutputHelper(QSCommonEnv.xDSGuid.ToString(), null);
            Stream stream = null;
            // Check flag
            if ((device.parms.hostparmAttrib & 4194304) != 0)
            {
                // The image is rendered only when this host parameter bit is set; otherwise the
                // stream stays null and the HL7 message is built without an attached report.
                stream = reporting.renderSeparateReports(m_patient, device.device.dev_id.Value, rtype);
                if (stream == null)
                {
                    m_log.Error("Reporting", "Unable to generate Report Image for Host");
                    logger.logEvnt(xLogger.ErrorType.Application, "Reporting", "Unable to generate Report Image for Host");
                    return dsqs;
                }
            }

            // LIS devices get a billing message and every other host type gets a result message,
            // with the same patient data and stream.
            if (device.device.dev_type == kvDeviceType.LIS)
            {
                dsqs.Add(oh.printHL7Results(device, m_patient, FENRILIAMessageType.HostBilling, stream));                
            }
            else
            {
                dsqs.Add(oh.printHL7Results(device, m_patient, FENRILIAMessageType.HostResult, stream));                
            }
            return dsqs;
        }

        /// <summary>
        /// Renders the report for this printer and wraps it in one print item; an empty list means
        /// rendering failed.
        /// </summary>
        private List<FenriliaDto> queueReport(ReportPrinterDto thisPrinter, SampleDto sample, PatientDto thisPatient, RReportType rtype, Enums.OutType type,List<object> list = null)
        {
            List<FenriliaDto> dsqs = new List<FenriliaDto>();
            m_log.Debug4("Queuing report for Accession: " + sample.s_accno);
            // Rending Report
            m_log.Debug4("Rendering Report");
            Stream stream = reporting.renderSeparateReports(m_patient, thisPrinter.device.dev_id.Value, rtype);
            try
            {
            if (stream == null)
            {
                m_log.Error("Reporting", "Unable to generate Report Image for Report Printer");
                logger.logEvnt(xLogger.ErrorType.Application, "Reporting", "Unable to generate Report Image for Report Printer");
                return dsqs;
            }
            m_log.Debug4("Creating Output Helper");
            // This helper is created with the xLab GUID and the method's logger, unlike the host
            // and email paths, which pass the other GUID and no logger.
            OutputHelper oh = new OutputHelper (QSCommonEnv.xLabGUID.ToString(),m_log);
            m_log.Debug4("Outputting Report");
            FenriliaDto item = oh.printStream(stream, thisPrinter, FENRILIAMessageType.PrintSampleReport);
            dsqs.Add(item);
            }
            finally
            {
              // The stream is disposed once printStream has returned, on both the success and the
              // null-check paths, so the print item must not depend on reading it later.
              if (stream != null) stream.Dispose();
            }
            return dsqs;
        }

        /// <summary>
        /// Critical Value
        /// </summary>
        public List<FenriliaDto> QueueCriticalEmail(EmailDto emailDto, SampleDto sample, PatientDto thisPatient, RReportType rtype, Enums.OutType type, List<object> xemail = null)
        {
            // Returns one queued email per distinct recipient password that has at least one
            // primary recipient; an empty list means no recipients or no rendered report.
            List<FenriliaDto> dsqs = new List<FenriliaDto>();
            m_log.Debug4("Queuing Criticals for Accession: " + sample.s_accno);
            OutputHelper oh = new OutputHelper(QSCommonEnv.xDSGuid.ToString(), null);
            List<EmailAddressInfo> emailList = null;
            xEmail em = null;

            // The facility on the email device selects the sending server, whose address is used
            // as the extra copy recipient and whose device id drives rendering.
            EmailServerDto sender = EmailServerModel.Read((int)emailDto.dev_facility);
            // Get List of Emails if not in place for final report
            if (xemail == null)
            {
                // Without a prepared email, recipients come from the device's attribute bits, and
                // an empty result stops before anything is rendered.
                emailList = getEmailList(emailDto, thisPatient);
                if (emailList.Count == 0) return dsqs;
                em = new xEmail();
                em.attachmentName = sample.s_accno + ".pdf";
                em.subject = Enum.GetName(typeof(RReportType), type) + "\r\n Sample Report for " + thisPatient.pt_lname + ", " + thisPatient.pt_fname;
                em.body = "Email Report for," + thisPatient.pt_lname + "\r\n, " + thisPatient.pt_fname + " " + thisPatient.pt_mi;
                // This entry carries the sending server's address and an empty password; it is
                // taken out of the list below and appended to every message sent.
                emailList.Add(new EmailAddressInfo { EmailType = kvKey.EMAILATTRIB_STAQC, EmailAddress = sender.emailaddress,EmailPassword = string.Empty }); // boss man
            }
            else
            {
                // xemail[0] = generated email for interim reports
                var xe = (xEmail)xemail[0];
                // A prepared email supplies the attachment name, subject, body and one password
                // that is applied to all of its addresses.
                em = new xEmail
                {
                    attachmentName = xe.attachmentName,
                    subject = xe.subject,
                    body = xe.body
                };
                emailList = new List<EmailAddressInfo>();
                foreach (var io in xe.emailAddresses)
                {
                    emailList.Add(new EmailAddressInfo { EmailType = io.EmailType, EmailAddress = io.EmailAddress, EmailPassword = xe.password });
                }
            }

            m_log.Debug4("Rendering Report");
            string eol = thisPatient.pt_lname + "\r\n, " + m_patient.FullName + "  Accession: " + sample.s_accno;
            // The report is rendered once and the same stream is encrypted separately for each
            // password group below.
            Stream stream = reporting.renderSeparateReports(m_patient, sender.device_id.Value, rtype);

            try
            {
                if (stream == null)
                {
                    logger.logEvnt(xLogger.ErrorType.Application, "Reporting", "Could not create Email report for " + m_sample.s_accno);
                    m_log.Error("Could not create Email report for " + m_sample.s_accno);
                    return dsqs;
                }
                // STAQC if the Body
                EmailAddressInfo staqc = emailList.Find(ea => ea.EmailType == kvKey.EMAILATTRIB_STAQC);
                // Removing the copy entry before grouping keeps its empty password from forming a
                // group of its own.
                emailList.Remove(staqc);
                // Recipients are grouped by password because each message's PDF is encrypted with
                // a single key; for example, A(primary, p1), B(copy, p1) and C(copy, p2) give
                // groups p1 and p2.
                List<string> pkeys = emailList.Select(o => o.EmailPassword).Distinct().ToList();
                foreach (var itm in pkeys)
                {
                    em.password = itm;
                    em.emailAddresses = emailList.FindAll(eai => eai.EmailPassword == itm);
                    List<EmailAddressInfo> ccdreport = em.emailAddresses.FindAll(eai => eai.EmailType == kvKey.EMAILATTRIB_PRIM);
                    // A group with no primary recipient is skipped, so in the example C's p2 group
                    // is never sent.
                    if(ccdreport.Count == 0)
                    {
                        continue;
                    }
                    if (ccdreport.Count > 1)
                    {
                        for (int cnt = 1; cnt < ccdreport.Count - 1; cnt++) emailList.Remove(ccdreport[cnt]);
                    }
                    // FindAll returns a new list, so adding the copy entry here changes only this
                    // message's recipients, not emailList.
                    em.emailAddresses.Add(staqc);
                    // Each message gets its own encrypted copy of the report under the group's
                    // password, and one FenriliaDto is queued per group.
                    FenriliaDto item = oh.eMailStream(oh.EncryptPdfStream(stream, em.password), em);
                    dsqs.Add(item);
                }
            }
            finally
            {
               if (stream != null) stream.Dispose();
            }
           return dsqs;
        }

        /// <summary>
        /// Builds, groups, encrypts and queues report emails with the same steps as
        /// QueueCriticalEmail, for callers inside this class.
        /// </summary>
        private List<FenriliaDto> queueReport(EmailDto emailDto, SampleDto sample, PatientDto thisPatient, RReportType rtype, Enums.OutType type, List<object> xemail = null)
        {
            List<FenriliaDto> dsqs = new List<FenriliaDto>();
            m_log.Debug4("Queuing report for Accession: " + sample.s_accno);
            OutputHelper oh = new OutputHelper(QSCommonEnv.xDSGuid.ToString(), null);
            List<EmailAddressInfo> emailList = null;
            xEmail em = null;

            // The sender server is read by the email device's facility, so its address becomes the
            // copy recipient and its device id picks the report layout.
            EmailServerDto sender = EmailServerModel.Read((int)emailDto.dev_facility);
            // Get List of Emails if not in place for final report
            if (xemail == null)
            {
                emailList = getEmailList(emailDto, thisPatient);
                if (emailList.Count == 0) return dsqs;
                em = new xEmail();
                em.attachmentName = sample.s_accno + ".pdf";
                em.subject = Enum.GetName(typeof(RReportType), type) + "\r\n Sample Report for " + thisPatient.pt_lname + ", " + thisPatient.pt_fname;
                em.body = "Email Report for," + thisPatient.pt_lname + "\r\n, " + thisPatient.pt_fname + " " + thisPatient.pt_mi;
                emailList.Add(new EmailAddressInfo { EmailType = kvKey.EMAILATTRIB_STAQC, EmailAddress = sender.emailaddress,EmailPassword = string.Empty}); // boss man
            }
            else
            {
                // xemail[0] = generated email for interim reports
                var xe = (xEmail)xemail[0];
                em = new xEmail
                {
                    attachmentName = xe.attachmentName,
                    subject = xe.subject,
                    body = xe.body
                };
                emailList = new List<EmailAddressInfo>();
                foreach (var io in xe.emailAddresses)
                {
                    emailList.Add(new EmailAddressInfo { EmailType = io.EmailType, EmailAddress = io.EmailAddress, EmailPassword = xe.password});
                }
            }

            m_log.Debug4("Rendering Report");
            string eol = thisPatient.pt_lname + "\r\n, " + m_patient.FullName + "  Accession: " + sample.s_accno;
            Stream stream = reporting.renderSeparateReports(m_patient, sender.device_id.Value, rtype);

            try
            {
                if (stream == null)
                {
                    logger.logEvnt(xLogger.ErrorType.Application, "Reporting", "Could not create Email report for " + m_sample.s_accno);
                    m_log.Error("Could not create Email report for " + m_sample.s_accno);
                    return dsqs;
                }
                // STAQC if the Body
                EmailAddressInfo staqc = emailList.Find(ea => ea.EmailType == kvKey.EMAILATTRIB_STAQC);
                emailList.Remove(staqc);
                // Recipients sharing a password receive one message whose PDF is encrypted with
                // that password.
                List<string> pkeys = emailList.Select(o => o.EmailPassword).Distinct().ToList();
                foreach (var itm in pkeys)
                {
                    em.password = itm;
                    em.emailAddresses = emailList.FindAll(eai => eai.EmailPassword == itm);
                    List<EmailAddressInfo> ccdreport = em.emailAddresses.FindAll(eai => eai.EmailType == kvKey.EMAILATTRIB_PRIM);
                    if(ccdreport.Count == 0)
                    {
                        continue;
                    }
                    if (ccdreport.Count > 1)
                    {
                        for (int cnt = 1; cnt < ccdreport.Count - 1; cnt++) emailList.Remove(ccdreport[cnt]);
                    }
                    // The copy entry is appended to each group's own list and so appears on every
                    // message that is sent.
                    em.emailAddresses.Add(staqc);
                    FenriliaDto item = oh.eMailStream(oh.EncryptPdfStream(stream, em.password), em);
                    dsqs.Add(item);
                }
            }
            finally
            {
              if (stream != null) stream.Dispose();
            }
           return dsqs;
        }
        
        /// <summary>
        /// Fax output is handed off to FaxReportOut, and null is returned instead of a list, so
        /// callers must handle a null result here.
        /// </summary>
        private List<FenriliaDto> queueReport(FaxPrinterDto fax, SampleDto sample, PatientDto thisPatient, RReportType rtype, Enums.OutType type, List<object> list = null)
        {
            // Queue Fax
            FaxReportOut faxr = new FaxReportOut(m_log);
            faxr.faxReport(fax, type, rtype, m_patient);
            return null;
        }

        /// <summary>
        /// Builds the recipient list from the device's attribute bits, each entry carrying the
        /// recipient's own password for later grouping; with no bits set the list is empty.
        /// </summary>
        private List<EmailAddressInfo> getEmailList(EmailDto email, PatientDto thisPatient)
        {
            // Sample data is taken from the patient's first visit and first sample, so the patient
            // must have at least one of each.
            SampleDto sample = thisPatient.Visits[0].Samples[0];
            string eol = thisPatient.pt_lname + ", " + thisPatient.pt_fname + " " + thisPatient.pt_mi + "\r\n   Accession: " +
                   thisPatient.Visits[0].Samples[0].s_accno + ".pdf";
            List<EmailAddressInfo> emailList = new List<EmailAddressInfo>();
            // Ordering Physician
            if ((email.email_attributes & 32) != 0)
            {
                // The ordering physician is added as a primary recipient; a physician that cannot
                // be loaded is skipped without error.
                PhysicianDto oph = PhysicianModel.FromId(thisPatient.Visits[0].Samples[0].s_orderphysician, false);
                if (oph != null)
                {
                    emailList.Add(new EmailAddressInfo { EmailType = kvKey.EMAILATTRIB_PRIM, EmailAddress = oph.doc_email, EmailPassword = oph.doc_password });
                }
            }
            // Primary Physician
            if ((email.email_attributes & 64) != 0)
            {
                PhysicianDto oph = PhysicianModel.FromId(thisPatient.pt_primaryphysician, false);
                if (oph != null)
                {
                    // No duplicate check is made, so a physician who is both ordering and primary
                    // is added twice.
                    emailList.Add(new EmailAddressInfo { EmailType = kvKey.EMAILATTRIB_PRIM, EmailAddress = oph.doc_email, EmailPassword = oph.doc_password });
                }
            }
            // CopyTo Physician
            if ((email.email_attributes & 128) != 0)
            {
                // Copy-to physicians are reloaded by id and added as copy recipients; on their own
                // they do not make a password group sendable.
                foreach (PhysicianDto ph in sample.copyTo)
                {
                    PhysicianDto ointd = PhysicianModel.FromId(ph.doc_id, false);
                    if (ointd == null) continue;
                    emailList.Add(new EmailAddressInfo { EmailType = kvKey.EMAILATTRIB_CC, EmailAddress = ointd.doc_email, EmailPassword = ointd.doc_password });
                }
            }
            // Ordering Location
            if ((email.email_attributes & 256) != 0)
            {
                LocationDto loc = LocationModel.FromId(sample.s_orderlocation);
                if (loc != null)
                {
                    // Location recipients are primary, so attribute value 256 alone (ordering
                    // location) is enough for an email to be sent.
                    emailList.Add(new EmailAddressInfo { EmailType = kvKey.EMAILATTRIB_PRIM, EmailAddress = loc.loc_email, EmailPassword = loc.loc_password });
                }
            }
            // Patient Location
            if ((email.email_attributes & 512) != 0)
            {
                LocationDto loc = LocationModel.FromId(thisPatient.pt_primarylocation);
                if (loc != null)
                {
                    emailList.Add(new EmailAddressInfo { EmailType = kvKey.EMAILATTRIB_PRIM, EmailAddress = loc.loc_email, EmailPassword = loc.loc_password });
                }
            }
            return emailList;
        }

        /// <summary>
        /// Returns true when the sample still has any result, or any of its orders, with a status
        /// outside 'V' and 'D'.
        /// </summary>
        public bool isSampleRaceCondition(int sid)
        {
            // The id is an int, so the concatenated SQL holds only digits; the join ties orders to
            // the sample only through the sample id.
            string Query = "SELECT COUNT(*) FROM results LEFT JOIN orders ON o_sid = " + sid.ToString() +
                          " WHERE (r_status NOT IN ('V','D') OR o_status NOT IN ('V','D')) " +
                          " AND r_sid = " + sid.ToString();
            // Any positive count means the sample is not fully in 'V' or 'D' status; the debug
            // message is logged only in that case.
            int count = ph.genericCountQuery(Query);
            if (count > 0)
            {
                m_log.Debug4("Validated Sample d_id " + sid.ToString() + " Has non validated results or orders");
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns true when any result for a result set mapped to the order's test, in the order's
        /// sample, has a status outside 'V' and 'D'.
        /// </summary>
        public bool isOrderRaceCondition(int oid)
        {
            // Because the WHERE clause tests o_testid and r_status, rows with no matching order or
            // result cannot pass it, so only fully joined rows are counted.
            string Query = "SELECT COUNT(*) FROM xtsrs " +
                           " LEFT JOIN orders ON o_id = " + oid.ToString() +
                           " LEFT JOIN results ON r_rsid = x_rs And r_sid = o_sid " +
                           " WHERE x_ts = o_testid AND r_status NOT IN ('V','D')";
            int count = ph.genericCountQuery(Query);
            return count > 0;
        }
    }
}
