/*
 * Loads the MIC readings stored in mr_mic for one isolate and attaches the antibiotic for each
 * reading.
 */
using MySqlClient;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroResultsMICDto
    {
        public int idx { get; set; }
        public int? drugidx { get; set; }
        public string micvalue { get; set; }
        public int? isolate { get; set; }
        public eStatus Status { get; set; }
        public MicroAntibioticDto Antibiotic { get; set; }
    }

    public class MicroResultsMICModel
    {
        /// <summary>
        /// Marks each returned row Persisted and looks up its antibiotic through
        /// MicroAntibioticModel.ById using drugidx. No matching rows gives an empty list.
        /// </summary>
        public static List<MicroResultsMICDto> ByIsolate(int? isolateId_)
        {
            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                string qString_ = string.Format(@"
SELECT
    idx,drugidx,micvalue,isolate
FROM
    mr_mic
WHERE
    `isolate` = {0}", isolateId_);

                List<MicroResultsMICDto> ret = dbSQL.DtQuery(qString_).ConvertTo<MicroResultsMICDto>();
                foreach (MicroResultsMICDto i in ret)
                {
                    i.Status = eStatus.Persisted;
                    i.Antibiotic = Common.Models.MicroAntibioticModel.ById(i.drugidx);
                }

                return ret;
            }
        }
    }
}
