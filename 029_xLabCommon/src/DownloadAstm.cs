/*
 * Turns cups into ASTM order messages, queues each one as an outbound wire record and marks the
 * cup's work as downloaded. DownloadCups walks a list and hands each cup to DownloadCup.
 * DownloadCup locks the sample first and then the cup. It builds the order through the shared
 * Generate_xAstm instance and wraps it in an xwmOrder addressed to the instrument's device GUID.
 * It stores the serialised bytes as a FenriliaDto, stamps results, tests and cup status, saves the
 * cup, and then releases the cup lock before the sample lock.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using System.Linq;
using xLab.Enums;

namespace xLab.Common
{
    public class DownloadAstm
    {
        Generate_xAstm gen_xAstm;
        Logger m_log;
        xLogger logger = xLogger.Instance;
        public DownloadAstm(Logger m_log_ = null)
        {
            m_log = m_log_;
            gen_xAstm = new Generate_xAstm(m_log_);
        }

        public void DownloadCups(List<CupDto> listOfCups)
        {
            // The loop runs over a new list built from the input rather than over the caller's
            // list itself.
            var enmerator = listOfCups.AsEnumerable().Select(c => c).ToList<CupDto>();

            foreach (var cup in enmerator)
            {
                DownloadCup(cup);
            }
        }

        public void DownloadCup(CupDto cup)
        {

            var ph = new PatientHelper();
            InstrumentDto inst_tmp = null;
            PatientDto pt;

            m_log.Debug3("Attempting to Lock Sample");
            PatientDto m_patient;
            SampleDto s;
            LockingDto l_lock;
            // If the sample cannot be locked, the method returns before doing any work or
            // releasing anything.
            if (LockingModel.LockAndReadSample(cup.cup_sid, QSCommonEnv.CurrentUser, out m_patient, out s, out l_lock) == false)
            {
                m_log.Debug3("Unable to lock sample");
                return;
            }
            else
            {
                m_log.Debug3("Sample Lock Successful");
            }

            m_log.Debug3("Attempting to Lock Cup");
            CupDto cup_tmp;
            LockingDto lokDto;
            {
                // This throws if cup_idx is null. On success the cup is replaced by the copy read
                // under the lock, so the later status changes apply to that copy.
                if (LockingModel.LockAndReadCup(cup.cup_idx.Value, QSCommonEnv.CurrentUser, out cup_tmp, out lokDto))
                {
                    m_log.Debug3("Sample Lock Successful");
                    cup = cup_tmp;
                }
                else
                {
                    m_log.Debug3("Unable to lock Cup");
                    // The sample lock is already held here, so it is released before returning
                    // when the cup lock fails.
                    LockingModel.releaseLock(l_lock);
                    return;
                }
            }

            // This runs outside the try below. The instrument and patient it returns supply the
            // recipient GUID, the facility and the sample the cup is saved against.
            PacketBuffer xAstmOrder = gen_xAstm.Generate_xAstmOrder(cup, out inst_tmp, out pt);

            try
            {
                // A null order skips queueing and the status updates, but control still reaches
                // the lock releases at the end.
                if (xAstmOrder != null)
                {
                    xwmOrder xAstmMessage = new xwmOrder()
                    {
                        MessageUid = Guid.NewGuid(),
                        SendingEntityUidType = kvKey.DataSource,
                        SendingEntityUid = QSCommonEnv.xDSGuid,
                        RecipientEntityUidType = kvKey.EntityId,
                        RecipientEntityUid = System.Guid.Parse(inst_tmp.Device.dev_guid),
                        SourceDeviceUid = System.Guid.NewGuid(),
                        BlobType = kvKey.Astm,
                        BinaryBlob = xAstmOrder.GetRangeCopy(0, xAstmOrder.Length),
                    };

                    // The explicit conversion serialises the whole message, and those bytes become
                    // the stored record's data.
                    var xAstmData = (byte[])xAstmMessage;
                    FenriliaDto fenrilia = new FenriliaDto
                    {
                        fenrilia_status = FENRILIAStatus.New,
                        fenrilia_type = FENRILIADirection.Outbound,
                        fenrilia_messagetype = FENRILIAMessageType.InstOrder,
                        fenrilia_typeid = Convert.ToInt32(cup.cup_idx),
                        fenrilia_dtadd = DateTime.Now,
                        fenrilia_destdevice = inst_tmp.Device.dev_guid,
                        fenrilia_sourcedevice = QSCommonEnv.xDSGuid.ToString(),
                        fenrilia_datatype = FENRILIADataType.WireMessage,
                        fenrilia_sourceUID = xAstmMessage.MessageUid.ToString(),
                        fenrilia_data = xAstmData,
                        fenrilia_facility = inst_tmp.dev_facility
                    };
                    // The destroy timestamp is set to the same instant as the add timestamp.
                    fenrilia.fenrilia_dtdstry = fenrilia.fenrilia_dtadd;

                    FenriliaModel.InsertOrUpdate(fenrilia);

                    // Only entries whose download time is still DateTime.MinValue are stamped and
                    // set to eRDown. Entries that already have a time keep it.
                    foreach (CresultsDto cr in cup.crlist)
                    {
                        if (cr.cr_dtdwn == DateTime.MinValue)
                        {
                            cr.cr_dtdwn = DateTime.Now;
                            cr.Status = eStatus.eRDown;
                        }
                    }

                    foreach (CtestsDto ct in cup.ctlist)
                    {
                        if (ct.ct_dtdwn == DateTime.MinValue)
                        {
                            ct.ct_dtdwn = DateTime.Now;
                            ct.Status = eStatus.eRDown;
                        }
                    }

                    // Only an Active cup moves to eRDown. Any other status is left unchanged.
                    if (cup.Status == eStatus.Active)
                        cup.Status = eStatus.eRDown;

                    // The cup is saved against the first sample of the patient's first visit.
                    CupModel.InsertOrUpdate(cup, pt.Visits[0].Samples[0]);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and the method falls through, so both locks are still
                // released after a failure inside the try.
                m_log.Error("EXCEPTION: Downloading Cup: " + ex.StackTrace);
            }

            // Locks are released in reverse order of acquisition: the cup first, then the sample.
            if (lokDto != null)
                LockingModel.releaseLock(lokDto);
            if (l_lock != null)
                LockingModel.releaseLock(l_lock);
        }
    }
}
