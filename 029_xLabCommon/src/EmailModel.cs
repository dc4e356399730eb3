/*
 * Keeps a process-wide cache of email device records and writes changes through to the email
 * table. ReadPersistent loads every row joined to its device and replaces the static Persistent
 * list. The lookup methods then filter that list in memory, so they see only what the last load
 * and later writes put there. InsertOrUpdate chooses insert or update from the record's Status,
 * then mirrors the change into the cache and broadcasts it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;

using MySqlClient;

namespace xLab.Common
{
	public class EmailModel
	{
		static DateTime DbLastModified = DateTime.MinValue;
		
		// persistent storage
		static public List<EmailDto> Persistent = new List<EmailDto>();
		
		public EmailModel()
		{
		}
		
		#region Persistance
		
		/// <summary>
		/// After this, Persistent stays null until a ReadPersistent call finds at least one row,
		/// because an empty table returns the current list unchanged.
		/// </summary>
		public static void Reset()
		{
			DbLastModified = DateTime.MinValue;
			Persistent = null;
		}
		
		/// <summary>
		/// Reads all email records into persistent storage
		/// </summary>
		public static List<EmailDto> ReadPersistent()
		{
			try
			{
				Status = new DataBaseStatus();
				
				using( MySqlClientProxy dbsql = new MySqlClientProxy() )
				{
					EmailModel model = new EmailModel();
					
					DbLastModified = DateTime.MinValue;
					
					string sQuery =
						@"
SELECT 
    * 
FROM email e
LEFT JOIN devices d On d.dev_id = e.email_devid
";
					
					DataTable dt = dbsql.DtQuery( sQuery );
					
					// An empty table keeps the current cache instead of replacing it with an empty
					// list.
					if( dt.Rows.Count == 0 )
						return EmailModel.Persistent;
					
					object last = dt.Compute( "MAX(lastModified)", null );
					// MAX gives DBNull when every lastModified is null, and the current time is
					// used instead.
					DbLastModified = last == DBNull.Value ? DateTime.Now : ( DateTime ) last;
					
					model.Init( dt );
					Persistent = model.lDto;
					
					return EmailModel.Persistent;
				}
			}
			catch( Exception e )
			{
				// On failure the cache keeps its old contents, but the caller receives null.
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "EmailModel-Persistent", e.Message );
				return null;
			}
		}
		
		/// <summary>
		/// Read Email printers of a facility, all of them when no facility is given
		/// </summary>
		public static List<EmailDto> ReadEmailPrinters( int? facility_ )
		{
			// With no facility the cached list itself is returned, so changes the caller makes
			// reach the cache; FindAll returns a new list.
			if( !facility_.HasValue )
				return Persistent;
			else
			{
				return Persistent.FindAll ( 
					                        delegate(EmailDto p){ return p.dev_facility == facility_; });
			}
		}

		public static EmailDto FromFacility( int? facility_ )
		{
			// Returns the first match or null. With a null facility_, the lifted comparison
			// matches the first record whose dev_facility is also null.
			return Persistent.Find (
				delegate(EmailDto p){ return p.dev_facility == facility_; });
		}
		
		#endregion
		
		#region Write
		
		public static void InsertOrUpdate( EmailDto dto_ )
		{
			try
			{
				using( MySqlClientProxy dbsql = new MySqlClientProxy() )
				{
					// Statuses other than New and Changed fall through and write nothing. On an
					// error the record keeps its Status, so calling again repeats the same write.
					switch( dto_.Status )
					{
						case eStatus.New:
							{
								dto_.email_id = dbsql.Insert( SetQuery( dto_, "Insert Into email ", dbsql, true ) );
								if( dto_.email_id < 0 )
									throw new Exception( "Failed to Insert: " );
								
								AddPersistent( dto_ );
								dto_.Status = eStatus.Existing;
								
								break;
							}
						case eStatus.Changed:
							{
								if( !dbsql.Update( SetQuery( dto_, "Update email ", dbsql, false ) ) )
									throw new Exception( "Failed to Delete: " );
								
								UpdatePersistent( dto_ );
								dto_.Status = eStatus.Existing;
								
								break;
							}
					}
				}
			}
			catch( Exception e )
			{
				QSCommonEnv.xLog.logEvnt( xLogger.ErrorType.Database, "EmailServerModel-InsertOrUpdate", e.Message );
			}
		}
		
		/// <summary>
		/// Builds the MySQL SET form that both INSERT and UPDATE use, binding each value to a named
		/// parameter. lastmodified is always stamped with the current time, and only updates get a
		/// WHERE on email_id.
		/// </summary>
		private static string SetQuery( EmailDto Dto_, string sQuery, MySqlClientProxy dbSQL, bool fNew )
		{
			sQuery += " Set email_devid = " + dbSQL.SetAndAdd( "@Devid", Dto_.email_devid, dbSQL );
			sQuery += " ,email_attributes = " + dbSQL.SetAndAdd( "@Attr", Dto_.email_attributes, dbSQL );
			sQuery += " ,email_auto = " + dbSQL.SetAndAdd( "@Auto", Dto_.email_auto, dbSQL );
			sQuery += " ,email_dt = " + dbSQL.SetAndAdd( "@Dt", Dto_.email_dt, dbSQL );
			sQuery += " ,lastmodified = " + dbSQL.SetAndAdd( "@xLastModified", DateTime.Now, dbSQL );
			
			if( !fNew )
				sQuery += " Where email_id = " + dbSQL.SetAndAdd( "@xIDX", Dto_.email_id, dbSQL );
			
			return sQuery;
		}
		
		private static void AddPersistent( EmailDto dto_ )
		{
			Persistent.Add( dto_ );
			PersistentBroadcast.Broadcast( kvPersistent.email );
		}
		
		private static void DeletePersistent( EmailDto dto_ )
		{
			Persistent.Remove( dto_ );
			PersistentBroadcast.Broadcast( kvPersistent.email );
		}
		
		private static void UpdatePersistent( EmailDto dto_ )
		{
			// The updated record is removed and re-added at the end, which changes cache order. If
			// no cached record has the id, FindIndex gives -1 and RemoveAt throws, and
			// InsertOrUpdate logs that after the database update has already run.
			int idx =  Persistent.FindIndex( i => i.email_id == dto_.email_id );
			Persistent.RemoveAt( idx );
			AddPersistent( dto_ );
		}
		#endregion
		
		#region Properties
		
		public EmailDto Dto { get; set; }
		
		public List<EmailDto> lDto { get; set; } = new List<EmailDto>();
		
		#endregion
		
		#region Status
		
		// Object DataBase status
		static public DataBaseStatus Status = new DataBaseStatus();
		
		#endregion
	}
}
