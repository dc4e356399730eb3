/*
 * Loads sample priority codes from the samplepriority table, sorted by sp_code, into the static
 * Persistent list. ReadPersistent builds a local model, fills its lDto through the Init extension
 * and then replaces Persistent with a copy. On a database error it logs and returns an empty list,
 * leaving Persistent as it was.
 */
using System;
using System.Linq;
using System.Data;
using prineTia.Framework;
using System.Collections.Generic;

using MySqlClient;
using xLab.Enums;

namespace xLab.Common
{
    public class SamplePriorityDto
    {
        public int? idx { get; set; } = null;
        public string sp_code { get; set; } = null;
        public string sp_desc { get; set; } = null;
    }

    public static class SamplePriorityModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it, mapping the idx, sp_code and sp_desc columns
        /// straight across.
        /// </summary>
        public static void Init(this SamplePriorityModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new SamplePriorityDto
                {
                    idx = dr.ToInt("idx"),
                    sp_code = dr.ToDbString("sp_code"),
                    sp_desc = dr.ToDbString("sp_desc")
                });
            }
        }
    }

    public class SamplePriorityModel
    {
        public SamplePriorityDto Dto { get; set; }
        public List<SamplePriorityDto> lDto = new List<SamplePriorityDto>();

        /// <summary>
        /// Replaced on every successful ReadPersistent, so a query that returns no rows empties it.
        /// </summary>
        public static List<SamplePriorityDto> Persistent = new List<SamplePriorityDto>();

        public static SamplePriorityModel Create() => new SamplePriorityModel();

        public static List<SamplePriorityDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    SamplePriorityModel model = new SamplePriorityModel();
                    string query =
                    $@"
Select * from samplepriority
 Order By sp_code
";
                    var dt = dbSQL.DtQuery(query);
                    // With no rows Init is skipped, and Persistent becomes an empty list.
                    if (dt.Rows.Count > 0)
                    {
                        model.Init(dt);
                    }

                    // ToList copies the list, so Persistent does not share the list instance with
                    // the local model.
                    Persistent = model.lDto.ToList();

                    return Persistent;
                }
            }
            catch (Exception e)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "BillingTypeModel-ReadPersistent", e.Message);
                return new List<SamplePriorityDto>();
            }

        }
    }
}
