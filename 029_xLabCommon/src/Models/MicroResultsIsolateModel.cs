/*
 * Loads the isolates recorded for one panel result and attaches each isolate's MIC readings,
 * giving the isolate level of the micro results tree.
 */
using MySqlClient;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroResultsIsolateDto
    {
        public int idx { get; set; }
        public int isolatenumber { get; set; }
        public eIsolateStatus isolatestatus { get; set; }
        public int? organismid { get; set; }
        public int? panelresults { get; set; }
        public eStatus Status { get; set; }

        public List<MicroResultsMICDto> MICresults { get; set; } = new List<MicroResultsMICDto>();
    }

    public class MicroResultsIsolateModel
    {
        /// <summary>
        /// Issues one query on mr_isolare, matching panelid_ against the panelresults column. The
        /// nested ByIsolate call runs once per isolate, each on its own proxy, while this method's
        /// proxy is still open, so n isolates cost n+1 queries.
        /// </summary>
        public static List<MicroResultsIsolateDto> ByPanelResult(int? panelid_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                string qString_ = string.Format(@"
SELECT
    idx,isolatenumber,isolatestatus,organismid,panelresults
FROM
    mr_isolare
WHERE
    `panelresults` = {0}", panelid_);

                List<MicroResultsIsolateDto> ret = dbSQL.DtQuery(qString_).ConvertTo<MicroResultsIsolateDto>();

                foreach (MicroResultsIsolateDto i in ret)
                {
                    // MIC rows are looked up by idx, the isolate row key that ByIsolate compares
                    // against mr_mic.isolate.
                    i.MICresults.AddRange(MicroResultsMICModel.ByIsolate(i.idx));
                }

                return ret;
            }
        }
    }
}
