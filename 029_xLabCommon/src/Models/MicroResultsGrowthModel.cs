/*
 * Loads the mr_growth rows that belong to one media result. Each row is linked to its smear from
 * MicroSmearModel's cache and to its panel results, which MicroResultsPanelResultsModel.ByGrowth
 * loads with their isolates.
 */
using MySqlClient;
using System.Collections.Generic;
using System.Diagnostics;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroResultsGrowthDto
    {
        public int idx { get; set; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? atl = null;
        public int? smear { get => atl; set => atl = value; }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        int? atm = null;
        public int? media { get => atm; set => atm = value; }

        public eStatus Status { get; set; } = eStatus.New;

        public MicroSmearDto microsmear { get; set; } = null;
        public List<MicroResultsPanelResultsDto> panels { get; set; } = new List<MicroResultsPanelResultsDto>();
    }

    public class MicroResultsGrowthModel
    {
        /// <summary>
        /// Runs one query for the media key, marks each row Persisted, and resolves microsmear from
        /// the cache, so it stays null unless MicroSmearModel.ReadPersistent has loaded that id. It
        /// then issues a further panel query for each growth row, keyed by that row's idx.
        /// </summary>
        public static List<MicroResultsGrowthDto> ByMrMedia(int? mrMediaIdx_)
        {
            List<MicroResultsGrowthDto> retVal = new List<MicroResultsGrowthDto>();

            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                string qString_ = string.Format(@"
SELECT
    idx,smear,media
FROM
    mr_growth
WHERE
    `media` = {0}", mrMediaIdx_);

                retVal = dbSQL.DtQuery(qString_).ConvertTo<MicroResultsGrowthDto>();
                foreach (MicroResultsGrowthDto i in retVal)
                {
                    i.Status = eStatus.Persisted;
                    i.microsmear = MicroSmearModel.ById(i.smear);
                    i.panels.AddRange(MicroResultsPanelResultsModel.ByGrowth(i.idx));
                }

                return retVal;
            }
        }
    }
}
