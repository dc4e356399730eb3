/*
 * Pages through the emaillog table and writes single email log records back to it. Read copies the
 * caller's offset and limit into the shared static Limit and filters on one facility or on rows
 * with no facility. It then moves Limit.offset past the rows it returned, and ReadNext continues
 * from that same cursor with no facility filter. InsertOrUpdate picks insert, update or delete
 * from the record's Status. Each public method first replaces the static Status, and its catch
 * logs the exception, marks Status as an error and returns an empty list or -1.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Data;
using prineTia;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
	public class EmailLogModel
	{
		public static List<EmailLogDto> Persistent = new List<EmailLogDto>();
		/// <summary>
		/// Paging cursor shared by Read and ReadNext: with offset 0 and limit 50, a Read that
		/// returns 50 rows leaves offset at 50, so the next ReadNext asks for LIMIT 50,50.
		/// </summary>
		public static ReadLimit Limit = new ReadLimit();

		#region DataBaseStatus
		public static DataBaseStatus Status = new DataBaseStatus();
		#endregion
		
		#region Model
		public EmailLogDto Dto { get; set; }

		public List<EmailLogDto> lDto { get; set; } = new List<EmailLogDto>();
		#endregion


		public static List<EmailLogDto> Read(ReadLimit limit_, int? facility_)
		{
			try
			{
				Status = new DataBaseStatus();
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					Limit.offset = limit_.offset;
					Limit.limit = limit_.limit;

					EmailLogModel model = new EmailLogModel();
					// A facility value gives, say, "= 7"; no value gives "IS NULL", because a SQL
					// comparison with NULL never matches.
					DataTable dt = dbSQL.DtQuery($@"Select * From emaillog
                Where email_facility {(facility_.HasValue ? "= " + facility_.Value : "IS NULL")}
                LIMIT {Limit.offset},{Limit.limit}");

					// An empty page leaves the offset where it was.
					if (dt.Rows.Count == 0)
						return new List<EmailLogDto>();

					Limit.offset += dt.Rows.Count;
					model.Init(dt);

					return model.lDto;
				}
			}
			catch (Exception ex)
			{
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "EmailLogModel-Persistent", ex.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "EmailLogModel-Persistent, " + ex.Message;
				return new List<EmailLogDto>();
			}

		}

		/// <summary>
		/// Returns email_id on success and -1 on any failure; a deleted record keeps its Status. A
		/// null email_id at the end makes .Value throw, and the catch turns that into -1.
		/// </summary>
		public static int InsertOrUpdate(EmailLogDto dto_)
		{
			try
			{
				Status = new DataBaseStatus();
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					switch (dto_.Status)
					{
						case eStatus.New:
							{
								dto_.email_id = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into emaillog ", true));
								if (dto_.email_id < 0)
									return -1;
							}
							// Marking the record Read makes a repeat call skip the database.
							dto_.Status = eStatus.Read;
							break;

						case eStatus.Update:
							{
								if (!dbSQL.Update(SetQuery(dto_, dbSQL, "Update emaillog ", false)))
									return -1;
							}
							dto_.Status = eStatus.Read;
							break;

						case eStatus.Delete:
							{
								if (!dbSQL.Delete($@"Delete From emaillog Where email_id={dto_.email_id}"))
									return -1;
							}
							break;
					}

					return dto_.email_id.Value;
				}
			}
			catch (Exception ex)
			{
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "ReportPrinterModel-InsertOrUpdate", ex.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "ReportPrinterModel-InsertOrUpdate, " + ex.Message;
				return -1;
			}
		}

		/// <summary>
		/// Clears the proxy's parameters, then appends each column followed by the text SetAndAdd
		/// returns for it; only an update gets the Where clause on email_id.
		/// </summary>
		private static string SetQuery(EmailLogDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
			dbSQL.ClearParameters();

			sQuery += " Set email_to = " + dbSQL.SetAndAdd("@To", Dto_.email_to, dbSQL);
			sQuery += " ,email_status = " + dbSQL.SetAndAdd("@Status", Dto_.email_status, dbSQL);
			sQuery += " ,email_message = " + dbSQL.SetAndAdd("@Msg", Dto_.email_message, dbSQL);
			sQuery += " ,email_facility = " + dbSQL.SetAndAdd("@Facility", Dto_.email_facility, dbSQL);

			if (!fNew)
				sQuery += " Where email_id = " + dbSQL.SetAndAdd("@IDX", Dto_.email_id, dbSQL);

			return sQuery;
		}

		public static List<EmailLogDto> ReadNext()
		{
			try
			{
				Status = new DataBaseStatus();
				using (MySqlClientProxy dbSQL = new MySqlClientProxy())
				{
					EmailLogModel model = new EmailLogModel();					
					DataTable dt = dbSQL.DtQuery($@"Select * From emaillog
                LIMIT {Limit.offset},{Limit.limit}");

					if (dt.Rows.Count == 0)
						return new List<EmailLogDto>();

					Limit.offset += dt.Rows.Count;
					model.Init(dt);

					return model.lDto;
				}
			}
			catch (Exception ex)
			{
				QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "EmailLogModel-ReadNext", ex.Message);
				Status.Status = eDbStatus.Error;
				Status.Message = "EmailLogModel-ReadNext, " + ex.Message;
				return new List<EmailLogDto>();
			}
		}
	}
}
