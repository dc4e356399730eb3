/*
 * Sets an order's status to V for a given sample when the sample is already V, an order is not V
 * or D, and a result is not S. The query finds such a row first, and nothing changes when none
 * exists. The patient is then locked and read by sample id as user {DataServer}. The update runs
 * only when the lock status is LockOK, and the lock is released after it. True means the update
 * succeeded; every other path returns false, and exceptions are logged with the lock released if
 * one was taken.
 */
using System;
using System.Data;
using prineTia.Framework;
using xLab.Types;

namespace xLab.Common
{
    public class FixSample
    {
        /// <summary>
        /// Static, so each call replaces the logger used by any other caller.
        /// </summary>
        static Logger m_log;

        public static bool SampleFix(int? sid_,Logger logger_)
        {
            m_log = logger_;
            LockingDto lo = null;
            try
            {
                using (MySqlClient.MySqlClientProxy c = new MySqlClient.MySqlClientProxy())
                {
                    string qry = string.Format(@"
SELECT 
    s.s_id, s.s_accno, s.s_status, o.o_id, o.o_status, r.r_status
FROM
    samples s
LEFT JOIN orders o ON o.o_sid = s.s_id
LEFT JOIN results r ON r.r_sid = s.s_id 
WHERE
    s.s_status = 'V'
AND
    o.o_status NOT IN ('V','D')
AND
    r.r_status != 'S'
AND 
    s.s_id = {0}    
",sid_);
                    
                DataTable tbl =  c.DtQuery(qry);

                    if (tbl.Rows.Count == 0)
                        return false;

                    UserDto userDto = UserModel.ReadUser("{DataServer}");

                    PatientDto pdto;
                    if (PatientModel.LockAndRead(sid_, LockType.LSample, userDto, ePatientRead.SampleId, eModelFlags.Samples, out lo, out pdto))
                    {
                        if (lo.Lockstatus == LockStatus.LockOK)
                        {

                            // Only the first matching row's order is updated, even if the joins
                            // return several.
                            DataRow row = tbl.Rows[0];


                            string update = string.Format(@"
UPDATE
    `orders`
SET
    `o_status` = 'V'
WHERE
    `o_id` = {0}
", row.ToInt("o_id", true));

                            if (!c.Update(update))
                            {
                                LockingModel.releaseLock(lo);
                                return false;
                            }

                            LockingModel.releaseLock(lo);

                            return true;

                        }
                    }
                }
            }
            catch (Exception e)
            {
                m_log.Error("Exception: " + e.StackTrace);
                if (lo != null  )
                    LockingModel.releaseLock(lo);
                return false;
            }

            return false;
        }
    }
}
