/*
 * Starts the load of one micro test result and pulls in the whole tree beneath it. The chain runs
 * from media rows to growth, then panel results, isolates and MIC readings, and each level opens
 * its own proxy query. The test's source is attached from MicroSourceModel.
 */
using MySqlClient;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common.Models
{
    public class MicroResultsTestsDto
    {
        public int orderid { get; set; }
        public int? cupidx { get; set; }
        public int? test { get; set; }
        public int? sourceid { get; set; }
        public eStatus Status { get; set; } = eStatus.New;
        public TestsDto testDto { get; set; }
        public List<MicroResultsMediaDto> media = new List<MicroResultsMediaDto>();
        public MicroSourceDto MicroSource { get; set; } = null;
    }

    public class MicroResultsTestModel
    {
        /// <summary>
        /// Returns null when no mr_test row matches both the test id and the cup index. Otherwise
        /// only the first row is used: it is marked Persisted, media rows are loaded by passing its
        /// orderid to ByMrTest, and MicroSource is resolved from sourceid.
        /// </summary>
        public static MicroResultsTestsDto ReadTest(int cupIdx, int testid)
        {
            MicroResultsTestsDto ret = new MicroResultsTestsDto();

            using (MySqlClientProxy dbSQL = new MySqlClientProxy())
            {
                string qString_ = string.Format(@"
SELECT
    idx,growthid,orderid,sourceid
FROM
    mr_test
WHERE
    `test` = {0}
AND
    `cupidx` = {1}", testid, cupIdx);

                System.Data.DataTable dTable_ = dbSQL.DtQuery(qString_);
                if (dTable_.Rows.Count == 0) return null;

                List<MicroResultsTestsDto> res = dTable_.ConvertTo<MicroResultsTestsDto>();
                res[0].Status = eStatus.Persisted;

                ret = res[0];
                ret.media.AddRange(MicroResultsMediaModel.ByMrTest(ret.orderid));
                ret.MicroSource = MicroSourceModel.ReadByIdx(ret.sourceid);
            }
            return ret;
        }
    }
}
