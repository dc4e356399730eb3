/*
 * Collects fax numbers for a patient's report, optionally lets the user pick from them, and writes
 * one fax queue row per number. faxReport calls FaxPhoneNumber, which reads the printer's flag
 * bits to choose which physicians and locations to ask. It returns the numbers and fills a
 * parallel list of dialog items in the same order. queueReport then renders the report once and
 * inserts a FaxQueueDto row per number, skipping numbers already queued for the sample. FaxStream
 * queues an existing stream instead, and its rows carry fax_sid -1.
 */
using System;
using System.Collections.Generic;
using System.IO;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{    public class FaxReportOut
    {
        Logger m_log;
        PatientHelper ph;
        DateTimeHandler dth;
        RenderReport reporting = null;
        xLogger logger = xLogger.Instance;

        public FaxReportOut(Logger log_)
        {
            m_log = log_;
            ph = new PatientHelper();
            dth = new DateTimeHandler();
            reporting = new RenderReport(m_log);
        }

        public bool FaxStream(FaxPrinterDto faxPrinter, Stream stream, kvPriority priority, List<string> phoneNumbers, bool fDialog = true)
        {
            var faxlist = new List<FaxDialogItem>();
            FaxReportDialog frd = new FaxReportDialog();
            // With no numbers supplied, the dialog is shown with an empty list. The user's picks
            // are appended to the caller's own list, so the caller sees them afterwards.
            if (phoneNumbers.Count == 0)
            {
                frd.SetFaxList(faxlist);
                frd.ShowDialog();
                if (frd.chosenPhoneNumber.Count == 0)
                    return false;

                phoneNumbers.AddRange(frd.chosenPhoneNumber);
            }
            
            var file = new APFileIO(m_log);
            byte[] bytes = APFileIO.StreamToByte(stream);

            // The destination device is looked up from the printer's fax_devid among the
            // persistent devices.
            var thisDevice = DeviceModel.Persistent.Find(d => d.dev_id == faxPrinter.fax_devid);
            // Every row shares the same byte array. fax_sid is -1 because this stream is not
            // linked to a sample.
            foreach (var phoneNumber in phoneNumbers)
            {
                var faxRpt = new FaxQueueDto
                {
                    fax_status = "new",
                    fax_priority = priority,
                    fax_dt = System.DateTime.Now,
                    fax_phone = phoneNumber,
                    fax_sid = -1,
                    fax_destdevice = thisDevice.dev_guid,
                    fax_message = string.Empty,
                    fax_messageUid = System.Guid.NewGuid().ToString(),
                    fax_data = bytes,
                    fax_facility = QSCommonEnv.Facility
                };

                FaxQueueModel.InsertOrUpdate(faxRpt);
            }

            return true;
        }

        /// <summary>
        /// Each flag bit set on the printer adds one source: ordering physician, primary physician,
        /// copy-to physicians, ordering location or primary location. A number is added only if it
        /// is non-empty and its validate flag is true. Duplicates are kept: a physician who is both
        /// ordering and primary contributes the same number twice.
        /// </summary>
        public List<string> FaxPhoneNumber(FaxPrinterDto faxPrinter, PatientDto patient, List<FaxDialogItem> faxdialoglist)
        {
            var visit = patient.Visits[0];
            var sample = visit.Samples[0];

            var PhoneNumbers = new List<string>();
            if (faxdialoglist == null)
                faxdialoglist = new List<FaxDialogItem>();
            if ((faxPrinter.fax_flags & (int)eFaxFlags.efxOrderPhysician) != 0)
            {
                PhysicianDto physician = PhysicianModel.FromId(patient.Visits[0].Samples[0].s_orderphysician, false);
                if (physician != null)
                {
                    if (!string.IsNullOrEmpty(physician.doc_fax) && physician.doc_faxvalidate)
                    {
                        PhoneNumbers.Add(physician.doc_fax);
                        var faxdialog = new FaxDialogItem
                        {
                            faxNumber = physician.doc_fax,
                            faxName = physician.doc_fname + " " + physician.doc_lname
                        };
                        faxdialoglist.Add(faxdialog);
                    }
                }
            }
            if ((faxPrinter.fax_flags & (int)eFaxFlags.efxPrimaryPhysician) != 0)
            {
                PhysicianDto physician = PhysicianModel.FromId(patient.pt_primaryphysician, false);
                if (physician != null)
                {
                    if (!string.IsNullOrEmpty(physician.doc_fax) && physician.doc_faxvalidate)
                    {
                        PhoneNumbers.Add(physician.doc_fax);
                        var faxdialog = new FaxDialogItem
                        {
                            faxNumber = physician.doc_fax,
                            faxName = physician.doc_fname + " " + physician.doc_lname
                        };
                        faxdialoglist.Add(faxdialog);
                    }
                }
            }
            if ((faxPrinter.fax_flags & (int)eFaxFlags.efxCopyToPhysicians) != 0)
            {
                // Each copy-to physician is re-read by doc_id, so the stored fax fields are what
                // get checked.
                foreach (PhysicianDto ct in patient.Visits[0].Samples[0].copyTo)
                {
                    PhysicianDto physician = PhysicianModel.FromId(ct.doc_id, false);
                    if (physician != null)
                    {
                        if (!string.IsNullOrEmpty(physician.doc_fax) && physician.doc_faxvalidate )
                        {
                            PhoneNumbers.Add(physician.doc_fax);
                            var faxdialog = new FaxDialogItem
                            {
                                faxNumber = physician.doc_fax,
                                faxName = physician.doc_fname + " " + physician.doc_lname
                            };
                            faxdialoglist.Add(faxdialog);
                        }
                    }
                }
            }
            if ((faxPrinter.fax_flags & (int)eFaxFlags.efxOrderedLocation) != 0)
            {
                LocationDto location = LocationModel.FromId(sample.s_orderlocation);
                if (location != null)
                {
                    if (!string.IsNullOrEmpty(location.loc_fax) && location.loc_faxvalidate)
                    {
                        PhoneNumbers.Add(location.loc_fax);
                        var faxdialog = new FaxDialogItem
                        {
                            faxNumber = location.loc_fax,
                            faxName = location.loc_name ?? ""
                        };
                        faxdialoglist.Add(faxdialog);
                    }
                }
            }
            if ((faxPrinter.fax_flags & (int)eFaxFlags.efxPrimaryLocation) != 0)
            {
                LocationDto location = LocationModel.FromId(patient.pt_primarylocation);
                if (location != null)
                {
                    if (!string.IsNullOrEmpty(location.loc_fax) && location.loc_faxvalidate)
                    {
                        PhoneNumbers.Add(location.loc_fax);
                        var faxdialog = new FaxDialogItem
                        {
                            faxNumber = location.loc_fax,
                            faxName = location.loc_name ?? ""
                        };
                        faxdialoglist.Add(faxdialog);
                    }
                }
            }
            return PhoneNumbers;
        }

        public bool faxReport(FaxPrinterDto faxPrinter, xLab.Enums.OutType type, RReportType rtype, PatientDto m_patient, bool fDialog = false)
        {
            var visit = m_patient.Visits[0];
            var sample = visit.Samples[0];

            var faxlist = new List<FaxDialogItem>();
            var phoneNumbers = FaxPhoneNumber(faxPrinter, m_patient, faxlist);

            // With the dialog, the user's chosen numbers and priority are used. Without it, every
            // collected number is queued at High priority.
            if (fDialog)
            {
                FaxReportDialog frd = new FaxReportDialog();
                frd.SetFaxList(faxlist);
                frd.ShowDialog();
                if (frd.chosenPhoneNumber.Count == 0)
                    return false;
                // queueReport's own return value is not passed back. This method returns false
                // only when the user chooses nothing.
                queueReport(faxPrinter, m_patient, type, rtype, frd.chosenPhoneNumber, frd.priority);
            }
            else
            {
                queueReport(faxPrinter, m_patient, type, rtype, phoneNumbers, kvPriority.High);
            }
            return true;
        }

        private bool queueReport(FaxPrinterDto thisFax, PatientDto m_patient, OutType type, RReportType rtype, List<string> phoneNumbers, kvPriority priority)
        {
            var visit = m_patient.Visits[0];
            var sample = visit.Samples[0];

            m_log.Debug4("Queuing Fax report for Accession: " + sample.s_accno);

            var thisDevice = DeviceModel.Persistent.Find(d => d.dev_id == thisFax.fax_devid);
            try
            {
                // The efxNotGrouped bit is passed to the renderer to control whether the report
                // types are rendered separately.
                bool fNotGrouped = (thisFax.fax_flags & (int)eFaxFlags.efxNotGrouped) != 0;

                m_log.Debug4("Rendering Fax Report");
                // The rendered stream is disposed when this block ends, after its bytes have been
                // copied out.
                using (Stream toSend = reporting.renderSeparateReports(m_patient, thisFax.fax_devid.Value, rtype, fNotGrouped))
                {
                    m_log.Debug4("Creating Output Helper");
                    if (toSend == null)
                    {
                        logger.logEvnt(xLogger.ErrorType.Application, "Reporting", "No Report types have been selected in System Parameters");
                        // Caught by the handler below, so a missing render logs and the
                        // method returns false.
                        throw new Exception("No Fax Report to Render");
                    }

                    var file = new APFileIO(m_log);

                    byte[] bytes = APFileIO.StreamToByte(toSend);

                    m_log.Debug4("Creating faxque entries");

                    // With no numbers, a single Failed row with an empty phone is written, unless
                    // a row with an empty phone is already queued for this sample. Either way the
                    // method returns false.
                    if (phoneNumbers.Count == 0)
                    {
                        if (FaxQueueModel.IsFaxQueued(sample.s_id, ""))
                            return false;

                        var faxRpt_fail = new FaxQueueDto
                        {
                            fax_status = "Failed",
                            fax_priority = priority,
                            fax_dt = System.DateTime.Now,
                            fax_phone = string.Empty,
                            fax_sid = sample.s_id.Value,
                            fax_destdevice = thisDevice.dev_guid,
                            fax_message = "No Validated Fax Numbers for sample",
                            fax_messageUid = System.Guid.NewGuid().ToString(),
                            fax_data = bytes,
                            fax_facility = thisFax.dev_facility
                        };
                        FaxQueueModel.InsertOrUpdate(faxRpt_fail);
                        return false;
                    }

                    foreach (var phoneNumber in phoneNumbers)
                    {
                        // Numbers already queued for this sample are skipped, so repeating the
                        // call adds no duplicate rows.
                        if (FaxQueueModel.IsFaxQueued(sample.s_id, phoneNumber))
                            continue;

                        var faxRpt = new FaxQueueDto
                        {
                            fax_status = "new",
                            fax_priority = priority,
                            fax_dt = System.DateTime.Now,
                            fax_phone = phoneNumber,
                            fax_sid = sample.s_id.Value,
                            fax_destdevice = thisDevice.dev_guid,
                            fax_message = string.Empty,
                            fax_messageUid = System.Guid.NewGuid().ToString(),
                            fax_data = bytes,
                            fax_facility = thisFax.dev_facility
                        };

                        FaxQueueModel.InsertOrUpdate(faxRpt);
                    }
                }
                // This returns true even when every number was skipped as already queued.
                return true;

            }
            catch (Exception e)
            {
                m_log.Error("*** Exception ***");
                m_log.Error(e.Message);
            }
            // Reached only after an exception, so nothing was queued.
            return false;
        }
    }
}
