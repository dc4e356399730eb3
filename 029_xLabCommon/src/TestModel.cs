using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MySqlClient;
using prineTia.Framework;

namespace xLab.Common
{
    /// <summary>
    /// Cache of the tests (teststatic with their sample type), each with the results it reports.
    /// </summary>
    public class TestModel
    {
        public enum eResultTypes
        {
            None = 0,
            Numeric = 1,
            Alpha = 2,
            Comment = 5,
            Calculated = 12,
            Image = 15,
            ImageRef = 16,
        }

        public static List<TestsDto> Persistent = new List<TestsDto>();
        public TestsDto Dto { get; set; }
        public List<TestsDto> lDto { get; set; } = new List<TestsDto>();

        public static List<TestsDto> ReadPersistent()
        {
            try
            {
                using (var dbSQL = new MySqlClientProxy())
                {
                    var model = new TestModel();
                    model.Init(dbSQL.DtQuery(@"Select ts.*, cs.cs_notes, cs.cs_type
From teststatic ts
Left Join containerstatic cs On cs.cs_id = ts.ts_primarycontainer
Order By ts.ts_code"));
                    foreach (var test in model.lDto)
                        test.resultsList = readAllResultsForTest(test.ts_id);
                    Persistent = model.lDto;
                }
            }
            catch (Exception ex)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestModel-Persistent", ex.Message);
            }
            return Persistent;
        }

        /// <summary>The results of a test (xtsrs) in their order, from the result cache.</summary>
        public static List<ResultsDto> readAllResultsForTest(int? tsid_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.ClearParameters();
                var dt = dbSQL.DtQuery("Select x_rs From xtsrs Where x_ts = " + dbSQL.SetAndAdd("@Tsid", tsid_, dbSQL) + " Order By x_order");
                return dt.AsEnumerable().Select(r => ResultsModel.FromId(r.ToInt("x_rs"))).Where(r => r != null).ToList();
            }
        }

        public static TestsDto FromTid(int? tsid_, bool fRead = false) => Persistent.Find(t => t.ts_id == tsid_);
        public static TestsDto FromTcode(string code_, bool fRead = false) => Persistent.Find(t => t.ts_code == code_);
        public static ResultsDto FromRid(int? rsid_, bool fRead = false) => ResultsModel.FromId(rsid_, fRead);
        public static ResultsDto FromResCode(string code_) => ResultsModel.FromCode(code_);
    }
}
