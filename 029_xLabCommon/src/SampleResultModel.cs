/*
 * Maps rows of the results table to SampleResultDtoType objects and writes them back. Both Init
 * extensions read the same columns, mark the DTO eOK and cast r_type to ResultTypes; one appends
 * every row of a table to lDto, and the other returns a single DTO from one row. Write walks lDto
 * on one connection and inserts, updates or deletes each entry by its Status. SetQuery supplies
 * the shared SET clause and binds its parameters.
 */
using System;
using System.Data;
using System.Collections.Generic;

using xLab.Enums;
using prineTia.Framework;

using xLab.Types;
using MySqlClient;

namespace xLab.Common
{
    public static class SampleResultModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it and returns model_, so calls can chain, as in
        /// SampleResultsModel.Create().Init(dt).
        /// </summary>
        public static SampleResultsModel Init(this SampleResultsModel model_, System.Data.DataTable dt_)
        {
            foreach (DataRow dr_ in dt_.Rows)
            {
                model_.lDto.Add(new SampleResultDtoType()
                {
                    r_id = dr_.ToInt("r_id"),
                    r_rsid = dr_.ToInt("r_rsid"),
                    r_status = dr_.ToDbString("r_status"),
                    r_resultinfrom = dr_.ToDbString("r_resultinfrom"),
                    r_resultinby = dr_.ToInt("r_resultinby"),
                    r_dtresultin = dr_.DbToDateTime("r_dtresultin"),
                    r_dtverified = dr_.DbToDateTime("r_dtverified"),
                    r_verifiedby = dr_.ToInt("r_verifiedby"),
                    r_units = dr_.ToDbString("r_units"),
                    r_refflag = dr_.ToDbString("r_refflag"),
                    r_range = dr_.ToDbString("r_range"),
                    r_deltaflag = dr_.ToDbString("r_deltaflag"),
                    r_deltarange = dr_.ToDbString("r_deltarange"),
                    r_fltres = dr_.toFloat("r_fltres"),
                    r_raw = dr_.ToDbString("r_raw"),
                    r_sid = dr_.ToInt("r_sid"),
                    r_ctests = dr_.ToInt("r_ctests"),
                    r_comment = dr_.ToDbString("r_comment"),
                    r_type = (ResultTypes)dr_.ToInt("r_type"),
                    r_ancil = dr_.ToInt("r_ancil"),
                    Status = eStatus.eOK
                }
                );

            }
            return model_;
        }
        /// <summary>
        /// Does not add anything to model_.lDto; model_ only selects this overload. Its column list
        /// has to stay in step with the table overload and with SetQuery.
        /// </summary>
        public static SampleResultDtoType Init(this SampleResultsModel model_, System.Data.DataRow dr_)
        {
            return new SampleResultDtoType()
            {
                r_id = dr_.ToInt("r_id"),
                r_rsid = dr_.ToInt("r_rsid"),
                r_status = dr_.ToDbString("r_status"),
                r_resultinfrom = dr_.ToDbString("r_resultinfrom"),
                r_resultinby = dr_.ToInt("r_resultinby"),
                r_dtresultin = dr_.DbToDateTime("r_dtresultin"),
                r_dtverified = dr_.DbToDateTime("r_dtverified"),
                r_verifiedby = dr_.ToInt("r_verifiedby"),
                r_units = dr_.ToDbString("r_units"),
                r_refflag = dr_.ToDbString("r_refflag"),
                r_range = dr_.ToDbString("r_range"),
                r_deltaflag = dr_.ToDbString("r_deltaflag"),
                r_deltarange = dr_.ToDbString("r_deltarange"),
                r_fltres = dr_.toFloat("r_fltres"),
                r_raw = dr_.ToDbString("r_raw"),
                r_sid = dr_.ToInt("r_sid"),
                r_ctests = dr_.ToInt("r_ctests"),
                r_comment = dr_.ToDbString("r_comment"),
                r_type = (ResultTypes)dr_.ToInt("r_type"),
                r_ancil = dr_.ToInt("r_ancil"),
                Status = eStatus.eOK
            };
        }


