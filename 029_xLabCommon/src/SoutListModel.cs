/*
 * Extension methods that load, create and write soutlist rows for a SoutListModel, either one at a
 * time through its Dto or in bulk through its lDto list. The SQL text for inserts and updates
 * comes from SoutListModel.InitQuery, and each method opens its own MySqlClientProxy. The
 * single-row methods return nothing and pass on no result. Write marks each list entry ReadOnly
 * only when its database call succeeded.
 */
using System;
using System.Data;
using MySqlClient;
using xLab.Types;
using xLab.Enums;
using prineTia.Framework;


namespace xLab.Common
{
    /// <summary>
    /// Adds no members to SoutlistTypeDto; it is the element type of lDto.
    /// </summary>
    public class SoutListDto: SoutlistTypeDto
    {
        public SoutListDto()
        {

        }

    }
    public static class SoutListModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it first and skips rows whose so_idx is null. The two
        /// int columns are cast to OutType and OutRptType.
        /// </summary>
        public static void Init(this SoutListModel model_, DataTable dt_)
        {
            foreach (DataRow dr_ in dt_.Rows)
            {
                if (dr_.ToInt("so_idx") == null)
                {
                    continue;
                }
                model_.lDto.Add(new SoutListDto
                {
                    so_idx = dr_.ToInt("so_idx"),
                    so_sid = dr_.ToInt("so_sid"),
                    so_devid = dr_.ToInt("so_devid"),
                    so_dt = dr_.DbToDateTime("so_dt"),
                    so_outtype = (OutType)dr_.ToInt("so_outtype"),
                    so_rpttype = (OutRptType)dr_.ToInt("so_rpttype"),
                    Status = eStatus.ReadOnly,
                });
            }
        }
        /// <summary>
        /// Replaces model_.Dto and inserts it at once, with so_dt at DateTime.MinValue and report
        /// type None. The key returned by Insert is not stored back into Dto.
        /// </summary>
        public static void AddNew(this SoutListModel model_,int? sid_,OutType type_, int? dev_)
        {
            model_.Dto = new SoutListDto
            {
                so_sid = sid_,
                so_devid = dev_,
                so_dt = DateTime.MinValue,
                so_outtype = type_,
                so_rpttype = OutRptType.None
            };
            model_.Insert();
        }
        public static void Update(this SoutListModel model_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                dbSQL.Update(SoutListModel.InitQuery(model_.Dto, dbSQL, "Update soutlist ", false));
            }
        }
        public static void Insert(this SoutListModel model_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                dbSQL.Insert(SoutListModel.InitQuery(model_.Dto, dbSQL, "Insert Into soutlist ", true));
            }
        }
        public static void Delete(this SoutListModel model_)
        {
            string sql;
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                sql = "Delete From soutlist Where so_idx = @IDX";
                dbSQL.AddWithValue("@IDX", model_.Dto.so_idx, eStringAfiOptions.UseNull);
                dbSQL.Delete(sql);
            }
        }
        /// <summary>
        /// Uses plain =, so by SQL rules a null devid matches no rows, whereas Write compares with
        /// the null-safe &lt;=&gt;.
        /// </summary>
        public static void Delete(this SoutListModel model_, int? devid, int sid)
        {
            string sql;
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                sql = "Delete From soutlist Where so_devid = @Devid AND so_sid = @SID;";

                dbSQL.AddWithValue("@Devid", devid, eStringAfiOptions.UseNull);
                dbSQL.AddWithValue("@SID", sid, eStringAfiOptions.UseNull);
                dbSQL.Delete(sql);
            }
        }
        /// <summary>
        /// Removes every soutlist row for the sid, whatever its device.
        /// </summary>
        public static void Delete(this SoutListModel model_, int sid)
        {
            string sql;
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                sql = "Delete From soutlist Where so_sid = @SID;";

                dbSQL.AddWithValue("@SID", sid, eStringAfiOptions.UseNull);
                dbSQL.Delete(sql);
            }
        }
        /// <summary>
        /// Does the same as Insert.
        /// </summary>
        public static void InsertSoutlist(this SoutListModel model_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                dbSQL.Insert(SoutListModel.InitQuery(model_.Dto, dbSQL, "Insert Into soutlist ", true));
            }
        }

        public static void Write(this SoutListModel model_)
        {
            using (MySqlClientProxy msc = new MySqlClientProxy())
            {
                foreach (SoutListDto dto_ in model_.lDto)
                {
                    string sQuery = string.Empty;
                    switch (dto_.Status)
                    {
                        case (eStatus.New):
                            if ((msc.Insert(SoutListModel.InitQuery(dto_, msc, "Insert Into soutlist ", true))) >= 0)
                                dto_.Status = eStatus.ReadOnly;
                            break;
                        case (eStatus.Modified):
                            if (msc.Update(SoutListModel.InitQuery(dto_, msc, "Update soutlist ", false)) == true)
                                dto_.Status = eStatus.ReadOnly;
                            break;
                        case (eStatus.Deleted):
                            // Deletes by so_sid and so_devid, not by so_idx, so every row sharing
                            // both values is removed; <=> makes NULL equal NULL. The entry stays
                            // in lDto with Status Deleted.
                            msc.Delete("Delete From soutlist Where so_sid <=> " + msc.SetAndAdd("@SID", dto_.so_sid, msc) + " And so_devid <=> " + msc.SetAndAdd("@Devid", dto_.so_devid, msc));
                            break;
                    }
                }
            }
        }

    }
}
