/*
 * Loads the rows of the functions table into a list of Function objects, and saves one Function
 * back by inserting it when it has no func_id or updating it by func_id when it has one. Each
 * public call opens its own MySQLHelper and disconnects it in a finally block, so no connection
 * outlives the call. Errors are logged, not thrown: readFunctions returns null and writeFunction
 * returns false. Writes first build the SQL text with setFuncQuery, then bind the values with
 * setFuncParameters on the same helper's command.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;

using C1.Win.C1FlexGrid;

using xLabShared;


namespace CommonLib
{
    public class FunctionHelper
    {
        xLogger logger = xLogger.Instance;

        /// <summary>
        /// Returns null when the query throws, but an empty list when the table has no rows, so
        /// callers can tell a failure from no data.
        /// </summary>
        public ABList<Function> readFunctions()
        {
            bool ErrorFlag = false;
            ABList<Function> fList = new ABList<Function>();
            MySQLHelper dbSQL = null;
            DataTable dt = new DataTable();

            try
            {
                dbSQL = new MySQLHelper();

                string query = "Select * from functions";
                dt = dbSQL.dtQuery(query);

            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.error, "FunctionHelper", ex.Message.ToString());
                ErrorFlag = true;
            }
            finally
            {
                if (dbSQL != null)
                    dbSQL.Disconnect();
            }

            // Rows are only converted after the connection is closed, since the DataTable already
            // holds the results.
            if (ErrorFlag)
                return null;

            foreach (DataRow thisRow in dt.Rows)
            {
                Function newF = new Function();
                newF.func_id.Set(thisRow["func_id"]);
                newF.func_key.Set(thisRow["func_key"]);
                newF.func_description.Set(thisRow["func_description"]);
                newF.func_tooltip.Set(thisRow["func_tooltip"]);

                fList.Add(newF);
            }
            // return list
            return fList;
        }

        /// <summary>
        /// On a successful insert, the value returned by InsertQuery is stored as the new func_id,
        /// so saving the same object again runs an update.
        /// </summary>
        public bool writeFunction(Function thisFunc)
        {
            string query = string.Empty;
            bool NonQResult = true;
            MySQLHelper dbSQL = null;

            try
            {
                dbSQL = new MySQLHelper();

                // check if this is a new entry, or updating a previous one.
                if (thisFunc.func_id.Get() == null)
                {
                    query = "Insert Into functions ";
                    query = setFuncQuery(query, true);
                    setFuncParameters(thisFunc, dbSQL);


                    int result = dbSQL.InsertQuery(query);
                    // if successful, then update func_id
                    if (result != -1)
                        thisFunc.func_id.Set(result);
                    else
                        NonQResult = false;
                }
                else
                {
                    query = "Update functions ";
                    query = setFuncQuery(query, false);
                    setFuncParameters(thisFunc, dbSQL);
                    NonQResult = dbSQL.NonQuery(query);
                }
            }
            catch (Exception ex)
            {
                logger.logEvnt(xLogger.ErrorType.error, "RaceHelper", ex.Message.ToString());
                NonQResult = false;
            }
            finally
            {
                if (dbSQL != null)
                    dbSQL.Disconnect(); 
            }
            return NonQResult;
        }

        private string setFuncQuery(string query, bool newflag)
        {
            query = String.Format("{0} Set func_key=@Fkey,", query);
            query = String.Format("{0} func_description=@Fdesc,", query);
            query = String.Format("{0} func_tooltip=@Ftooltip", query);
            if (!newflag)
                query = String.Format("{0} Where func_id=@ID", query);
            return query;
        }

        /// <summary>
        /// Parameter names must match the placeholders written by setFuncQuery.
        /// </summary>
        private void setFuncParameters(Function thisFunc, MySQLHelper dbSQL)
        {
            clearParameters(dbSQL);

            dbSQL.command.Parameters.AddWithValue("@Fkey", thisFunc.func_key.Get());
            dbSQL.command.Parameters.AddWithValue("@Fdesc", thisFunc.func_description.Get());
            string test = thisFunc.func_tooltip.Get();
            dbSQL.command.Parameters.AddWithValue("@Ftooltip", thisFunc.func_tooltip.Get());

            // @ID is bound for inserts too, where the query text does not use it.
            dbSQL.command.Parameters.AddWithValue("@ID", thisFunc.func_id.Get());
        }

        /// <summary>
        /// Count is read once before the loop and index 0 is removed that many times, so the
        /// shrinking collection does not cut the loop short.
        /// </summary>
        private void clearParameters(MySQLHelper dbSQL)
        {
            int total = dbSQL.command.Parameters.Count;
            for (int x = 0; x < total; x++)
                dbSQL.command.Parameters.RemoveAt(0);
        }
    }

    public class Function
    {
        public NullableInt32Container func_id = new NullableInt32Container();
        public StringContainer func_key = new StringContainer();
        public StringContainer func_description = new StringContainer();
        public StringContainer func_tooltip = new StringContainer();
    }
}
