/*
 * Sends reference lab orders for cups. Each cup's sample is locked, then the cup itself. An HL7
 * order packet is built for the cup and wrapped in a wire message addressed to the destination
 * device. That message is queued as a new outbound row, and the cup's results and tests get their
 * download times. DownloadCups takes and releases the locks around DownloadCup, which does the
 * building, queuing and saving. A cup whose sample or cup lock cannot be taken is skipped and not
 * retried.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WebPortal.Types;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    public class DownloadHL7Orders
    {
        private Logger m_log;
        public DownloadHL7Orders(Logger m_log_) {
            this.m_log = m_log_;
        }
        public void DownloadCups(List<CupDto> cups_) {
            // The loop runs over a new list built by ToList from cups_, not over cups_ itself.
            foreach(CupDto cup in cups_.AsEnumerable().Select(c => c).ToList())
            {
                m_log.Debug3("Attempting to Lock Sample");
                if (LockingModel.LockAndReadSample(cup.cup_sid, QSCommonEnv.CurrentUser, out PatientDto _, out SampleDto _, out LockingDto lck_sample))
                {
                    m_log.Debug3("Sample Lock Successful");
                    m_log.Debug3("Attempting to Lock Cup");
                    // cup_idx must have a value here, since .Value throws when it is null.
                    if (LockingModel.LockAndReadCup(cup.cup_idx.Value, QSCommonEnv.CurrentUser, out CupDto _, out LockingDto lck_cup))
                    {
                        m_log.Debug3("Sample Lock Successful");
                        try
                        {
                            DownloadCup(cup);
                        }
                        finally
                        {
                            // Locks are released cup first, then sample, reversing the order they were
                            // taken. An exception thrown by DownloadCup still releases both.
                            LockingModel.releaseLock(lck_cup);
                            LockingModel.releaseLock(lck_sample);
                        }
                    }
                    else {
                        m_log.Debug3("Unable to lock Cup");
                        // Failing the cup lock still releases the sample lock taken above, so the
                        // sample is not left locked while the cup is skipped.
                        LockingModel.releaseLock(lck_sample);
                    }
                }
                else
                {
                    m_log.Debug3("Unable to lock sample");
                    // A sample locked by another user skips only this cup; the cups after it in
                    // the list are still attempted.
                    continue;
                }
            }
        }

        /// <summary>
        /// DownloadCup takes no locks itself, so callers other than DownloadCups must hold them.
        /// Failures inside the try are logged and swallowed, so the caller is never told a cup was
        /// not queued.
        /// </summary>
        public void DownloadCup(CupDto cup)
        {
            InstrumentDto dest_instrument = null;
            PatientDto patient = null;
            Generate_xHL7 _xHL7_out = new Generate_xHL7(m_log);
            
            // This call sits outside the try, so an exception from building the order reaches the
            // caller.
            PacketBuffer buffer = _xHL7_out.Generate_HL7Order(cup, out dest_instrument, out patient);
            try {
                // A null buffer means nothing is queued and the cup is not saved.
                if (buffer != null)
                {
                    string device_guid = dest_instrument.Device.dev_guid;
                    // When inst_dl_devid is set, the message goes to that device's guid instead of
                    // the instrument's own device.
                    if (dest_instrument.inst_dl_devid.HasValue) {
                        device_guid = DeviceModel.FromId(dest_instrument.inst_dl_devid.Value).dev_guid;
                    }
                    xwmOrder order = new xwmOrder()
                    {
                        MessageUid = Guid.NewGuid(),
                        SendingEntityUidType = kvKey.kvKeyGuidDevice,
                        SendingEntityUid = QSCommonEnv.xDSGuid,
                        RecipientEntityUidType = kvKey.kvKeyGuidDirectory,
                        RecipientEntityUid = Guid.Parse(device_guid),
                        SourceDeviceUid = Guid.NewGuid(),
                        BlobType = kvKey.kvKeyUnknown,
                        BinaryBlob = buffer.GetRangeCopy(0, buffer.Length)
                    };
                    // The cast turns the order into the bytes stored as the queue row's data.
                    byte[] packet = (byte[])order;
                    var fenrilia = new FenriliaDto
                    {
                        fenrilia_status = FENRILIAStatus.New,
                        fenrilia_type = FENRILIADirection.Outbound,
                        fenrilia_messagetype = FENRILIAMessageType.ReferenceLabOrder,
                        fenrilia_typeid = Convert.ToInt32(cup.cup_idx),
                        fenrilia_dtadd = DateTime.Now,
                        fenrilia_destdevice = device_guid,
                        fenrilia_sourcedevice = QSCommonEnv.xDSGuid.ToString(),
                        fenrilia_datatype = FENRILIADataType.WireMessage,
                        fenrilia_sourceUID = order.MessageUid.ToString(),
                        fenrilia_data = packet
                    };
                    // The queue row's fenrilia_dtdstry is set equal to its add time.
                    fenrilia.fenrilia_dtdstry = fenrilia.fenrilia_dtadd;
                    fenrilia.fenrilia_facility = dest_instrument.dev_facility;
                    FenriliaModel.InsertOrUpdate(fenrilia);
                    foreach (var result in cup.crlist)
                    {
                        // A MinValue download time marks an item not yet sent. Only those are
                        // stamped and marked Dirty, so a resent cup keeps its earlier download
                        // times.
                        if (result.cr_dtdwn == DateTime.MinValue)
                        {
                            result.cr_dtdwn = DateTime.Now;
                            result.Status = eStatus.Dirty;
                        }
                    }
                    foreach (var test in cup.ctlist)
                    {
                        if (test.ct_dtdwn == DateTime.MinValue)
                        {
                            test.ct_dtdwn = DateTime.Now;
                            test.Status = eStatus.Dirty;
                        }
                    }

                    // Only QueuedDirty is changed here; other cup statuses are saved as they are.
                    if (cup.Status == eStatus.QueuedDirty)
                    {
                        cup.Status = eStatus.Dirty;
                    }

                    // The cup is saved against the first sample of the patient's first visit, as
                    // returned by Generate_HL7Order.
                    CupModel.InsertOrUpdate(cup, patient.Visits[0].Samples[0]);
                }
            }
            catch(Exception e)
            {
                // Only the stack trace is logged, not the exception message.
                m_log.Error("EXCEPTION: Downloading Cup: "+e.StackTrace);
            }
        }
    }
}
