/*
 * Recomputes reference flags and range text for a patient's results and stores them. reflag takes
 * a sample lock and rebuilds each result's flag and range from the patient's demographics and the
 * result's raw value. It then saves the sample, by default deletes the output-list rows of the
 * sample and its orders, and releases the lock. reflagAll locks the patient when no lock is held,
 * rereads the patient in full and runs reflag on every sample of every visit. It releases only a
 * lock it took itself.
 */
using System.Linq;

namespace xLab.Common
{
    public class ReFlagSample
    {
        private PatientDto m_Patient { get; set; }
        private SampleDto m_Sample { get; set; }
        private VisitDto m_Visit { get; set; }
        PatientHelper ph = new PatientHelper();
        DateTimeHandler dth = new DateTimeHandler();
        TestHelper th = new TestHelper();
        public ReFlagSample(PatientDto patient_)
        {
            m_Patient = patient_;
        }

        public bool reflagAll(bool resetOuput = true)
        {
            bool result = false;
            LockingDto locking = null;
            // When the patient is already locked, no new lock is taken, but the patient is still
            // reread in full.
            if (!LockingModel.IsLocked(m_Patient.pt_mrn,LockType.LPatient))
            {
                locking = LockingModel.Lock(m_Patient.pt_mrn, LockType.LPatient, UserModel.ReadUser(QSCommonEnv.mUID));
                if (locking.Lockstatus != LockStatus.LockOK)
                {
                    return false;
                }
                m_Patient = PatientModel.Read(m_Patient.pt_mrn, ePatientRead.Mrn, eModelFlags.All);
            }
            else
            {
                m_Patient = PatientModel.Read(m_Patient.pt_mrn, ePatientRead.Mrn, eModelFlags.All);
            }

            foreach (VisitDto visit in m_Patient.Visits)
            {
                foreach (SampleDto sample in visit.Samples)
                {
                    // The break stops only the current visit's remaining samples; later visits are
                    // still processed.
                    if (!reflag(sample,m_Patient.pt_facility,resetOuput))
                    {
                        result = true;
                        break;
                    }
                }
            }
            if (locking != null) 
                LockingModel.releaseLock(locking);
            return result;
        }
        public bool reflag(SampleDto sample, int? Facility_, bool resetOutput = true)
        {
            bool result = true;
            SampleDto thisSampleDto = sample;
            // If the sample lock fails, the method returns false at once and changes nothing.
            LockingDto lock1 = LockingModel.Lock(sample.s_id, LockType.LSample, UserModel.FromId(QSCommonEnv.mUID));
            if (lock1.Lockstatus != LockStatus.LockOK)
            {
                return false;
            }
            // The patient is reread by sample id only for demographics. Results come from the
            // sample object passed in, so the updates land on the caller's object.
            PatientDto thisPatientDto = PatientModel.Read(sample.s_id, ePatientRead.SampleId, eModelFlags.All);
            foreach (DResultDto dresult in thisSampleDto.resultList)
            {
                // A missing date of birth is passed as DateTime.MinValue.
                RangeInfo ri = new RangeInfo()
                {
                    rsid = dresult.r_rsid,
                    value = dresult.r_raw,
                    dob = thisPatientDto.pt_dob ?? System.DateTime.MinValue,
                    collected = sample.s_dtcollected,
                    sex = thisPatientDto.pt_sex,
                    species = thisPatientDto.pt_species,
                    facility = thisPatientDto.pt_facility,
                    deviceId = dresult.r_deviceid
                };
                ReferenceRangeView rrv = DResultsModel.CalculateReferenceRange(ri);
                dresult.r_refflag = rrv.rflag;
                // The range text joins low and high with " to ", for example "3.5 to 5.0".
                dresult.r_range = rrv.rlow + " to " + rrv.rhigh;

                // Only NoChange results are marked Modified; Unsaved and other states keep theirs.
                if (dresult.Status == xLab.Enums.eStatus.NoChange) dresult.Status = xLab.Enums.eStatus.Modified;
            }
            SampleModel.UpdateSample(thisSampleDto, Facility_, true, false);
            // Output rows are deleted after the sample update and before the lock is released.
            if (resetOutput)
                resetAllOutput(thisSampleDto);
            LockingModel.releaseLock(lock1);
            return result;
        }

        private void resetAllOutput(SampleDto sample)
        {
            // Deletes the sample's soutlist rows first, then each order's ooutlist rows, one
            // statement per call through genericNonQuery, without checking the results.
            string sql = $"Delete From soutlist Where so_sid={sample.s_id}";
            ph.genericNonQuery(sql);
            foreach (OrderDto order in sample.SampleOrders)
            {
                sql = $"Delete From ooutlist Where oo_oid = {order.o_id}";
                ph.genericNonQuery(sql);
            }
        }
    }
}
