/*
 * Reads and saves critical-call audit records with their result rows in MySQL. Each reader runs
 * one SELECT that left-joins an audit to its results and its container. It cuts the joined rows to
 * one per audit idx to build DTOs with Init, then pulls each audit's results back out of the full
 * table with InitResults and loads its container. InsertOrUpdate writes an audit according to its
 * Status, then writes its results through the same proxy. Failures are logged and become null, an
 * empty list or false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
	public static class CriticalCallModelExtensions
	{
		/// <summary>
		/// Adds one CriticalCallDto per row to model_.lDto without clearing the list first. The
		/// readers pass a table already cut to one row per audit, so calling this again on the same
		/// model would duplicate entries.
		/// </summary>
		public static void Init(this CriticalCallModel model_, System.Data.DataTable dt_)
		{
			foreach (System.Data.DataRow dataRow in dt_.Rows)
			{
				model_.lDto.Add(new CriticalCallDto
				{
					idx = dataRow.ToInt("idx", true),
					tech = dataRow.ToInt("tech", true),
					callto = dataRow.ToInt("callto", true),
					calltoname = dataRow.ToDbString("calltoname"),
					dtcall = dataRow.DbToDateTime("dtcall"),
					containerid = dataRow.ToInt("containerid", true),
					sid = dataRow.ToInt("sid", true),
					mrn = dataRow.ToDbString("mrn"),
					comments = dataRow.ToDbString("comments"),
					facility = dataRow.ToInt("facility", true),
					reflocation = dataRow.ToInt("reflocation", true),
					Status = eStatus.CURRENT
				});
			}
		}
		/// <summary>
		/// Does not touch model_; returns a new list with one CriticalResultsDto per row given, and
		/// an empty list for an empty array.
		/// </summary>
		public static List<CriticalResultsDto> InitResults(this CriticalCallModel model_, System.Data.DataRow[] drArray)
		{
			var resultsList = new List<CriticalResultsDto>();
			foreach (System.Data.DataRow drow in drArray)
			{
				resultsList.Add(new CriticalResultsDto()
				{
					cr_idx = drow.ToInt("cr_idx", true),
					audit_idx = drow.ToInt("audit_idx", true),
					r_name = drow.ToDbString("r_name"),
					r_value = drow.ToDbString("r_value"),
					r_flag = drow.ToDbString("r_flag"),
					ack = drow.ToBool("ack"),
					comments = drow.ToDbString("comments"),
					rs_code = drow.ToDbString("rs_code"),
					inhouse = drow.ToInt("inhouse", true),
					Status = eStatus.CURRENT
				});
			}
			return resultsList;
		}
	}
	public class CriticalCallModel
	{
    #region Static
		/// <summary>
		/// Returns the first audit for this sample id and container, limited to facility_ and, when
		/// all_ is true, also to the client ids listed for that facility; returns null when nothing
		/// matches or when anything fails.
		/// </summary>
		public static CriticalCallDto ReadBySidContainer(int? sid_, int? containerid_, int? facility_, bool all_ = false)
    {
      try
      {
        using (var dbSQL = new MySqlClient.MySqlClientProxy())
        {
		      CriticalCallModel model_ = new CriticalCallModel();
          string qStr = string.Format(@"
Select 
* 
FROM criticalcallaudit a
LEFT JOIN criticalresults r on r.audit_idx = a.idx
LEFT JOIN container c on c.cont_idx = a.containerid
WHERE
    a.sid = {0}
AND
    a.containerid = {1}
", sid_, containerid_);

          var dbSite = FacilityModel.FromId(facility_);

          // The IN list is opened here and closed below. For example, facility_ 3 with clients 7
          // and 9 and all_ true gives " AND a.facility IN (3,7,9)", and with all_ false just " AND
          // a.facility IN (3)".
          string facQueryStr = $" AND a.facility IN ({facility_}";
          if (all_)
          {
            foreach (var client in dbSite.facilityToClient)
            {
              facQueryStr = $"{facQueryStr},{client.client}";
            }
          }

          facQueryStr += ")";
          qStr = qStr + "\r\n" + facQueryStr;
          
          System.Data.DataTable dt = dbSQL.DtQuery(qStr);
          // The left join repeats an audit row once per result, so an audit with three results
          // comes back as three rows; comparing on "idx" keeps one row per audit for building the
          // DTOs.
          var dr = System.Data.DataTableExtensions.AsEnumerable(dt).Distinct(new DataRowComparer("idx"));

          // CopyToDataTable throws on an empty sequence, so it is only called when at least one
          // row is left.
          if(dr.Any())
          {
            System.Data.DataTable dt2 = System.Data.DataTableExtensions.CopyToDataTable(dr);
            model_.Init(dt2);
            foreach (CriticalCallDto dto in model_.lDto)
            {
              // Filters the full joined table, not the distinct copy, so all of this audit's
              // result rows are found. An audit without results has a null audit_idx on its row
              // and gets an empty list.
              var drarray = dt.Select($"audit_idx = {dto.idx}");
              dto.results = model_.InitResults(drarray);
              dto.container = SampleContainerModel.FromIdx(dto.containerid);
            }
          }

          // With several matches only the first is returned, in whatever order the query yields
          // them, since it has no ORDER BY.
          if(model_.lDto.Count == 0) return null;
          return model_.lDto[0];
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "CustomReport-ReadPersistent", ex.Message);
        return null;
      }
      finally
      {
      }
    }
		/// <summary>
		/// Returns every audit of the facility that has at least one unacknowledged result. Because
		/// the WHERE tests r.ack, audits without result rows are dropped, and each DTO's results
		/// hold only its unacknowledged rows.
		/// </summary>
		public static List<CriticalCallDto> Read(int? facility_)
		{
      try
      {
        using (var dbSQL = new MySqlClient.MySqlClientProxy())
        {
		      CriticalCallModel model_ = new CriticalCallModel();
          string qStr = string.Format(@"
Select 
* 
FROM criticalcallaudit a
LEFT JOIN criticalresults r on r.audit_idx = a.idx
LEFT JOIN container c on c.cont_idx = a.containerid
WHERE
    a.facility = {0}
AND
    r.ack IS FALSE
", facility_);
          System.Data.DataTable dt = dbSQL.DtQuery(qStr);
          var dr = System.Data.DataTableExtensions.AsEnumerable(dt).Distinct(new DataRowComparer("idx"));

          if(dr.Any())
          {
            System.Data.DataTable dt2 = System.Data.DataTableExtensions.CopyToDataTable(dr);
            model_.Init(dt2);
            foreach (CriticalCallDto dto in model_.lDto)
            {
              var drarray = dt.Select($"audit_idx = {dto.idx}");
              dto.results = model_.InitResults(drarray);
              dto.container = SampleContainerModel.FromIdx(dto.containerid);
            }
          }

          return model_.lDto;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "CustomReport-ReadPersistent", ex.Message);
        return new List<CriticalCallDto>();
      }
      finally
      {
      }
		}
		/// <summary>
		/// Same shape as Read, but for acknowledged results and limited by call date; each DTO's
		/// results hold only its acknowledged rows.
		/// </summary>
		public static List<CriticalCallDto> ReadAudit(int? facility_, DateTime start_, DateTime end_)
		{
      try
      {
        using (var dbSQL = new MySqlClient.MySqlClientProxy())
        {
		      CriticalCallModel model_ = new CriticalCallModel();
          // Only the date part of start_ and end_ is used. The range runs from midnight of the
          // start day to 23:59:59 of the end day, so calls on both boundary days are included
          // whatever times the arguments carry.
          string qStr = string.Format(@"
Select 
* 
FROM criticalcallaudit a
LEFT JOIN criticalresults r on r.audit_idx = a.idx
LEFT JOIN container c on c.cont_idx = a.containerid
WHERE
    a.facility = {0}
AND
    r.ack IS TRUE
AND
    a.dtcall >= '{1}'
AND
    a.dtcall <= '{2} 23:59:59'
", facility_, start_.ToString("yyyy-MM-dd"), end_.ToString("yyyy-MM-dd"));
          System.Data.DataTable dt = dbSQL.DtQuery(qStr);
          var dr = System.Data.DataTableExtensions.AsEnumerable(dt).Distinct(new DataRowComparer("idx"));

          if(dr.Any())
          {
            System.Data.DataTable dt2 = System.Data.DataTableExtensions.CopyToDataTable(dr);
            model_.Init(dt2);
            foreach (CriticalCallDto dto in model_.lDto)
            {
              var drarray = dt.Select($"audit_idx = {dto.idx}");
              dto.results = model_.InitResults(drarray);
              dto.container = SampleContainerModel.FromIdx(dto.containerid);
            }
          }

          return model_.lDto;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "CustomReport-ReadPersistent", ex.Message);
        return new List<CriticalCallDto>();
      }
      finally
      {
      }
		}
    /// <summary>
    /// Writes an audit by its Status: NEW inserts and stores the new idx, and CHANGED updates by
    /// idx. Any other status writes neither the audit nor its results but still returns true.
    /// Results are written only after the audit, and writing stops with false at the first result
    /// that fails; rows already written stay in place.
    /// </summary>
    public static bool InsertOrUpdate(CriticalCallDto dto_)
    {
      try
      {
        using (var dbSQL = new MySqlClient.MySqlClientProxy())
        {
          switch (dto_.Status)
          {
            case eStatus.NEW:
              {
                // SetQuery clears the proxy's parameters and binds this audit's values. Insert's
                // return is taken as the new idx, and a negative value is thrown, so it ends in
                // the catch as false.
                dto_.idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into criticalcallaudit ", true));
                if (dto_.idx < 0)
                  throw new Exception("Failed to Insert CriticalCallEdit: ");
                dto_.Status = eStatus.CURRENT;

                foreach (var result in dto_.results)
                {
                  // Set before each write so the results of a newly inserted audit point to the
                  // idx just assigned.
                  result.audit_idx = dto_.idx;
                  if (!InsertOrUpdate(result, dbSQL)) return false;
                }
                break;
              }
            case eStatus.CHANGED:
              {
                if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update criticalcallaudit ", false)))
                  throw new Exception("Failed to Update CriticalCallEdit:");                  
                dto_.Status = eStatus.CURRENT;

                foreach (var result in dto_.results)
                {
                  result.audit_idx = dto_.idx;
                  if (!InsertOrUpdate(result, dbSQL)) return false;
                }
                break;
              }
          }

		       return true;
        }
      }
      catch (Exception ex)
      {
        QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "customReport-InsertOrUpdate", ex.Message);
        return false;
      }
    }
		/// <summary>
		/// Clears parameters first because SetResultsQuery adds to the proxy without clearing, and
		/// the audit's parameters are still bound. Returns false instead of throwing; here an
		/// insert id below 1 counts as failure, and CURRENT or any other status writes nothing.
		/// </summary>
		private static bool InsertOrUpdate(CriticalResultsDto Dto_, MySqlClient.MySqlClientProxy dbSQL)
		{
      dbSQL.ClearParameters();
			switch (Dto_.Status)
			{
				case eStatus.NEW:
					{
						Dto_.cr_idx = dbSQL.Insert(SetResultsQuery(Dto_, dbSQL, "INSERT INTO criticalresults ", true));
						if (Dto_.cr_idx < 1) return false;
						Dto_.Status = eStatus.CURRENT;
						break;
					}
				case eStatus.CHANGED:
					{
						if (!dbSQL.Update(SetResultsQuery(Dto_, dbSQL, "UPDATE criticalresults ", false)))
						{
							return false;
						}
						Dto_.Status = eStatus.CURRENT;
						break;
					}
			}
			return true;
		}
		/// <summary>
		/// Builds the "Set column = ..." part shared by an INSERT ... SET and an UPDATE statement,
		/// binding each value through SetAndAdd and appending what it returns. With fNew false, a
		/// WHERE on idx limits the UPDATE to that one audit row.
		/// </summary>
		private static string SetQuery(CriticalCallDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string qString_, bool fNew)
		{
			dbSQL.ClearParameters();

      qString_ += " Set tech = " + dbSQL.SetAndAdd("@Tech", Dto_.tech, dbSQL, default(eStringAfiOptions));
      qString_ += " ,callto = " + dbSQL.SetAndAdd("@CallTo", Dto_.callto, dbSQL, default(eStringAfiOptions));
      qString_ += " ,calltoname = " + dbSQL.SetAndAdd("@CallToName", Dto_.calltoname, dbSQL, default(eStringAfiOptions));
      qString_ += " ,dtcall = " + dbSQL.SetAndAdd("@DtCall", Dto_.dtcall, dbSQL, default(eStringAfiOptions));
      qString_ += " ,containerid = " + dbSQL.SetAndAdd("@Container", Dto_.containerid, dbSQL, default(eStringAfiOptions));
      qString_ += " ,sid =  " + dbSQL.SetAndAdd("@Sid", Dto_.sid, dbSQL, default(eStringAfiOptions));
      qString_ += " ,facility =  " + dbSQL.SetAndAdd("@Facility", Dto_.facility, dbSQL, default(eStringAfiOptions));
      qString_ += " ,reflocation =  " + dbSQL.SetAndAdd("@Reflocation", Dto_.reflocation, dbSQL, default(eStringAfiOptions));
      qString_ += " ,mrn =  " + dbSQL.SetAndAdd("@Enabled", Dto_.mrn, dbSQL, default(eStringAfiOptions));
      qString_ += " ,comments =  " + dbSQL.SetAndAdd("@Comments", Dto_.comments, dbSQL, default(eStringAfiOptions));

			if (!fNew) qString_ += " Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL, default(eStringAfiOptions));
			return qString_;
		}
		/// <summary>
		/// Same pattern for criticalresults, keyed on cr_idx for updates; clearing parameters is
		/// left to its caller.
		/// </summary>
		private static string SetResultsQuery(CriticalResultsDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string qString_, bool fNew)
		{
      qString_ += " Set audit_idx = " + dbSQL.SetAndAdd("@AuditIdx", Dto_.audit_idx, dbSQL, default(eStringAfiOptions));
      qString_ += " ,r_name = " + dbSQL.SetAndAdd("@Rname", Dto_.r_name, dbSQL, default(eStringAfiOptions));
      qString_ += " ,rs_code = " + dbSQL.SetAndAdd("@RScode", Dto_.rs_code, dbSQL, default(eStringAfiOptions));
      qString_ += " ,inhouse = " + dbSQL.SetAndAdd("@InHouse", Dto_.inhouse, dbSQL, default(eStringAfiOptions));
      qString_ += " ,r_value = " + dbSQL.SetAndAdd("@Rvaue", Dto_.r_value, dbSQL, default(eStringAfiOptions));
      qString_ += " ,r_flag = " + dbSQL.SetAndAdd("@Rflaf", Dto_.r_flag, dbSQL, default(eStringAfiOptions));
      qString_ += " ,ack =  " + dbSQL.SetAndAdd("@Ack", Dto_.ack, dbSQL, default(eStringAfiOptions));
      qString_ += " ,comments =  " + dbSQL.SetAndAdd("@Comments", Dto_.comments, dbSQL, default(eStringAfiOptions));

			if (!fNew) qString_ += " Where cr_idx = " + dbSQL.SetAndAdd("@IDX", Dto_.cr_idx, dbSQL, default(eStringAfiOptions));
			return qString_;
		}
		public CriticalCallDto Dto { get; set; }
		public static CriticalCallModel Create() { return new CriticalCallModel(); }
    #endregion Static
    /// <summary>
    /// Filled by Init; each reader creates a new model, so the list starts empty on every call.
    /// </summary>
    public List<CriticalCallDto> lDto = new List<CriticalCallDto>();
	}
}
