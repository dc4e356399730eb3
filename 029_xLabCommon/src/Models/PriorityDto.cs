/*
 * Reads and writes rows of the `priority` table as PriorityDto objects through MySqlClientProxy.
 * The readers run a SELECT and pass the DataTable to Init, which fills the model's lDto list. The
 * readers then return DTOs from that list. InsertOrUpdate picks INSERT or UPDATE from the DTO's
 * Status, and SetQuery builds the SET and WHERE text. Each public method opens its own proxy, and
 * exceptions become an empty list, null, or no write.
 */
using System;
using prineTia.Framework;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using xLab.Enums;

namespace xLab.Common.Models
{
   public class PriorityDto
    {
        public int? idx { get; set; }
        public string code { get; set; }
        public string desc { get; set; }
        /// <summary>
        /// InsertOrUpdate inserts on New and updates on Update; any other value, Read included,
        /// writes nothing.
        /// </summary>
        public eStatus Status { get; set; }
    }
    public static class PriorityModelExtensions
    {
        /// <summary>
        /// Appends rather than replaces, so running it twice on one model lists every row twice;
        /// each DTO starts as Read because it mirrors a stored row.
        /// </summary>
        public static void Init(this PriorityModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new PriorityDto
                {
                    idx = dr.ToInt("idx"),
                    code = dr.ToDbString("code"),
                    desc = dr.ToDbString("desc"),
                    Status = eStatus.Read
                });
            }
        }
    }
    public class PriorityModel
    {
        public List<PriorityDto> lDto = new List<PriorityDto>();
        public static List<PriorityDto> ReadAll()
        {
            try
            {
                var resultat = new PriorityModel();
                using (MySqlClient.MySqlClientProxy DbSQL = new MySqlClient.MySqlClientProxy())
                {


                    String qString = @"
SELECT
    `idx`,`code`,`desc`
FROM
    `priority`";

                    DataTable dt = DbSQL.DtQuery(qString);

                    resultat.Init(dt);

                    // ToList returns a new list, so callers can change it without touching the
                    // model's lDto.
                    return resultat.lDto.ToList();

                }
            }
            catch (Exception e)
            {
                return new List<PriorityDto>();
            }
        }
        public static PriorityDto FromCode(string code_)
        {
            string Query = @"
SELECT
    `idx`,`code`,`desc`
FROM
    `priority`
WHERE
    `code` = @Code";
            try
            {
                var resultat = new PriorityModel();
                using (MySqlClient.MySqlClientProxy DbSQL = new MySqlClient.MySqlClientProxy())
                {

                    DbSQL.ClearParameters();

                    DbSQL.SetAndAdd("@Code", code_, DbSQL);

                    DataTable dt = DbSQL.DtQuery(Query);

                    // No match gives null; if several rows share the code, only the first is
                    // returned.
                    if (dt.Rows.Count == 0) { return null; };

                    resultat.Init(dt);

                    return resultat.lDto[0];

                }
            }
            catch (Exception e)
            {
                return null;
            }
        }
        public static void InsertOrUpdate(PriorityDto dto_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy DbSQL = new MySqlClient.MySqlClientProxy())
                {

                    eStatus resultat = dto_.Status;
                    switch (resultat)
                    {
                        case eStatus.New:

                            // Only a positive value returned by Insert marks the DTO Read, so
                            // calling again after a non-positive result tries the insert again.
                            dto_.idx = DbSQL.Insert(SetQuery(dto_, DbSQL, "INSERT INTO priority ", true));

                            if (dto_.idx > 0)
                                dto_.Status = eStatus.Read;

                            break;
                        case eStatus.Update:

                            // Status stays Update afterwards, so another call writes the same
                            // values again.
                            DbSQL.Update(SetQuery(dto_, DbSQL, @"UPDATE priority "));

                            break;

                    }

                }
            }
            catch (Exception e)
            {

            }

        }
        /// <summary>
        /// The text each SetAndAdd call returns is spliced into the statement; code and desc always
        /// go in, and the idx WHERE clause is added only when fNew is false, so inserts carry no
        /// WHERE.
        /// </summary>
        private static string SetQuery(PriorityDto Dto_, MySqlClient.MySqlClientProxy dbSQL, string qString_, bool fNew = false)
        {
            qString_ += @" Set code = " + dbSQL.SetAndAdd("@Code", Dto_.code, dbSQL);

            qString_ += @" ,`desc` =  " + dbSQL.SetAndAdd("@Desc", Dto_.desc, dbSQL);


            if (!fNew)
            {
                qString_ += @" Where idx = " + dbSQL.SetAndAdd("@IDX", Dto_.idx, dbSQL);
            }

            return qString_;
        }
        public PriorityDto Dto { get; set; }
        public static PriorityModel Create() { return new PriorityModel(); }
    }
}
