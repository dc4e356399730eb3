/*
 * Reads mr_panelresults rows in two ways. ByPanel returns a single row selected by panel id
 * without loading isolates. ByGrowth returns every row under one growth entry with its isolates,
 * and through them their MIC readings.
 */
using MySqlClient;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroResultsPanelResultsDto
    {
        public int idx { get; set; }
        public int? panelid { get; set; }
        public int? growthid { get; set; }
        public eStatus Status { get; set; }
        public List<MicroResultsIsolateDto> Isolates { get; set; } = new List<MicroResultsIsolateDto>();
    }

    public class MicroResultsPanelResultsModel
    {
        /// <summary>
        /// Returns null when no row has this panelid. When several rows match, all are marked
        /// Persisted but only the first one in the query's order is returned, and its Isolates list
        /// stays empty.
        /// </summary>
        public static MicroResultsPanelResultsDto ByPanel(int panelid)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                string qString_ = string.Format(@"
SELECT
    idx,panelid,growthid
FROM
    mr_panelresults
WHERE
    `panelid` = {0}", panelid);

                List<MicroResultsPanelResultsDto> res = dbSQL.DtQuery(qString_).ConvertTo<MicroResultsPanelResultsDto>();
                if (res.Count == 0) return null;

                foreach (MicroResultsPanelResultsDto i in res)
                {
                    i.Status = eStatus.Persisted;
                }

                return res[0];
            }
        }

        /// <summary>
        /// Returns every match, possibly none, each marked Persisted. One isolate query runs per
        /// row, so this call is where the growth level descends into isolates and MIC results.
        /// </summary>
        public static List<MicroResultsPanelResultsDto> ByGrowth(int? Growth_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                string qString_ = string.Format(@"
SELECT
    idx,panelid,growthid
FROM
    mr_panelresults
WHERE
    `growthid` = {0}", Growth_);

                List<MicroResultsPanelResultsDto> res = dbSQL.DtQuery(qString_).ConvertTo<MicroResultsPanelResultsDto>();
                foreach (MicroResultsPanelResultsDto i in res)
                {
                    i.Status = eStatus.Persisted;
                    // Isolates are fetched by the panel result's idx, which ByPanelResult compares against
                    // mr_isolare.panelresults.
                    i.Isolates.AddRange(MicroResultsIsolateModel.ByPanelResult(i.idx));
                }

                return res;
            }
        }
    }
}
