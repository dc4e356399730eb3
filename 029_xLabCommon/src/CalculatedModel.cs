/*
 * Loads the calcustatic table into a static list and looks entries up by result id. ReadPersistent
 * builds a fresh model, lets Init turn each row into an InSync DTO, and then replaces Persistent
 * with the model's list. FromRsid therefore sees only what the most recent load returned.
 */
using MySqlClient;

using System.Collections.Generic;
using System.Data;
using System.Linq;

using prineTia.Framework;

using xLab.Enums;

namespace xLab.Common
{
    public class CalculatedModel
    {
        public static void ReadPersistent()
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                CalculatedModel model = new CalculatedModel();

                // A reload starts from an empty list, so the table replaces the cached entries.

                string sQuery = "SELECT *" + "\r\n" + 
                                "FROM calcustatic";

                DataTable dt = dbSQL.DtQuery(sQuery);
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows.Count > 0)
                    {
                        model.Init(dt);
                    }
                }

                Persistent = model.lDto;
            }
        }
        /// <summary>
        /// Returns the first entry whose calc_rsid equals the argument, or null. When several rows
        /// share an id, only the earliest in query order is found.
        /// </summary>
        public static CalculatedDto FromRsid(int? rsid_)
        {
            return Persistent.Find(delegate (CalculatedDto c) { return c.calc_rsid == rsid_; });
        }

        public CalculatedDto Dto { get; set; }
        public List<CalculatedDto> lDto { get; set; } = new List<CalculatedDto>();

        public static List<CalculatedDto> Persistent = new List<CalculatedDto>();
    }
    public static class CalculatedModelExtensions
    {
        public static void Init(this CalculatedModel model_, DataTable dt)
        {
            foreach (DataRow r_ in dt.Rows)
            {
                // calc_rsid is read as a nullable int, so rows with a null id are kept, and
                // FromRsid(null) matches them.
                model_.lDto.Add(new CalculatedDto()
                {
                    calc_rsid = r_.ToInt("calc_rsid"),
                    calc_calc = r_.ToDbString("calc_calc"),
                    Status = eStatus.InSync
                });
            }
        }
    }
}
