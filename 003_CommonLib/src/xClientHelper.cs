/*
 * Loads and saves xclient rows, converting each DataRow to an xClient in setxClientClass. Each
 * public method creates its own MySQLHelper and disconnects it in finally, and failures are logged
 * rather than thrown. Lookups by code or guid put the escaped value into the SQL text and return
 * the first matching row or null. writexClient uses named parameters and picks insert or update
 * from the record's status.
 */
using System;
using System.Collections.Generic;
using System.Data;
using xLabShared;
using xLab.Enums;

namespace CommonLib
{
    public class xClientHelper
    {
        xLabShared.xLogger logger = xLabShared.xLogger.Instance;

        /// <summary>
        /// Returns the number of xclient rows, or -1 if anything fails, so an error can be told
        /// apart from an empty table.
        /// </summary>
        public int getxClientCount()
        {
            MySQLHelper dbSQL = null;
            string query = string.Empty;
            int iReturn = 0;
            try
            {
                dbSQL = new MySQLHelper();
                
                query = "Select Count(*) from xclient";
                iReturn = dbSQL.getScalarInt(query);
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.DataOperation, "xclient", ex.Message.ToString());
                iReturn = -1;
            }
            finally
            {
                if (dbSQL != null)
                {
                    dbSQL.Disconnect();
                }
            }
            return iReturn;
        }

