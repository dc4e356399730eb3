/*
 * Loads and saves the links between orders and ICD codes in the xordtoicd table. FromOrder selects
 * one order's links, left-joined to icd, and Init maps each row into a Loaded OrderIcdDto with a
 * nested IcdDto for the code and its description. InsertOrUpdate walks a list and inserts, updates
 * or deletes each entry by its Status, and SetQuery supplies the parameterized SET clause. Neither
 * method throws. Both reset the static Status at the start and set it to Error on an exception, so
 * a caller checks Status right after the call.
 */
using System;
using System.Collections.Generic;
using System.Data;

using static xLab.Common.QSCommonEnv;
using static xLabShared.xLogger;
using MySqlClient;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    using xLab.Types;

    public static class OrderIcdModelExtensions
    {
        /// <summary>
        /// Returns the same model so the call can be chained. Like the cancel model's Init, it
        /// appends to lDto without clearing it.
        /// </summary>
        public static OrderIcdModel Init(this OrderIcdModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                model_.lDto.Add(new OrderIcdDto()

                {
                    x_idx = row.ToInt("x_idx"),
                    x_oid = row.ToInt("x_oid"),
                    x_icd = row.ToDbString("x_icd"),
                    icd = new IcdDto()
                    {
                        icd_code = row.ToDbString("icd_code"),
                        icd_desc = row.ToDbString("icd_desc")
                    },
                    Status = eStatus.Loaded
                });

            }
            return model_;
        }
    }
    public class OrderIcdModel
    {
        public OrderIcdDto Dto { get; set; }

        public static OrderIcdModel Create()
        {
			return new OrderIcdModel();
        }

        public List<OrderIcdDto> lDto { get; set; } = new List<OrderIcdDto>();

        public static List<OrderIcdDto> FromOrder(OrderDto dtoOrder)
        {
            try
            {
                // Resets the shared status so that an error from an earlier call does not show up
                // as this call's result.
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    OrderIcdModel model = new OrderIcdModel();
                    // The LEFT JOIN keeps links whose x_icd has no match in icd. Those rows get an
                    // IcdDto built from null code and description columns.
                    DataTable dt = dbSQL.DtQuery(
                        $@"SELECT * 
                    FROM xordtoicd
                    LEFT JOIN icd ON icd_code = x_icd
                    WHERE x_oid = {dtoOrder.o_id}");
                    model.Init(dt);
                    return model.lDto;

                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(
                    ErrorType.Database
                    , "OrderIcdModel-FromOrder"
                    , ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OrderIcdModel-FromOrder, " + ex.Message;
                return new List<OrderIcdDto>();
            }
        }


        /// <summary>
        /// Reports nothing back apart from the Status field. An exception stops the loop, and later
        /// entries keep their pending Status.
        /// </summary>
        public static void InsertOrUpdate(List<OrderIcdDto> dtoList)
        {
            try
            {
                Status = new DataBaseStatus();
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    foreach (OrderIcdDto Dto in dtoList)
                    {
                        // SetQuery adds its parameters without clearing them, so they are cleared
                        // once per entry here. Without this, the second entry would add @Oid, @Icd
                        // and @IDX a second time.
                        dbSQL.ClearParameters();
                        switch (Dto.Status)
                        {
                            case eStatus.Insert:
                                // The new id is copied back to x_idx on success, and a failed
                                // write leaves the entry pending with no error reported.
                                var newId = dbSQL.Insert(SetQuery(Dto, dbSQL, "Insert Into xordtoicd ", true));
                                if (newId > 0)
                                {
                                    Dto.x_idx = (int)newId;
                                    Dto.Status = eStatus.Loaded;
                                }

                                break;

                            case eStatus.Update:

                                // A failed update leaves the entry at Update, with no error set in
                                // Status.
                                if (dbSQL.Update(SetQuery(Dto, dbSQL, "Update xordtoicd ", false)))
                                    Dto.Status = eStatus.Loaded;
                                break;

                            case eStatus.Delete:
                                // The deleted entry keeps Delete status and stays in the caller's
                                // list.
                                dbSQL.Delete($"Delete From xordtoicd Where x_idx={Dto.x_idx}");
                                break;

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                xLog.logEvnt(
                    ErrorType.Database
                    , "OrderIcdModel-InsertOrUpdate"
                    , ex.Message);
                Status.Status = eDbStatus.Error;
                Status.Message = "OrderIcdModel-InsertOrUpdate, " + ex.Message;
            }
        }

        private static string SetQuery(OrderIcdDto Dvo, MySqlClientProxy dbSQL, string query, bool fNew)
        {
            query +=
           " Set x_oid = @Oid," +
           " x_icd = @Icd";

            if (!fNew)
                query += " Where x_idx = @IDX";

            dbSQL.AddWithValue("@Oid", Dvo.x_oid);
            dbSQL.AddWithValue("@Icd", Dvo.x_icd);
            dbSQL.AddWithValue("@IDX", Dvo.x_idx);
            return query;
        }
        /// <summary>
        /// One static instance shared by FromOrder and InsertOrUpdate; each call replaces it at its
        /// start.
        /// </summary>
        public static DataBaseStatus Status = new DataBaseStatus();
    }
}
