/*
 * Hands out the next value of named counters kept in the autonum table, keyed by an_id. The
 * counters cover unmatched numbers, per-instrument sequences, accession numbers, MRNs, visits,
 * containers and cups. Each generator opens its own connection, starts a transaction and locks the
 * counter row with SELECT ... FOR UPDATE. It then computes the next value with incrementNextNum or
 * plain integer arithmetic, writes it back to an_num and commits. Several generators skip values
 * already in use by calling an Exists method, which queries the owning table on a separate
 * connection. Failures are logged, recorded in the shared static Status and returned as an empty
 * string. GetAutoNum and UpdateAutoNum read and write a whole counter row.
 */
using System;
using System.Collections.Generic;
using System.Data;

using xLab.Enums;
using prineTia.Framework;
using MySqlClient;

namespace xLab.Common
{
  public class AutoNumberModel
  {
    /// <summary>
    /// Shared by every static method here. Each public method replaces it with a fresh
    /// DataBaseStatus on entry and fills it on error, so it reflects only the most recent call,
    /// including the Exists checks the generators make internally.
    /// </summary>
    public  static DataBaseStatus             Status         = new DataBaseStatus();
    public         AutoNumberDto              Dto            { get; set; }
    public         List<AutoNumberDto>        lDto           { get; set; } = new List<AutoNumberDto>();