        public xClient readxClientByCode(string code)
        {
            xClient localxClient = null;
            MySQLHelper dbSQL = null;
            string query = string.Empty;
            var dt = new DataTable();

            try
            {
                dbSQL = new MySQLHelper();

                // A null code is searched as an empty string; EscapeString escapes quotes and
                // backslashes in the value before it is placed between the single quotes.
                query = string.Format("Select * from xclient Where xclient_code='{0}'",
                                      MySql.Data.MySqlClient.MySqlHelper.EscapeString(code ?? string.Empty));
                dt = dbSQL.dtQuery(query);
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.DataOperation, "xclient", ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null)
                {
                    dbSQL.Disconnect();
                }
            }
            // The DataTable is read after the connection is closed. If anything in the try threw,
            // dt is still the empty table made above, so an error and no match both return null;
            // with several matches the first row returned is used.
            if (dt.Rows.Count == 0)
            {
                return localxClient;
            }
            return setxClientClass(dt.Rows[0]);
        }

        /// <summary>
        /// Same lookup as readxClientByCode, matched on xclient_guid.
        /// </summary>
        public xClient readxClient(string guid)
        {
            xClient localxClient = null;
            MySQLHelper dbSQL = null;
            string query = string.Empty;
            var dt = new DataTable();

            try
            {
                dbSQL = new MySQLHelper();

                
                query = string.Format("Select * from xclient Where xclient_guid ='{0}'",
                                      MySql.Data.MySqlClient.MySqlHelper.EscapeString(guid ?? string.Empty));
                dt = dbSQL.dtQuery(query);
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.DataOperation, "xclient", ex.Message.ToString());
            }
            finally
            {
                if (dbSQL != null)
                {
                    dbSQL.Disconnect();
                }
            }
            if (dt.Rows.Count == 0)
            {
                return localxClient;
            }
            return setxClientClass(dt.Rows[0]);
        }

        /// <summary>
        /// Returns every row as an xClient; if a failure occurs partway, the rows converted before
        /// it are returned.
        /// </summary>
        public List<xClient> readxClient()
        {
            List<xClient> xclients = new List<xClient>();
            MySQLHelper dbSQL = null;
            var dt = new DataTable();
            try
            {
                dbSQL = new MySQLHelper();
                string query = "Select * from xClient";
                dt = dbSQL.dtQuery(query);

                foreach(DataRow dr in dt.Rows)
                {
                    xclients.Add(setxClientClass(dr));
                }
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.DataOperation, "xclient", ex.Message.ToString());
            }

            finally
            {
                if (dbSQL != null)
                {
                    dbSQL.Disconnect();
                }
            }
            return xclients;
        }

        /// <summary>
        /// Inserts a neverSaved record and updates an updated one; for any other status, such as
        /// cleanStatus, nothing is sent and true is returned. On success status becomes
        /// cleanStatus; on failure it is left as it was, so a later call repeats the same
        /// statement.
        /// </summary>
        public bool writexClient(xClient thisxClient)
        {
            MySQLHelper dbSQL = null;
            string query = string.Empty;
            bool success = true;

            try
            {
                dbSQL = new MySQLHelper();
                switch (thisxClient.status)
                {
                    case eStatus.neverSaved:
                        query = "Insert Into xclient ";
                        query = setupxClientQuery(query, true);
                        setupxClientParameters(thisxClient, dbSQL);
                        // A result other than -1 is taken as the new row's id and stored on the
                        // record.
                        int index = dbSQL.InsertQuery(query);
                        if (index != -1)
                        {
                            thisxClient.xclient_id.Set(index);
                            thisxClient.status = eStatus.cleanStatus;
                        }
                        else
                        {
                            success = false;
                        }
                        break;
                    case eStatus.updated:
                        query = "Update xclient ";
                        query = setupxClientQuery(query, false);
                        setupxClientParameters(thisxClient, dbSQL);
                        if (!dbSQL.NonQuery(query))
                        {
                            success = false;
                        }
                        else
                        {
                            thisxClient.status = eStatus.cleanStatus;
                        }
                        break;
                }
            }
            catch (System.Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.DataOperation, "xclient", ex.Message.ToString());
                success = false;
            }
            finally
            {
                if (dbSQL != null)
                {
                    dbSQL.Disconnect();
                }
            }
            return success;
        }

        private string setupxClientQuery(string query, bool newflag)
        {
            query = string.Format("{0} Set xclient_guid = @xGUID,", query);
            query = string.Format("{0} xclient_name = @xName,", query);
            query = string.Format("{0} xclient_code = @xCode,", query);
            query = string.Format("{0} xclient_dtcreated = @xDTcreated,", query);
            query = string.Format("{0} xclient_labelprinter = @xLabelPrinter,", query);
            query = string.Format("{0} xclient_flags = @xFlags,", query);
            query = string.Format("{0} xclient_printer = @xPrinter", query);
            if (!newflag)
            {
                query = string.Format("{0} Where xClient_id = @xIDX", query);
            }
            return query;
        }

        private void setupxClientParameters(xClient thisxClient, MySQLHelper dbSQL)
        {
            clearParameters(dbSQL);
            dbSQL.command.Parameters.AddWithValue("@xGUID", thisxClient.xclient_guid.Get());
            dbSQL.command.Parameters.AddWithValue("@xName", thisxClient.xclient_name.Get());
            dbSQL.command.Parameters.AddWithValue("@xCode", thisxClient.xclient_code.Get());
            dbSQL.command.Parameters.AddWithValue("@xDTcreated", thisxClient.xclient_dtcreated.Get());
            dbSQL.command.Parameters.AddWithValue("@xLabelPrinter", thisxClient.xclient_labelprinter.Get());
            dbSQL.command.Parameters.AddWithValue("@xFlags", thisxClient.xclient_flags.Get());
            dbSQL.command.Parameters.AddWithValue("@xPrinter", thisxClient.xclient_printer.Get());
            dbSQL.command.Parameters.AddWithValue("@xIDX", thisxClient.xclient_id.Get());
        }

        /// <summary>
        /// Column names must match the xclient table; the record is marked cleanStatus because it
        /// mirrors the stored row.
        /// </summary>
        private xClient setxClientClass(System.Data.DataRow dr)
        {
            xClient thisxClient = new xClient();

            thisxClient.xclient_id.Set(dr["xclient_id"]);
            thisxClient.xclient_guid.Set(dr["xclient_guid"]);
            thisxClient.xclient_name.Set(dr["xclient_name"]);
            thisxClient.xclient_code.Set(dr["xclient_code"]);
            thisxClient.xclient_dtcreated.Set(dr["xclient_dtcreated"]);
            thisxClient.xclient_labelprinter.Set(dr["xclient_labelprinter"]);
            thisxClient.xclient_printer.Set(dr["xclient_printer"]);
            thisxClient.xclient_flags.Set(dr["xclient_flags"]);
            thisxClient.status = eStatus.cleanStatus;
            return thisxClient;
        }

        /// <summary>
        /// As in VersionsHelper, the count is read once because the collection shrinks, so removing
        /// index 0 that many times empties it.
        /// </summary>
        void clearParameters(MySQLHelper dbSQL)
        {
            int parameterCount = dbSQL.command.Parameters.Count;
            for (int i = 0; i < parameterCount; i++)
            {
                dbSQL.command.Parameters.RemoveAt(0);
            }
        }
    }
}
