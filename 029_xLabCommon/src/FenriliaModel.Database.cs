/*
 * Reads and writes rows of the dsqueue table as FenriliaDto records. The read methods build SQL
 * text, run it through a MySqlClientProxy and hand the DataTable to Init, which fills lDto;
 * FromQuery is the shared single-row path. Writes go through InsertOrUpdate, which chooses insert
 * or update from the record's Status and builds both statements with setupDSQueueQuery. Each
 * database operation first replaces the static Status. On failure it logs the error, marks Status
 * as Error and returns an empty list, null, -1 or nothing instead of throwing.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using prineTia.Framework;
using System.IO;
using MySqlClient;
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
	public class FenriliaModel
	{
		#region Properties

		/// <summary>
		/// Shared by all calls and replaced at the start of each one, so it reflects only the most
		/// recent operation.
		/// </summary>
		static public DataBaseStatus Status = new DataBaseStatus();

		public FenriliaDto Dto { get; set; }
		public List<FenriliaDto> lDto = new List<FenriliaDto>();
		
		#endregion

		#region Create

		static public FenriliaModel Create() { return new FenriliaModel(); }

		public FenriliaModel() { }

		#endregion // Create

		#region READ

		/// <summary>
		/// Pages through one facility's queue, newest first by fenrilia_dtadd. A null facility_
		/// falls back to QSCommonEnv.Facility, and an empty status array drops the status filter.
		/// For example, offset 20 and limit 10 give LIMIT 20,10, which is rows 21 to 30.
		/// </summary>
		public static List<FenriliaDto> Read( DSQueueLimit limits, int[] status, bool fIncludeBytes, int? facility_ )
		{
			try
			{
				if( !facility_.HasValue )
					facility_ = QSCommonEnv.Facility;

				Status = new DataBaseStatus();

				using( MySqlClientProxy dbSQL = new MySqlClientProxy() )
				{
					string sWhere = string.Format( "Where fenrilia_facility = {0} ", facility_ );

					// For status {1,3,5} this builds "AND fenrilia_status IN(1,3,5)"; an empty array
					// would give "IN()", which MySQL rejects, hence the length check.
					if( status.Length > 0 )
					{
						string strid = string.Empty;

						foreach( var i in status )
						{
							if( string.IsNullOrEmpty( strid ) )
								strid = string.Format("{0}",i);
							else
								strid = string.Format("{0},{1}", strid,i);  
						}

						sWhere += " AND fenrilia_status IN(" + strid + ") ";
					}

					string sQuery = "*";

					// Without bytes the column list leaves out fenrilia_data, so Init must be told the
					// blob is absent.
					if( !fIncludeBytes )
					{
						sQuery =
@"
fenrilia_id,
fenrilia_status,
fenrilia_dtadd,
fenrilia_dtcomplete,
fenrilia_destdevice,
fenrilia_sourcedevice,
fenrilia_datatype,
fenrilia_type,
fenrilia_typeid,
fenrilia_dtdstry,
fenrilia_messagetype,
fenrilia_exceptions,
fenrilia_sourceUID,
fenrilia_facility";
					}

					sQuery = string.Format(
@"SELECT {0} FROM dsqueue 
{1} 
ORDER BY fenrilia_dtadd DESC LIMIT {2},{3}", 
					                       sQuery,
					                       sWhere,
					                       limits.offset,
					                       limits.limit);

					DataTable dt = dbSQL.DtQuery(sQuery);
					FenriliaModel model = FenriliaModel.Create();
					model.Init( dt, fIncludeBytes );

					// ToList returns a copy, so the model's own list is not handed out.
					return model.lDto.ToList();
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-Read", e.Message );

				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-Read, " + e.Message;

				// A failure gives an empty list, not null, so callers tell it apart from no rows
				// through Status.
				return new List<FenriliaDto>();
			}
		}

		/// <summary>
		/// Uses the same paging as the other Read, but is also restricted to one destination device
		/// and always loads every column, including the blob.
		/// </summary>
		public static List<FenriliaDto> Read( DSQueueLimit limits, int[] status, bool fIncludeBytes, int? facility_ , string guid_)
		{
			try
			{
				if( !facility_.HasValue )
					facility_ = QSCommonEnv.Facility;
				
				Status = new DataBaseStatus();
				
				using( MySqlClientProxy dbSQL = new MySqlClientProxy() )
				{
					// guid_ is written into the SQL text, so backslashes and single quotes are
					// doubled first: a'b becomes 'a''b'. A null guid_ becomes an empty string.
					string sWhere = string.Format("Where \r\nfenrilia_facility = {0}\r\nAND\r\nfenrilia_destdevice = '{1}'" ,facility_,( guid_ ?? string.Empty ).Replace( "\\", "\\\\" ).Replace( "'", "''" ));

					if( status.Length > 0 )
					{	
					    string strid = string.Empty;

						foreach( var i in status )
						{
							if( string.IsNullOrEmpty( strid ) )
								strid = string.Format("{0}",i);
							else
								strid = string.Format("{0},{1}", strid,i);  
						}
						
						sWhere += " AND fenrilia_status IN(" + strid + ") ";
					}

					string sQuery = string.Format(
@"SELECT * FROM dsqueue 
{0} 
ORDER BY fenrilia_dtadd DESC LIMIT {1},{2}", 
					                              sWhere,
					                              limits.offset,
					                              limits.limit);

					DataTable dt = dbSQL.DtQuery(sQuery);
					FenriliaModel model = FenriliaModel.Create();
					model.Init( dt, true );
					
					return model.lDto.ToList();
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-Read", e.Message );

				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-Read, " + e.Message;
				
				return new List<FenriliaDto>();
			}
		}

		/// <summary>
		/// Takes limit before offset, the reverse of MySQL's LIMIT offset,limit order. The empty
		/// status array means no status filter.
		/// </summary>
		public static List<FenriliaDto> readQueueList( int limit, int offset, bool fIncData, int? facility_ )
		{
			DSQueueLimit fenriliaLimits = new DSQueueLimit{ offset = offset, limit = limit};

			return Read( fenriliaLimits, new int[0], fIncData, facility_ );
		}

		/// <summary>
		/// Runs the given SQL as it stands and returns only the first row. No rows and errors both
		/// give null, and only Status tells them apart.
		/// </summary>
		public static FenriliaDto FromQuery( string sQuery, bool fIncludeBytes = false )
		{
			try
			{
				Status = new DataBaseStatus();

				using( MySqlClientProxy dbSQL = new MySqlClientProxy() )
				{
					FenriliaModel model = FenriliaModel.Create();

					DataTable dt = dbSQL.DtQuery( sQuery );

					if( dt.Rows.Count < 1 )
						return null;

					model.Init( dt, fIncludeBytes );

					return model.lDto[ 0 ];
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-FromQuery", e.Message );

				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-FromQuery, " + e.Message;

				return null;
			}
		}

		public static FenriliaDto Read( int idx_, bool fIncludeBytes = false ) 
		{ 
			return FromQuery( string.Format( "Select * From dsqueue where fenrilia_id = {0}", idx_ ), fIncludeBytes );
		}

		/// <summary>
		/// The B format writes the Guid in braces, so it matches only destination ids stored that
		/// way. Only Ready records qualify, and with no ORDER BY, the database decides which of
		/// several comes back.
		/// </summary>
		public static FenriliaDto FromDestUid( Guid Uid_ )
		{
			string sQuery = string.Format(
@"
SELECT
    *
FROM
    `dsqueue`
WHERE
    fenrilia_destdevice = '{0}'
AND
    fenrilia_status = {1}
Limit 1
", 
			                              Uid_.ToString("B"),
			                              (int)FENRILIAStatus.Ready );
			
			return FromQuery( sQuery, true );
		}

		/// <summary>
		/// Selects every column and loads the blob, with or without fData.
		/// </summary>
		public static FenriliaDto FromUid( Guid Uid_, bool fData = false ) 
		{ 
			// Guid.ToString() uses the hyphenated form without braces, unlike FromDestUid.
			string sQuery = @"
Select 
    *
From 
dsqueue 
Where fenrilia_sourceUid = '" + Uid_.ToString() + "'";

			return FromQuery( sQuery, true );
		}

		/// <summary>
		/// Создает запись в dsQueue добавляя только ID записи fenrilia_status = 0.
		/// <para>Это позволяет управлять обработкой записи вручную</para>
		/// </summary>
		/// <returns>-1 failed >=0 ok</returns>
		public static int InsertEmpty()
		{
			try
			{
				Status = new DataBaseStatus();

				using( MySqlClientProxy dbsql = new MySqlClientProxy() )
				{
					// Only fenrilia_status is set, to 0; the insert id is returned for the caller to
					// fill the record later.
					int iIndx = dbsql.Insert( string.Format("Insert Into dsQueue set fenrilia_status={0}", 0) );

					// A negative id from Insert is turned into an exception so that the catch
					// block returns -1.
					if( iIndx < 0 )
						throw new Exception("Failed to Insert and Empty dsQueue");

					return iIndx;
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-InsertEmpty", e.Message );

				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-InsertEmpty, " + e.Message;
				
				return -1;
			}
		}

		public static int SizeOf()
		{
			try
			{
				Status = new DataBaseStatus();

				using( MySqlClientProxy dbsql = new MySqlClientProxy() )
				{

					// Counts every row in the table, across all facilities and statuses.
					int iIndx = dbsql.GetScalarInt("Select Count(*) from dsqueue");

					if( iIndx < 0 )
						throw new Exception("Failed to get dsQueue Size");

					return iIndx;
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-SizeOf()", e.Message );
				
				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-SizeOf(), " + e.Message;
				
				return -1;
			}
		}

		/// <summary>
		/// Moves every record in status from_ to status to_, in all facilities at once. A false
		/// return from Update is logged as a failure.
		/// </summary>
		public static void Reset( FENRILIAStatus from_, FENRILIAStatus to_ )
		{
			try
			{
				Status = new DataBaseStatus();

				using( MySqlClientProxy dbsql = new MySqlClientProxy() )
				{
					if( !dbsql.Update(string.Format("Update dsqueue set fenrilia_status={0} Where fenrilia_status={1}",(int)to_,(int)from_)) )
						throw new Exception("Failed to Reset dsQueue");
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-Reset", e.Message );

				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-Reset, " + e.Message;
			}
		}
		#endregion // READ

		#region WRITE

		/// <summary>
		/// Write (Insert or Update).
		/// </summary>
		public static void InsertOrUpdate( FenriliaDto dto_ )
		{
			// Only New and Changed write; any other Status sends nothing. On failure dto_ keeps
			// its Status, and after a failed insert fenrilia_id holds the negative result.
			try
			{
				Status = new DataBaseStatus();

				using( MySqlClientProxy dbSQL = new MySqlClientProxy() )
				{
					switch( dto_.Status )
					{
						case eStatus.New:
						{
							dto_.fenrilia_id = dbSQL.Insert( setupDSQueueQuery( dto_, dbSQL, "Insert Into dsqueue ", true ) );
							
							if( dto_.fenrilia_id < 0 )
								throw new Exception( "Failed to Insert" );

							// An insert id of 0 is not negative, so no exception is raised, yet
							// the record stays New and the next call inserts it again.
							if( dto_.fenrilia_id > 0 )
								dto_.Status = eStatus.Existing;

							break;
						}
						case eStatus.Changed:
						{
							if( !dbSQL.Update( setupDSQueueQuery( dto_, dbSQL, "Update dsqueue ", false ) ) )
								throw new Exception( "Failed to Update" );

							dto_.Status = eStatus.Existing;
							
							break;
						}
					}
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-InsertOrUpdate", e.Message );
				
				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-InsertOrUpdate, " + e.Message;
			}
		}

		public static void Delete( FenriliaDto dto_ )
		{
			try
			{
				Status = new DataBaseStatus();

				using( MySqlClientProxy dbsql = new MySqlClientProxy() )
				{
					// Deletes by fenrilia_id alone; the record's facility is not checked.
					dbsql.Delete( string.Format( "Delete From dsqueue Where fenrilia_id = {0}", dto_.fenrilia_id ) );
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-Delete", e.Message );
				
				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-Delete, " + e.Message;
			}
		}

		/// <summary>
		/// Removes one facility's records added before datetime_, compared as yyyy-MM-dd HH:mm:ss
		/// text. A null facility_ formats as nothing and leaves the comparison incomplete, so the
		/// statement fails and is logged.
		/// </summary>
		public static void Delete( DateTime datetime_, int? facility_ )
		{
			try
			{
				Status = new DataBaseStatus();
				
				using( MySqlClientProxy dbsql = new MySqlClientProxy() )
				{
					string query = string.Format(
@"
DELETE
FROM
    dsqueue 
Where 
    fenrilia_dtadd <'{0}'
AND
    fenrilia_facility = {1}
", 
					                             datetime_.ToString( "yyyy-MM-dd HH:mm:ss" ),
					                             facility_ );

					dbsql.Delete( query );
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-Delete Datetime", e.Message );
				
				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-Delete DateTime, " + e.Message;
			}
		}

		/// <summary>
		/// Добавить запись об ошибке не плодя дубликаты
		/// </summary>
		public static void AddException( FenriliaDto dto_, String msg_, FENRILIAStatus qstatus_ )
		{
			// Every branch sets the new queue status, marks the record Changed and saves it, so
			// the save takes the update path keyed by fenrilia_id. A new message is appended after
			// a newline and refreshes fenrilia_dtadd, so A then B gives A, newline, B. Contains
			// tests substrings, so time counts as already present in timeout.
			if( dto_.fenrilia_exceptions == null )
			{
				dto_.fenrilia_dtadd = DateTime.Now;
				dto_.fenrilia_status = qstatus_;

				if( string.IsNullOrEmpty( dto_.fenrilia_exceptions ) )
					dto_.fenrilia_exceptions = msg_;
				else
					dto_.fenrilia_exceptions += "\n" + msg_;
				
				dto_.Status = eStatus.Changed;

				InsertOrUpdate( dto_ );
			}
			else if( !dto_.fenrilia_exceptions.Contains( msg_ ) )
			{
				dto_.fenrilia_dtadd = DateTime.Now;
				dto_.fenrilia_status = qstatus_;

				if( string.IsNullOrEmpty( dto_.fenrilia_exceptions ) )
					dto_.fenrilia_exceptions = msg_;
				else
					dto_.fenrilia_exceptions += "\n" + msg_;
				dto_.Status = eStatus.Changed;
				
				InsertOrUpdate( dto_ );
			}
			else
			{
				// The message is already present, so only the status changes and fenrilia_dtadd
				// keeps its value.
				dto_.fenrilia_status = qstatus_;
				dto_.Status = eStatus.Changed;
				InsertOrUpdate( dto_ );
			}
		}

		/// <summary>
		/// Copies the record into archive_dsqueue using the insert form, so the archive assigns its
		/// own id. The dsqueue row itself is kept.
		/// </summary>
		public static void Archive( FenriliaDto dto_ )
		{
			try
			{
				Status = new DataBaseStatus();
				
				using( MySqlClientProxy dbSQL = new MySqlClientProxy() )
				{
					if( dbSQL.Insert( setupDSQueueQuery( dto_, dbSQL, "Insert Into archive_dsqueue ", true ) ) < 0 )
						throw new Exception( "Failed to Archive" );
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "FenriliaModel-Archive", e.Message );

				Status.Status = eDbStatus.Error;
				Status.Message = "FenriliaModel-Archive, " + e.Message;
			}
		}

		private static string setupDSQueueQuery( FenriliaDto Dto_, MySqlClientProxy dbSQL, string sQuery, bool fNew )
		{
			// Starts from an empty parameter set so that values bound earlier on this proxy do not
			// mix into this statement.
			dbSQL.ClearParameters();

			sQuery += " Set fenrilia_status = " + dbSQL.SetAndAdd( "@Status", Dto_.fenrilia_status, dbSQL );
			sQuery += " ,fenrilia_type = " + dbSQL.SetAndAdd( "@Type", Dto_.fenrilia_type, dbSQL );
			sQuery += " ,fenrilia_typeid = " + dbSQL.SetAndAdd( "@Typeid", Dto_.fenrilia_typeid, dbSQL );
			sQuery += " ,fenrilia_dtadd = " + dbSQL.SetAndAdd( "@DTadd", Dto_.fenrilia_dtadd, dbSQL );
			sQuery += " ,fenrilia_dtdstry = " + dbSQL.SetAndAdd( "@DTdstry", Dto_.fenrilia_dtdstry, dbSQL );
			sQuery += " ,fenrilia_dtcomplete = " + dbSQL.SetAndAdd( "@DTcomplete", Dto_.fenrilia_dtcomplete, dbSQL );
			sQuery += " ,fenrilia_destdevice = " + dbSQL.SetAndAdd( "@DestDevice", Dto_.fenrilia_destdevice, dbSQL );
			sQuery += " ,fenrilia_sourcedevice = " + dbSQL.SetAndAdd( "@Sourcedevice", Dto_.fenrilia_sourcedevice, dbSQL );
			sQuery += " ,fenrilia_datatype = " + dbSQL.SetAndAdd( "@DataType", Dto_.fenrilia_datatype, dbSQL );
			sQuery += " ,fenrilia_messagetype = " + dbSQL.SetAndAdd( "@MessageType", Dto_.fenrilia_messagetype, dbSQL );
			// The exceptions text is cut to its last 1024 characters before binding.
			sQuery += " ,fenrilia_exceptions = " + dbSQL.SetAndAdd( "@Except", LimitMsgSize(Dto_.fenrilia_exceptions, 1024), dbSQL );
			sQuery += " ,fenrilia_sourceUID = " + dbSQL.SetAndAdd( "@SourceUID", Dto_.fenrilia_sourceUID, dbSQL );
			sQuery += " ,fenrilia_facility = " + dbSQL.SetAndAdd( "@Facility", Dto_.fenrilia_facility, dbSQL );
			
			// A record read without its bytes has no data; its stored blob is left as it is.
			if( Dto_.fenrilia_data != null )
				sQuery += " ,fenrilia_data = @DataBlob";
			
			// The compressed bytes and the Data_Blob flag are attached on every call, but only a
			// statement naming @DataBlob writes them.
			byte[] compressedDoc = Compression.Compress( Dto_.fenrilia_data );
			
			dbSQL.ClientRequest.BinaryBlob = compressedDoc;
			
			dbSQL.AddWithValue("Data_Blob", "true", eStringAfiOptions.Raw);
			
			// Updates are keyed by fenrilia_id; inserts leave the id to the database.
			if( !fNew )
				sQuery += " Where fenrilia_id = " + dbSQL.SetAndAdd( "@IDX", Dto_.fenrilia_id, dbSQL );
			
			return sQuery;
		}

        /// <summary>
        /// Keeps the tail, where the newest appended messages are: a 1500-character text keeps
        /// characters 476 to 1499. Null, blank or short text comes back unchanged.
        /// </summary>
        private static string LimitMsgSize(string msg, int MaxLen)
        {
            if ((!string.IsNullOrWhiteSpace(msg)) && (msg.Length > MaxLen))
            {
                msg = msg.Substring(msg.Length - MaxLen);
            }
            return msg;
        }
		#endregion
	}
}