    /// <summary>
    /// Stores the bare number in an_num and returns it with the UNM prefix: an_num 41 is stored as
    /// 42 and returned as UNM42. No upper bound is checked. The UNMATCHED row must exist, otherwise
    /// dt.Rows[0] throws and an empty string comes back.
    /// </summary>
    public static string GetNextUnmatchedno()
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          // FOR UPDATE inside the transaction holds the row lock until COMMIT, so concurrent
          // callers read and advance the counter one after another instead of getting the same
          // value.
          String cmd    = "START TRANSACTION; Select * from autonum Where an_id='UNMATCHED' For Update";
          DataTable dt  = dbSQL.DtQuery(cmd);
          String next   = incrementNextNum(dt.Rows[0]);
          dbSQL.Update("Update autonum set an_num='" + next + "' Where an_id='UNMATCHED' ");
          dbSQL.NonQuery("COMMIT");
          return "UNM" + next;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GetNextUnmatchedno", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "GetNextUnmatchedno, " + ex.Message;
        return String.Empty;
      }
    }

    /// <summary>
    /// The counter id is derived from the instrument id. The result is zero-padded to the digit
    /// count of an_max. With allowWrap false and the counter at its limit, nothing is written and
    /// the transaction is still committed. An empty string is then returned while Status still
    /// reports success.
    /// </summary>
    public static string GetNextInstSeq(Int32? instid_, bool allowWrap = true)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          String seqId  = makeAutoNumSeqId(instid_);
          String cmd    = "START TRANSACTION; Select * from autonum Where an_id='" + seqId + "' For Update";
          DataTable dt  = dbSQL.DtQuery(cmd);
          String next   = incrementNextNum(dt.Rows[0], allowWrap);
          // The width is the length of an_max's text: an_max 9999 gives width 4, so a next value
          // of 12 is stored and returned as 0012.
          Int32 width   = dt.Rows[0]["an_max"].ToString().Length;

          // Empty means incrementNextNum refused to wrap; skipping the update leaves an_num at its
          // last value.
          if (next != String.Empty)
          {
            next = next.PadLeft(width, '0');
            cmd  = String.Format("Update autonum set an_num='{0}' Where an_id='{1}' ", next, seqId);
            dbSQL.Update(cmd);
          }

          // Runs on both branches so the row lock is released even when no value was issued.
          cmd = "COMMIT";
          dbSQL.NonQuery(cmd);
          return next;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GetNextInstSeq", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "GetNextInstSeq, " + ex.Message;
        return String.Empty;
      }
    }

    /// <summary>
    /// Each loop pass is its own locked transaction that reads, advances and commits the ACCNO
    /// counter before checking the samples table. Numbers found already in use are therefore still
    /// consumed in an_num, and the next pass starts after them. The value equal to an_max is never
    /// handed out: reaching it commits and throws, and the catch returns an empty string.
    /// </summary>
    public static string GetNextAccno()
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          String next = String.Empty;
          while (true)
          {
            String cmd    = "START TRANSACTION; Select * from autonum Where an_id='ACCNO' For Update";
            DataTable dt  = new DataTable();
            dt            = dbSQL.DtQuery(cmd);
            next          = incrementNextNum(dt.Rows[0]);

            if (next == dt.Rows[0]["an_max"].ToString())
            {
              next = String.Empty;
              // Committing before the throw releases the row lock taken by FOR UPDATE.
              cmd  = "COMMIT";
              dbSQL.NonQuery(cmd);
              throw new Exception("Reached maximum Accession number range");
            }

            cmd = String.Format("Update autonum set an_num='{0}' Where an_id='ACCNO' ", next);
            dbSQL.Update(cmd);
            cmd = "COMMIT";
            dbSQL.NonQuery(cmd);

            // AccnoExists returns true when its own query fails, so a failing check keeps the loop
            // advancing rather than returning an unchecked number.
            if (!AccnoExists(next)) break;
          }
          return next;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GetNextInstSeq", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "GetNextInstSeq, " + ex.Message;
        return String.Empty;
      }
    }

    /// <summary>
    /// Works on integers instead of incrementNextNum. It reads an_num once, counts upward in memory
    /// while the candidate already belongs to a patient, and writes back only the value it returns,
    /// all inside one locked transaction. Example: an_num 41 with 42 already used gives 43, which
    /// is stored and returned. Reaching an_max commits and throws, so an_max itself is never
    /// issued.
    /// </summary>
    public static string GetNextMRN()
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          String cmd    = "START TRANSACTION; Select * from autonum Where an_id='MRN' For Update ";
          DataTable dt  = dbSQL.DtQuery(cmd);
          Int32 next    = Convert.ToInt32(dt.Rows[0]["an_num"]);

          while (true)
          {
            next++;
            if (next == Convert.ToInt32(dt.Rows[0]["an_max"]))
            {
              cmd = "COMMIT";
              dbSQL.NonQuery(cmd);
              throw new Exception("Reached maximum Auto MRN number range");
            }

            // The patient lookup runs on its own connection, outside this transaction; only the
            // counter row is locked.
            if (!MrnExists(next.ToString())) break;
          }

          cmd = "Update autonum set an_num='" + next.ToString() + "' Where an_id='MRN' ";
          dbSQL.Update(cmd);
          cmd = "COMMIT";
          dbSQL.NonQuery(cmd);
          return next.ToString();
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GetNextMRN", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "GetNextMRN, " + ex.Message;
        return String.Empty;
      }
    }

    /// <summary>
    /// Holds one lock for the whole search like GetNextMRN, but steps with incrementNextNum by
    /// writing each taken candidate back into the in-memory row. The table row is updated once,
    /// with the free value that is returned.
    /// </summary>
    public static string GetNextVisit()
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          String next   = String.Empty;
          String cmd    = "START TRANSACTION; Select * from autonum Where an_id='VISIT' For Update";
          DataTable dt  = dbSQL.DtQuery(cmd);

          while (true)
          {
            next = incrementNextNum(dt.Rows[0]);
            if (next == dt.Rows[0]["an_max"].ToString())
            {
              next = String.Empty;
              cmd  = "COMMIT";
              dbSQL.NonQuery(cmd);
              throw new Exception("Reached maximum Auto MRN number range");
            }

            if (!VisitExists(next)) break;
            // Updating the cached row makes the next incrementNextNum call start from this
            // candidate; without it the loop would recompute the same value forever.
            dt.Rows[0]["an_num"] = next;
          }

          cmd = String.Format("Update autonum set an_num='{0}' Where an_id='VISIT' ", next);
          dbSQL.Update(cmd);
          cmd = "COMMIT";
          dbSQL.NonQuery(cmd);
          return next;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GetNextVisit", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "GetNextVisit, " + ex.Message;
        return String.Empty;
      }
    }

    /// <summary>
    /// Same locked search as GetNextVisit, checking candidates against the container table.
    /// </summary>
    public static string GetNextContainer()
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          String next   = String.Empty;
          String cmd    = "START TRANSACTION; Select * from autonum WHere an_id = 'CONTAINER' For Update ";
          DataTable dt  = dbSQL.DtQuery(cmd);

          while (true)
          {
            next = incrementNextNum(dt.Rows[0]);
            if (next == dt.Rows[0]["an_max"].ToString())
            {
              next = String.Empty;
              cmd  = "COMMIT";
              dbSQL.NonQuery(cmd);
              throw new Exception("Reached maximum Auto MRN number range");
            }

            if (!ContainerExists(next)) break;
            dt.Rows[0]["an_num"] = next;
          }

          // Recomputes from the row, which holds one below the loop's last candidate: the original
          // an_num if the first try was free, otherwise the last taken value. So this yields the
          // value the loop ended on. Example: an_num 5 with 6 taken and 7 free leaves 6 in the
          // row, and this gives 7.
          next = incrementNextNum(dt.Rows[0]);
          cmd  = String.Format("Update autonum set an_num = '{0}' Where an_id='CONTAINER' ", next);
          dbSQL.Update(cmd);
          cmd  = "COMMIT";
          dbSQL.NonQuery(cmd);
          return next;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GetNextContainer", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "GetNextContainer, " + ex.Message;
        return String.Empty;
      }
    }

    /// <summary>
    /// Candidates are checked for use only within the given worklist, or among cups with no
    /// worklist when worklistId_ is null, while the CUP counter itself is shared by all worklists.
    /// </summary>
    public static string GetNextCup(Int32? worklistId_)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          String next   = String.Empty;
          String cmd    = "START TRANSACTION; Select * from autonum Where an_id='CUP' For Update ";
          DataTable dt  = dbSQL.DtQuery(cmd);

          while (true)
          {
            next = incrementNextNum(dt.Rows[0]);
            if (next == dt.Rows[0]["an_max"].ToString())
            {
              next = String.Empty;
              cmd  = "COMMIT";
              dbSQL.NonQuery(cmd);
              throw new Exception("Reached maximum Auto MRN number range");
            }

            if (!CupExists(next, worklistId_)) break;
            dt.Rows[0]["an_num"] = next;
          }

          cmd = String.Format("Update autonum set an_num='{0}' Where an_id='CUP' ", next);
          dbSQL.Update(cmd);
          cmd = "COMMIT";
          dbSQL.NonQuery(cmd);
          return next;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GetNextCup", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "GetNextCup, " + ex.Message;
        return String.Empty;
      }
    }

    /// <summary>
    /// Returns null when no row has the id, but a new empty AutoNumberDto when the query fails. A
    /// null check alone therefore cannot tell a missing counter from an error; Status can. The row
    /// is converted by Init on a throwaway model instance.
    /// </summary>
    public static AutoNumberDto GetAutoNum(string anid_)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          var p         = new AutoNumberModel();
          DataTable dt  = dbSQL.DtQuery("Select * from autonum where an_id = " + dbSQL.SetAndAdd("@anid", anid_, dbSQL));
          if (dt.Rows.Count == 0) return null;
          return p.Init(dt.Rows[0]);
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GetNextCup", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "GetNextCup, " + ex.Message;
        return new AutoNumberDto();
      }
    }

    /// <summary>
    /// Inserts the counter row when GetAutoNum finds none, otherwise overwrites start, max, current
    /// value and wrap under a row lock. The existence check uses GetAutoNum's own connection and
    /// replaces Status. Because a failed lookup returns a non-null empty DTO, a lookup error leads
    /// to the update branch.
    /// </summary>
    public static void UpdateAutoNum(string anid_, AutoNumberDto autonum_)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          AutoNumberDto existing = GetAutoNum(anid_);
          if (existing == null)
          {
            // All five values are bound as parameters whose names must match those in this command
            // text; anid_ becomes the row key.
            String cmd = "Insert Into autonum set an_id = @anid, an_start =@anstart, an_max= @anmax, an_num= @annum, an_wrap = @anwrap ";
            dbSQL.AddWithValue("@anid",    anid_,             eStringAfiOptions.AsIs);
            dbSQL.AddWithValue("@anstart", autonum_.an_start, eStringAfiOptions.AsIs);
            dbSQL.AddWithValue("@anmax",   autonum_.an_max,   eStringAfiOptions.AsIs);
            dbSQL.AddWithValue("@annum",   autonum_.an_num,   eStringAfiOptions.AsIs);
            dbSQL.AddWithValue("@anwrap",  autonum_.an_wrap,  eStringAfiOptions.AsIs);
            dbSQL.Insert(cmd);
          }
          else
          {
            // Locking the row first means a generator running concurrently either finishes before
            // this update or reads the new values after COMMIT.
            String cmd = "START TRANSACTION; Select * from autonum Where an_id=" + dbSQL.SetAndAdd("@selid", anid_, dbSQL) + " For Update";
            dbSQL.DtQuery(cmd);
            cmd = "Update autonum set an_start =@anstart, an_max= @anmax, an_num= @annum, an_wrap = @anwrap Where an_id = @anid ";
            dbSQL.AddWithValue("@anstart", autonum_.an_start, eStringAfiOptions.AsIs);
            dbSQL.AddWithValue("@anmax",   autonum_.an_max,   eStringAfiOptions.AsIs);
            dbSQL.AddWithValue("@annum",   autonum_.an_num,   eStringAfiOptions.AsIs);
            dbSQL.AddWithValue("@anwrap",  autonum_.an_wrap,  eStringAfiOptions.AsIs);
            dbSQL.AddWithValue("@anid",    anid_,             eStringAfiOptions.AsIs);
            dbSQL.Update(cmd);
            cmd = "COMMIT";
            dbSQL.NonQuery(cmd);
          }
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "UpdateAutoNum", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "UpdateAutoNum, " + ex.Message;
      }
    }

    /// <summary>
    /// Pads the instrument id to four digits, so 7 gives 0007_SEQ. A null id converts to 0 through
    /// Convert.ToInt32(object), giving 0000_SEQ; ids above 9999 produce more digits.
    /// </summary>
    private static string makeAutoNumSeqId(Int32? instid_) => Convert.ToInt32(instid_).ToString("0000") + "_SEQ";

    /// <summary>
    /// A null worklist is matched with Is Null because an SQL comparison with NULL never matches.
    /// Like every Exists method here, it returns true when the query fails, so generators treat an
    /// unchecked number as taken.
    /// </summary>
    public static bool CupExists(string cup_, Int32? worklistId_)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          return dbSQL.GetScalarString("Select cup_id From cups where cup_id = " + dbSQL.SetAndAdd("@cup", cup_, dbSQL) + " And cup_wid" + (worklistId_.HasValue ? "=" + worklistId_.Value.ToString() : " Is Null")) != String.Empty;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "CupExists", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "CupExists, " + ex.Message;
        return true;
      }
    }

    public static bool ContainerExists(string container_)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          // An empty scalar result means no container has this id.
          return dbSQL.GetScalarString("Select cont_id From container where cont_id = " + dbSQL.SetAndAdd("@cont", container_, dbSQL)) != String.Empty;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ContainerExists", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "ContainerExists, " + ex.Message;
        return true;
      }
    }

    public static bool VisitExists(string visit_)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          // An empty scalar result means no visit has this id; a query error reports true.
          return dbSQL.GetScalarString("Select v_id From visit where v_id = " + dbSQL.SetAndAdd("@visit", visit_, dbSQL)) != String.Empty;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "VisitExists", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "VisitExists, " + ex.Message;
        return true;
      }
    }

    public static bool MrnExists(string mrn)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          // Compares against pt_mrn as text, so GetNextMRN's integer candidates are passed as
          // their plain digit strings.
          return dbSQL.GetScalarString("Select pt_mrn from patient Where pt_mrn = " + dbSQL.SetAndAdd("@mrn", mrn, dbSQL)) != String.Empty;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "MrnExists", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "MrnExists, " + ex.Message;
        return true;
      }
    }

    public static bool AccnoExists(string accno)
    {
      try
      {
        Status = new DataBaseStatus();
        using (var dbSQL = new MySqlClientProxy())
        {
          // An empty scalar result means no sample carries this accession number; a query error
          // reports true.
          return dbSQL.GetScalarString("Select s_accno From samples Where s_accno=" + dbSQL.SetAndAdd("@accno", accno, dbSQL)) != String.Empty;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "AccnoExists", ex.Message);
        Status.Status  = eDbStatus.Error;
        Status.Message = "AccnoExists, " + ex.Message;
        return true;
      }
    }

    /// <summary>
    /// Adds one and compares the text of the result with an_max. On a match the counter wraps to 1,
    /// or returns an empty string to signal exhaustion when wrapping is disabled. Example: an_num
    /// 98 and an_max 99 give 99, which matches, so 1 is returned. The comparison is textual, so an
    /// an_max stored as 0099 would never match 99.
    /// </summary>
    private static string incrementNextNum(DataRow dr, bool allowWrap_)
    {
      Int32 num = Convert.ToInt32(dr["an_num"]);
      num++;
      if (num.ToString() == dr["an_max"].ToString())
      {
        num = 1;
        if (!allowWrap_) return String.Empty;
      }
      return num.ToString();
    }

    /// <summary>
    /// Adds one with no limit check; callers compare the result with an_max themselves. A
    /// non-numeric an_num makes Convert.ToInt32 throw.
    /// </summary>
    private static string incrementNextNum(DataRow dr)
    {
      Int32 num = Convert.ToInt32(dr["an_num"]);
      num++;
      return num.ToString();
    }
  }
}
