/*
 * Static wrappers that run one statement each on a new MySqlClientProxy, disposed when the call
 * ends, and turn any exception into a fallback instead of throwing: an empty DataTable, -1, false,
 * or nothing for Delete. Only CheckQuery passes the error message back, so other callers can't
 * tell a failure from an empty result.
 */
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using MySqlClient;

namespace xLab.Common
{
    /// <summary>
    /// One name and value for a query parameter; DtQuery hands each pair to SetAndAdd in list
    /// order.
    /// </summary>
    public class Parameters
    {
        public string parameter { get; set; }
        public object value { get; set; }
    }
    public class GenericQueryModel
    {
        /// <summary>
        /// A null params_ throws inside the try, so it also yields an empty table.
        /// </summary>
        public static DataTable DtQuery(string sql_, List<Parameters> params_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    dbSql.ClearParameters();

                    foreach(var ele in params_)
                    {
                        dbSql.SetAndAdd(ele.parameter, ele.value, dbSql);
                    }
                    return dbSql.DtQuery(sql_);
                }
            }
            catch (Exception)
            {
                return new DataTable();
            }
        }
        public static DataTable DtQuery(string sql_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    return dbSql.DtQuery(sql_);
                }
            }
            catch (Exception)
            {
                return new DataTable();
            }
        }
        /// <summary>Runs the query; an error is reported in the response instead of thrown.</summary>
        public static QueryResponse CheckQuery(string sql_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    return new QueryResponse { Result = dbSql.DtQuery(sql_) };
                }
            }
            catch (Exception ex)
            {
                return new QueryResponse { HasError = true, Error = ex.Message };
            }
        }
        public static Int32 ScalarIntQuery(string sql_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    return dbSql.GetScalarInt(sql_);
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
        public static bool Update(string sql_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    return dbSql.Update(sql_);
                }
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Returns the key Insert reports, or -1 after an exception.
        /// </summary>
        public static Int32 Insert(string sql_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    return dbSql.Insert(sql_);
                }
            }
            catch (Exception)
            {
                return -1;
            }
        }
        /// <summary>
        /// Both the result of Delete and any exception are discarded, so callers get no sign of
        /// failure.
        /// </summary>
        public static void Delete(string sql_)
        {
            try
            {
                using (var dbSql = new MySqlClientProxy())
                {
                    dbSql.Delete(sql_);
                }
            }
            catch (Exception)
            {
                // prevent unhandled crash.
            }
        }
    }
}
