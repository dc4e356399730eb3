using System;
using System.Data;
using MySqlClient;
using xLab.Enums;

namespace xLabShared
{
    /// <summary>Kind of record a lock is on; stored as lockrectype.</summary>
    public enum LockType
    {
        None = 0,
        PATIENT = 1, Patient = PATIENT,
        SAMPLE = 3, BY_SAMPLE = SAMPLE
    }

    /// <summary>Outcome of a lock request.</summary>
    public enum LockStatus
    {
        None = 0,
        /// <summary>The lock is the caller's.</summary>
        LOCK_SUCCESS = 1, locked = LOCK_SUCCESS, LOCKED = LOCK_SUCCESS,
        /// <summary>Another user holds the record; lockedby says who.</summary>
        ALREADY_LOCKED = 2
    }

    /// <summary>A row of locking: who holds a patient or sample while editing it.</summary>
    public class Locking : LabRecord
    {
        public NullableInt32Container lockid = new NullableInt32Container();
        public NullableInt32Container lockrectype = new NullableInt32Container();
        public NullableInt32Container lockrecno = new NullableInt32Container();
        public StringContainer lockrecid = new StringContainer();
        public NullableInt32Container lockedby = new NullableInt32Container();
        public DateTimeContainer lockdt = new DateTimeContainer();
        public StringContainer lockguid = new StringContainer();

        public LockStatus lockstatus { get; set; }
    }

    /// <summary>Edit locks of the logged-in user (GlobalData.mUID) on this client (GlobalData.xLabGUID).</summary>
    public class LockingHelper
    {
        private readonly GlobalData globalData = GlobalData.Instance;

        public Locking lockRecord(int? recno_, LockType type_)
        {
            return lockRecord(recno_, null, type_);
        }

        public Locking lockRecord(string recid_, LockType type_)
        {
            return lockRecord(null, recid_, type_);
        }

        /// <summary>Gives up the lock when it is the caller's.</summary>
        public void releaseLock(Locking lock_)
        {
            if (lock_ == null || lock_.lockstatus != LockStatus.LOCK_SUCCESS) return;
            using (var dbSQL = new MySqlClientProxy())
                DbRecord.Delete(dbSQL, "locking", "lockid", lock_.lockid.Get());
        }

        /// <summary>The record's lock: the holder's when another user has it, else the caller's (taken now or held already).</summary>
        private Locking lockRecord(int? recno_, string recid_, LockType type_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Type", (int)type_);
                dbSQL.AddWithValue("@No", recno_);
                dbSQL.AddWithValue("@Id", recid_ ?? string.Empty);
                DataTable dt = dbSQL.DtQuery("Select * From locking Where lockrectype = @Type And lockrecno <=> @No And lockrecid = @Id");
                if (dt.Rows.Count > 0)
                {
                    Locking held = DbRecord.Read<Locking>(dt.Rows[0]);
                    held.lockstatus = held.lockedby.Get() == globalData.mUID ? LockStatus.LOCK_SUCCESS : LockStatus.ALREADY_LOCKED;
                    return held;
                }
                Locking mine = new Locking();
                mine.lockrectype.Set((int)type_);
                mine.lockrecno.Set(recno_);
                mine.lockrecid.Set(recid_ ?? string.Empty);
                mine.lockedby.Set(globalData.mUID);
                mine.lockdt.Set(DateTime.Now);
                mine.lockguid.Set(globalData.xLabGUID);
                mine.lockstatus = DbRecord.Insert(dbSQL, "locking", mine, "lockid") > 0 ? LockStatus.LOCK_SUCCESS : LockStatus.None;
                return mine;
            }
        }
    }

    /// <summary>An autonum counter.</summary>
    public class AutoNum
    {
        public string an_start { get; set; } = string.Empty;
        public string an_max { get; set; } = string.Empty;
        public string an_num { get; set; } = string.Empty;
        public bool an_wrap { get; set; } = true;
    }

    /// <summary>A sample waiting for output to a device (soutlist).</summary>
    public class solist
    {
        public NullableInt32Container so_devid = new NullableInt32Container();
        public NullableInt32Container so_sid = new NullableInt32Container();
        public DateTimeContainer so_dt = new DateTimeContainer();
        public OutType so_outtype { get; set; }
        public OutRptType so_rpttype { get; set; }
    }

    /// <summary>An order waiting for output to a device (ooutlist).</summary>
    public class oolist
    {
        public NullableInt32Container oo_devid = new NullableInt32Container();
        public NullableInt32Container oo_oid = new NullableInt32Container();
        public DateTimeContainer oo_dt = new DateTimeContainer();
        public OutType oo_outtype { get; set; }
        public OutRptType oo_rpttype { get; set; }
    }

    /// <summary>
    /// A file attached to a sample: a samplepdf row (key = the sample's accession, as
    /// xLab.Common.SamplePdfModel reads it; exclude "1" once
    /// removed) and the file in the attachment store.
    /// </summary>
    public class Sample_Pdf
    {
        public int? Sid { get; set; }
        public string file { get; set; }
        public byte[] Data_ { get; set; }
        public eStatus Status { get; set; }

        /// <summary>Stores a new attachment; an INACTIVE one is marked excluded.</summary>
        public static void InsertOrUpdate(Sample_Pdf pdf_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Sid", pdf_.Sid);
                dbSQL.AddWithValue("@Key", dbSQL.GetScalarString("Select s_accno From samples Where s_id = @Sid"));
                dbSQL.AddWithValue("@File", pdf_.file);
                if (pdf_.Status == eStatus.INACTIVE)
                {
                    dbSQL.Update("Update samplepdf Set exclude = '1' Where `key` = @Key And file = @File");
                    return;
                }
                if (dbSQL.GetScalarInt("Select Count(*) From samplepdf Where `key` = @Key And file = @File") <= 0)
                    dbSQL.Insert("Insert Into samplepdf (`key`, file) Values (@Key, @File)");
                if (pdf_.Data_ != null)
                    dbSQL.PushAttachment(pdf_.file, new System.IO.MemoryStream(pdf_.Data_));
                pdf_.Status = eStatus.Unchanged;
            }
        }
    }
}
