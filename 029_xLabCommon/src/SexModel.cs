/*
 * Reads and writes rows of the sexstatic table as GenderDto objects, and each call opens its own
 * MySqlClientProxy. The three read methods select only rows whose sex_exclude is false, so rows
 * flagged as excluded are never returned. InsertOrUpdate builds its statement through SetQuery. No
 * method throws: errors are logged and turned into an empty result, null or false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Data carrier for one sexstatic row. Status starts as New, so a fresh object is inserted by
    /// InsertOrUpdate.
    /// </summary>
    public class GenderDto
    {
        public string sex_code { get; set; } = string.Empty;
        public string sex_desc { get; set; } = string.Empty;
        public bool sex_exclude { get; set; } = false;
        public eStatus Status { get; set; } = eStatus.New;
    }
    public class SexModel
    {
        /// <summary>
        /// Returns every non-excluded row as a ReadOnly object. An empty table and a failed query
        /// both give an empty list, so the two cases can't be told apart from the result.
        /// </summary>
        public static List<GenderDto> ReadAll()
        {
            try
            {
                List<GenderDto> ldto = new List<GenderDto>();

                using (MySqlClientProxy msc = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    *
FROM 
    `sexstatic`
WHERE
    `sex_exclude` IS FALSE";

                    DataTable dt = msc.DtQuery(sQuery);
                    foreach (DataRow dr in dt.Rows)
                    {
                        ldto.Add(new GenderDto
                        {
                            sex_code = dr.ToDbString("sex_code"),
                            sex_desc = dr.ToDbString("sex_desc"),
                            sex_exclude = dr.ToBool("sex_exclude"),
                            Status = eStatus.ReadOnly,
                        });
                    }

                    return ldto;
                }
            }
            catch (Exception e_)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GenderModel-Read", e_.Message);
                return new List<GenderDto>();
            }
        }
        /// <summary>
        /// Returns the first matching non-excluded row, or null both when none matches and when the
        /// query fails.
        /// </summary>
        public static GenderDto Read(string code_)
        {
            try
            {
                using (MySqlClientProxy msc = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    *
FROM 
    `sexstatic`
WHERE
    `sex_exclude` IS FALSE
AND
    `sex_code` = @Code";

                    // A null code is sent as an empty string, so it matches only a row whose code
                    // is empty.
                    msc.AddWithValue("@Code", code_ ?? string.Empty, eStringAfiOptions.None);
                    DataTable dt = msc.DtQuery(sQuery);
                    if (dt.Rows.Count == 0) return null;

                    DataRow dr = dt.Rows[0];
                    return new GenderDto
                    {
                        sex_code = dr.ToDbString("sex_code"),
                        sex_desc = dr.ToDbString("sex_desc"),
                        sex_exclude = dr.ToBool("sex_exclude"),
                        Status = eStatus.ReadOnly
                    };
                }
            }
            catch (Exception e_)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GenderModel-Read", e_.Message);
                return null;
            }
        }

        /// <summary>
        /// Same selection as ReadAll, but returned as the raw DataTable with all columns; on error
        /// a new table with no columns is returned.
        /// </summary>
        public static DataTable ReadGenderDt()
        {
            try
            {
                List<GenderDto> ldto = new List<GenderDto>();

                using (MySqlClientProxy msc = new MySqlClientProxy())
                {
                    string sQuery = @"
SELECT
    *
FROM 
    `sexstatic`
WHERE
    `sex_exclude` IS FALSE";

                    return msc.DtQuery(sQuery);
                }
            }
            catch (Exception e_)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GenderModel-Read", e_.Message);
                return new DataTable();
            }
        }

        /// <summary>
        /// Only New and Modified objects are written; Deleted and ReadOnly objects are skipped and
        /// true is returned. Status becomes ReadOnly after an insert but is left unchanged after an
        /// update.
        /// </summary>
        public static bool InsertOrUpdate(GenderDto Dto_)
        {
            try
            {
                using (MySqlClientProxy msc = new MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case (eStatus.New):
                            // A failed insert is turned into an exception so that it is logged and
                            // the method returns false.
                            if (msc.Insert(SetQuery(Dto_, msc, "Insert Into sexstatic ", true)) == -1)
                                throw new Exception("Failed to Insert: sexstatic");
                            Dto_.Status = eStatus.ReadOnly;
                            break;
                        case (eStatus.Modified):
                            if (msc.Update(SetQuery(Dto_, msc, "Update sexstatic ", false)) == false)
                                throw new Exception("Failed to Update: sexstatic");
                            break;
                    }
                    return true;
                }
            }
            catch (Exception e_)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "GenderModel-Read", e_.Message);
                return false;
            }
        }
        /// <summary>
        /// The Where clause matches on the same sex_code value that is set. An update can therefore
        /// change sex_desc and sex_exclude but cannot move a row to a different code. Parameters
        /// are not cleared here; the method relies on the fresh proxy that InsertOrUpdate creates.
        /// </summary>
        private static string SetQuery(GenderDto Dto_, MySqlClientProxy dbSQL, string qString_, bool fNew)
        {
            qString_ += " Set sex_code = " + dbSQL.SetAndAdd("@Code", Dto_.sex_code, dbSQL, eStringAfiOptions.None);
            qString_ += " ,sex_desc =  " + dbSQL.SetAndAdd("@Desc", Dto_.sex_desc, dbSQL, eStringAfiOptions.None);
            qString_ += " ,sex_exclude =  " + dbSQL.SetAndAdd("@Exclude", Dto_.sex_exclude, dbSQL, eStringAfiOptions.None);

            if (!fNew) qString_ += " Where sex_code = " + dbSQL.SetAndAdd("@IDX", Dto_.sex_code, dbSQL, eStringAfiOptions.None);
            return qString_;
        }
    }
}