        //  Write(this SampleResultsModel model_)
        public static void Write(this SampleResultsModel model_)
        {
            // One proxy serves every entry. No transaction is opened here and nothing is caught,
            // so an exception part way through leaves earlier entries written and propagates to
            // the caller.
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                foreach (SampleResultDtoType Dto in model_.lDto)
                {
                    switch (Dto.Status)
                    {
                        case eStatus.eNew:
                            // A positive id from Insert counts as success and turns the entry eOK;
                            // a failed insert leaves it eNew.
                            if (dbSQL.Insert(SampleResultsModel.SetQuery(Dto, dbSQL, "Insert Into results ", true)) > 0)
                                Dto.Status = eStatus.eOK;
                            break;

                        case eStatus.eModified:
                            if (dbSQL.Update(SampleResultsModel.SetQuery(Dto, dbSQL, "Update results ", false)))
                                Dto.Status = eStatus.eOK;
                            break;

                        // The entry keeps its eDeleted status whatever Delete returns. Entries
                        // that are eOK match no case and are skipped.
                        case eStatus.eDeleted:
                            dbSQL.Delete($"Delete From results Where r_id={Dto.r_id}");
                            break;
                    }
                }
            }
        }
    }

    public class SampleResultsModel
    {
        public SampleResultDtoType Dto { get; set; }
        public List<SampleResultDtoType> lDto { get; set; } = new List<SampleResultDtoType>();
        public static DataBaseStatus Status = new DataBaseStatus();

        public static SampleResultsModel Create() => new SampleResultsModel();


        #region File
        internal static string SetQuery(SampleResultDtoType Dto, MySqlClientProxy dbSQL, string query, bool fNew)
        {

            query += " Set r_rsid =      @Rsid,";
            query += " r_status =        @Status,";
            query += " r_resultinfrom =  @InFrom,";
            query += " r_resultinby =    @InBy,";
            query += " r_dtresultin =    @DtIn,";
            query += " r_dtverified =    @DtVerified,";
            query += " r_verifiedby =    @VerfBy,";
            query += " r_units =         @Units,";
            query += " r_refflag =       @Refflag,";
            query += " r_range =         @Range,";
            query += " r_deltaflag =     @DeltaFlag,";
            query += " r_deltarange =    @DeltaRange,";
            query += " r_fltres =        @FloatRes,";
            query += " r_raw =           @Raw,";
            query += " r_sid =           @Sid,";
            query += " r_ctests =        @Ctests,";
            query += " r_comment =       @Comment,";
            query += " r_type =          @Type,";
            // The last assignment has no trailing comma, so the WHERE clause can follow it
            // directly.
            query += " r_ancil =         @Ancil";
            if (!fNew)
            {
                query += " Where r_id = @IDX";
                dbSQL.AddWithValue("@IDX", Dto.r_id, eStringAfiOptions.eNullIfEmpty);
            }
            // Parameters are matched by name, so their order here need not follow the column
            // order. Every one is bound with eNullIfEmpty.
            dbSQL.AddWithValue("@Rsid", Dto.r_rsid, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@Status", Dto.r_status, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@InFrom", Dto.r_resultinfrom, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@InBy", Dto.r_resultinby, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@DtIn", Dto.r_dtresultin, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@DtVerified", Dto.r_dtverified, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@VerfBy", Dto.r_verifiedby, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@Units", Dto.r_units, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@Refflag", Dto.r_refflag, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@Range", Dto.r_range, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@DeltaFlag", Dto.r_deltaflag, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@DeltaRange", Dto.r_deltarange, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@FloatRes", Dto.r_fltres, eStringAfiOptions.eNullIfEmpty);

            // BLOBS
            dbSQL.AddWithValue("@Raw", Dto.r_raw, eStringAfiOptions.eNullIfEmpty);

            dbSQL.AddWithValue("@Sid", Dto.r_sid, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@Ctests", Dto.r_ctests, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@Comment", Dto.r_comment, eStringAfiOptions.eNullIfEmpty);


            dbSQL.AddWithValue("@Type", Dto.r_type, eStringAfiOptions.eNullIfEmpty);
            dbSQL.AddWithValue("@Ancil", Dto.r_ancil, eStringAfiOptions.eNullIfEmpty);

            return query;
        }
        #endregion File
    }
}
