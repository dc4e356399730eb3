/*
 * Reads and writes order cancellation history rows in the ordercancelhistory table. ReadBySid runs
 * a select on cancel_sid and passes the DataTable to Init, which turns each row into an
 * OrderCancelDto marked Loaded. InsertOrUpdate acts on a single DTO by its Status: insert and
 * update build a parameterized SET clause through SetQuery, and delete removes the row by idx. A
 * successful write sets the DTO back to Loaded. Failures are logged and reported as false, or as
 * an empty list when reading.
 */
using MySqlClient;
using static xLab.Common.QSCommonEnv;
using System;
using System.Collections.Generic;
using System.Data;
using static xLabShared.xLogger;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// OrderCancelModelExtensions
    /// </summary>
    public static class OrderCancelModelExtensions
    {
        /// <summary>
        /// Appends one Loaded entry per row to lDto without clearing it, so calling Init twice on
        /// the same model duplicates entries. The id comes from column idx.
        /// </summary>
        public static void Init(this OrderCancelModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                model_.lDto.Add(new OrderCancelDto()
                {
                    idx = row.ToInt("idx"),
                    cancel_timestamp = row.DbToDateTime("cancel_timestamp"),
                    cancel_by = row.ToInt("cancel_by"),
                    cancel_reason = row.ToDbString("cancel_reason"),
                    cancel_orderid = row.ToInt("cancel_orderid"),
                    cancel_sid = row.ToInt("cancel_sid"),
                    Status = eStatus.Loaded

                });
            }
        }
    }
    public class OrderCancelModel
	{
        public OrderCancelDto Dto { get; set; }
        /// <summary>
        /// Filled only by Init, which appends to it and never clears it.
        /// </summary>
        public List<OrderCancelDto> lDto { get; set; } = new List<OrderCancelDto>();

        public static List<OrderCancelDto> ReadBySid(int? sid_)
        {
            // A null sid_ makes .Value throw inside the try, so the caller gets an empty list
            // rather than an exception.
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    string qry = $@"Select *
From ordercancelhistory
Where cancel_sid = {sid_.Value}
";

                    // A fresh model is used for each call, so the returned list holds only this
                    // query's rows and is never merged with earlier reads.
                    var model = new OrderCancelModel();
                    DataTable dt = dbSQL.DtQuery(qry);
                    model.Init(dt);
                    return model.lDto;

                }
            }
            catch (Exception ex)
            {
                xLog.logEvnt(ErrorType.Database, "SampleModel-Read", ex.Message);
                return new List<OrderCancelDto>();
            }

        }

        public static bool InsertOrUpdate(OrderCancelDto dto_)
        {
            try
            {
                using (MySqlClientProxy dbSQL = new MySqlClientProxy())
                {
                    // A Status with no case here, such as Loaded, writes nothing and falls through
                    // to return true.
                    switch (dto_.Status)
                    {
                        case eStatus.Insert:
                            // Insert returns the new row id, which becomes idx. A result of 0 or
                            // less counts as failure, and the DTO keeps Insert status, so a later
                            // call tries the insert again.
                            dto_.idx = dbSQL.Insert(SetQuery(dto_, dbSQL, "Insert Into ordercancelhistory ", true));
                            if (dto_.idx > 0)
                                dto_.Status = eStatus.Loaded;
                            else
                                return false;
                            break;

                        case eStatus.Update:
                          
                            if (dbSQL.Update(SetQuery(dto_, dbSQL, "Update ordercancelhistory ", false)))
                                dto_.Status = eStatus.Loaded;
                            else
                                return false;
                            break;

                        // Delete does not change Status, and it reports true whenever no exception
                        // is raised.
                        case eStatus.Delete:
                            dbSQL.Delete($@"
Delete From ordercancelhistory 
Where idx = {dto_.idx}");
                            break;
                    }
                }
                    return true;

            }
            catch (Exception ex)
            {
                xLog.logEvnt(
                    ErrorType.Database
                    , "OrderCancel-InsertOrUpdate"
                    , ex.Message);
                return false;

            }
        }

        /// <summary>
        /// Clears the proxy's parameters first, so that values from an earlier statement on the
        /// same connection are not carried over. It then appends one "column = value" pair per
        /// field, in the same SET form for both INSERT and UPDATE. Only an update (fNew false) gets
        /// the Where idx filter. Without that filter an update would rewrite every row.
        /// </summary>
        private static string SetQuery(OrderCancelDto Dto, MySqlClientProxy dbSQL, string sQuery, bool fNew)
        {
            dbSQL.ClearParameters();

            sQuery += " Set cancel_timestamp = " + dbSQL.SetAndAdd("@DTS", Dto.cancel_timestamp, dbSQL);
            sQuery += " ,cancel_by = " + dbSQL.SetAndAdd("@By", Dto.cancel_by, dbSQL);
            sQuery += " ,cancel_reason = " + dbSQL.SetAndAdd("@Reason", Dto.cancel_reason, dbSQL);
            sQuery += " ,cancel_orderid = " + dbSQL.SetAndAdd("@OrderId", Dto.cancel_orderid, dbSQL);
            sQuery += " ,cancel_sid = " + dbSQL.SetAndAdd("@Sid", Dto.cancel_sid, dbSQL);

            if (!fNew)
                sQuery += " Where idx = " + dbSQL.SetAndAdd("@Idx", Dto.idx, dbSQL);


            return sQuery;
        }
    }
}
