/*
 * Loads the media rows recorded for one micro test result and fills each with its media definition
 * and its growth rows, which sit one level down the results tree.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroResultsMediaDto
    {
        public int idx { get; set; }
        public int? mediaidx { get; set; }
        public DateTime dtinoculated { get; set; }
        public int? byinoculated { get; set; }
        public DateTime dtreadon { get; set; }
        public int? byread { get; set; }
        public DateTime dtreadnext { get; set; }
        public int? mrtestidx { get; set; }
        public eStatus Status { get; set; }
        public MicroMediaDto media { get; set; }
        public List<MicroResultsGrowthDto> growth = new List<MicroResultsGrowthDto>();
    }

    public class MicroResultsMediaModel
    {
        /// <summary>
        /// Queries mr_media by mrtestidx and marks each row Persisted. It resolves media through
        /// MicroMediaModel.FromIdx and replaces the growth list with the result of ByMrMedia. Each
        /// media row therefore triggers its own growth query, which in turn fans out into panel,
        /// isolate and MIC queries.
        /// </summary>
        public static List<MicroResultsMediaDto> ByMrTest(int? mrTest_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                string qString_ = string.Format(@"
SELECT
    idx,mediaidx,dtinoculated,byinoculated,dtreadon,byread,dtreadnext, mrtestidx
FROM
    mr_media
WHERE
    `mrtestidx` = {0}", mrTest_);

                List<MicroResultsMediaDto> ret = dbSQL.DtQuery(qString_).ConvertTo<MicroResultsMediaDto>();
                foreach (MicroResultsMediaDto i in ret)
                {
                    i.Status = eStatus.Persisted;
                    i.media = MicroMediaModel.FromIdx(i.mediaidx);
                    i.growth = MicroResultsGrowthModel.ByMrMedia(i.idx);
                }

                return ret;
            }
        }
    }
}
