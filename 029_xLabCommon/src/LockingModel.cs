/*
 * Locks are stored as rows of the locking table, keyed by lock type together with either a record
 * number or an id text, and LockingDto carries one row. Lock first looks for an existing row
 * through Held: a row it finds is returned, marked LockOK for the same user and IsLocked for
 * anyone else; otherwise a new row is inserted. Each public call opens its own connection. The
 * LockAndRead methods pair a lock with reading the sample or cup it protects, and releaseLock
 * deletes a lock row by its id.
 */
using System;
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
  public class LockingDto
  {

    public int? Lockid { get; set; } = null;
    /// <summary>
    /// Lockstatus is not a table column: it stays None until Lock sets it.
    /// </summary>
    public LockType Lockrectype { get; set; } = LockType.None;
    public int? Lockrecno { get; set; } = null;
    public string Locrecid { get; set; } = string.Empty;
    public int? Lockedby { get; set; } = null;
    public DateTime Lockdt { get; set; } = DateTime.MinValue;
    public string Locguid { get; set; } = string.Empty;
    public xLab.Enums.eStatus Status { get; set; } = eStatus.New;
    public LockStatus Lockstatus { get; set; } = LockStatus.None;
  }
  public static class LockingModelExtensions
  {
    /// <summary>
    /// A null lockrectype makes .Value throw. Status is set to Complete, and Lockstatus is left
    /// None for Lock to decide.
    /// </summary>
    public static void Init(this LockingModel model_, DataRow dr)
    {
      model_.Dto = new LockingDto
      {
        Lockid = dr.ToInt("lockid", true),
        Lockrectype = (LockType)dr.ToInt("lockrectype", true).Value,
        Lockrecno = dr.ToInt("lockrecno", true),
        Locrecid = dr.ToDbString("lockrecid"),
        Lockedby = dr.ToInt("lockedby", true),
        Lockdt = dr.DbToDateTime("lockdt"),
        Locguid = dr.ToDbString("lockguid"),
        Status = eStatus.Complete
      };
    }
  }

  /// <summary>
  /// Record locks (table locking): a lock holds a record (by number or by id text) of one kind
  /// for one user until it is released. A record held by another user is reported IsLocked.
  /// </summary>
  public class LockingModel
  {
    public LockingDto Dto { get; set; }

    /// <summary>
    /// The number overload passes a null id text, so Held filters on lockrecno; the string overload
    /// below filters on lockrecid.
    /// </summary>
    public static LockingDto Lock(int? recno_, LockType type_, UserDto user_) => Lock(recno_, null, type_, user_);
    public static LockingDto Lock(string recid_, LockType type_, UserDto user_) => Lock(null, recid_, type_, user_);

    private static LockingDto Lock(int? recno_, string recid_, LockType type_, UserDto user_)
    {
      using (var dbSQL = new MySqlClient.MySqlClientProxy())
      {
        var held = Held(dbSQL, recno_, recid_, type_);
        if (held != null)
        {
          // A null user gives a null UID, which is also LockOK when the row's lockedby is null.
          held.Lockstatus = held.Lockedby == user_?.UID ? LockStatus.LockOK : LockStatus.IsLocked;
          return held;
        }
        var dto = new LockingDto { Lockrectype = type_, Lockrecno = recno_, Locrecid = recid_ ?? string.Empty, Lockedby = user_?.UID, Lockdt = DateTime.Now, Locguid = Guid.NewGuid().ToString() };
        dbSQL.ClearParameters();
        dto.Lockid = dbSQL.Insert("Insert Into locking Set lockrectype = " + dbSQL.SetAndAdd("@Type", (int)type_, dbSQL) +
          ", lockrecno = " + dbSQL.SetAndAdd("@Recno", recno_, dbSQL) + ", lockrecid = " + dbSQL.SetAndAdd("@Recid", dto.Locrecid, dbSQL) +
          ", lockedby = " + dbSQL.SetAndAdd("@User", dto.Lockedby, dbSQL) + ", lockdt = " + dbSQL.SetAndAdd("@Dt", dto.Lockdt, dbSQL) +
          ", lockguid = " + dbSQL.SetAndAdd("@Guid", dto.Locguid, dbSQL));
        // Insert's id decides the status: an id above zero gives LockOK, anything else gives None.
        dto.Lockstatus = dto.Lockid > 0 ? LockStatus.LockOK : LockStatus.None;
        return dto;
      }
    }

    /// <summary>
    /// Only the first matching row is read; a null recid_ selects the record-number filter.
    /// </summary>
    private static LockingDto Held(MySqlClient.MySqlClientProxy dbSQL, int? recno_, string recid_, LockType type_)
    {
      dbSQL.ClearParameters();
      string where = recid_ == null ? "lockrecno = " + dbSQL.SetAndAdd("@Recno", recno_, dbSQL) : "lockrecid = " + dbSQL.SetAndAdd("@Recid", recid_, dbSQL);
      var dt = dbSQL.DtQuery("Select * From locking Where lockrectype = " + dbSQL.SetAndAdd("@Type", (int)type_, dbSQL) + " And " + where);
      if (dt.Rows.Count == 0) return null;
      var model = new LockingModel();
      model.Init(dt.Rows[0]);
      return model.Dto;
    }

    /// <summary>
    /// True whenever any row exists for the record, including one held by the caller.
    /// </summary>
    public static bool IsLocked(int? recno_, LockType type_)
    {
      using (var dbSQL = new MySqlClient.MySqlClientProxy())
        return Held(dbSQL, recno_, null, type_) != null;
    }

    public static bool IsLocked(string recid_, LockType type_)
    {
      using (var dbSQL = new MySqlClient.MySqlClientProxy())
        return Held(dbSQL, null, recid_, type_) != null;
    }

    /// <summary>
    /// A null lock or a null Lockid does nothing; otherwise the row is deleted by lockid whoever
    /// holds it.
    /// </summary>
    public static void releaseLock(LockingDto lock_)
    {
      if (lock_?.Lockid == null) return;
      using (var dbSQL = new MySqlClient.MySqlClientProxy())
      {
        dbSQL.ClearParameters();
        dbSQL.Delete("Delete From locking Where lockid = " + dbSQL.SetAndAdd("@Id", lock_.Lockid, dbSQL));
      }
    }

    /// <summary>Reads the sample with its patient and locks it; false when another user holds it.</summary>
    public static bool LockAndReadSample(int? sid_, UserDto user_, out PatientDto patient_, out SampleDto sample_, out LockingDto lock_)
    {
      // The read happens before the lock. The lock is keyed on sid_ and taken even when no sample
      // is found, in which case sample_ is an empty SampleDto.
      patient_ = PatientModel.Read(sid_, ePatientRead.SampleId, eModelFlags.All);
      sample_ = patient_.Visits.Count > 0 && patient_.Visits[0].Samples.Count > 0 ? patient_.Visits[0].Samples[0] : new SampleDto();
      lock_ = Lock(sid_, LockType.LSample, user_);
      return lock_.Lockstatus != LockStatus.IsLocked;
    }

    /// <summary>The same for the sample of an accession number.</summary>
    public static bool LockAndReadSample(string accno_, UserDto user_, out PatientDto patient_, out SampleDto sample_, out LockingDto lock_)
    {
      patient_ = PatientModel.Read(accno_, ePatientRead.SampleAccno, eModelFlags.All);
      sample_ = patient_.Visits.Count > 0 && patient_.Visits[0].Samples.Count > 0 ? patient_.Visits[0].Samples[0] : new SampleDto();
      // The lock uses the s_id of the sample found, or of the empty SampleDto when none is.
      lock_ = Lock(sample_.s_id, LockType.LSample, user_);
      return lock_.Lockstatus != LockStatus.IsLocked;
    }

    /// <summary>Locks the cup and reads it (its sample may be locked: the caller holds that lock); false when another user holds it.</summary>
    public static bool LockAndReadCup(int cupidx_, UserDto user_, out CupDto cup_, out LockingDto lock_)
    {
      // The cup is locked before it is read, and read even when locked by someone else; lock_ then
      // holds that user's row.
      lock_ = Lock(cupidx_, LockType.LCup, user_);
      cup_ = CupModel.FromId(cupidx_, false);
      return lock_.Lockstatus != LockStatus.IsLocked;
    }
  }
}
