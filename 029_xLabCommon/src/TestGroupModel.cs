/*
 * Defines the test group row with fixed sentinel entries, a static cache of testgroup rows, and
 * the combo box setup built on that cache. ReadPersistent loads the table into Persistent, and
 * FromCode and CodeFromId answer from that cache. InsertOrUpdate writes one row with the current
 * time as lastmodified and then adds or replaces it in the cache. Each cache change broadcasts
 * kvPersistent.TestGroup. Errors are logged and come back as an empty list or false instead of
 * being thrown.
 */
using System.Linq;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// One testgroup row. Status starts as Insert, so InsertOrUpdate inserts a new instance as a
    /// new row.
    /// </summary>
    public class TestGroupDto
    {
        public int? idx { get; set; } = null;
        public string gcode { get; set; } = string.Empty;
        public string gname { get; set; } = string.Empty;
        public System.DateTime lastmodified { get; set; } = System.DateTime.MinValue;
        public eStatus Status { get; set; } = eStatus.Insert;
        //-------------------------------------
        public static TestGroupDto Select = new TestGroupDto()
        {
            idx = -2,
            gcode = BsModel.BSModel.FromType(eBsAdditions.Select),
            gname = "Select Test Group"
        };
        /// <summary>
        /// Select, New, Default, None and All are shared sentinel entries with idx values -2, -1,
        /// -3, -4 and -5. MakeCbOptions shows them next to the real rows, and Select is the entry
        /// it adds by default.
        /// </summary>
        public static TestGroupDto New = new TestGroupDto()
        {
            idx = -1,
            gcode = BsModel.BSModel.FromType(eBsAdditions.New),
            gname = "New Test Group"
        };
        public static TestGroupDto Default = new TestGroupDto()
        {
            idx = -3,
            gcode = BsModel.BSModel.FromType(eBsAdditions.Default),
            gname = "Default Test Group"
        };
        public static TestGroupDto None = new TestGroupDto()
        {
            idx = -4,
            gcode = BsModel.BSModel.FromType(eBsAdditions.None),
            gname = ""
        };
        public static TestGroupDto All = new TestGroupDto()
        {
            idx = -5,
            gcode = BsModel.BSModel.FromType(eBsAdditions.All),
            gname = "All Test Groups"
        };
    }
    public static class TestGroupModelExtensions
    {
        /// <summary>
        /// Appends one Persistent-status entry per row to lDto without clearing it first. Calling
        /// it twice on the same model would give duplicates.
        /// </summary>
        public static void Init(this TestGroupModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow row in dt_.Rows)
            {
                model_.lDto.Add(new TestGroupDto()
                {
                    idx = row.ToInt("idx", true),
                    gcode = row.ToDbString("gcode"),
                    gname = row.ToDbString("gname"),
                    lastmodified = row.DbToDateTime("lastmodified"),
                    Status = eStatus.Persistent
                });
            }
        }
    }
    public class TestGroupModel
    {
        public TestGroupDto Dto { get; set; }
        public System.Collections.Generic.List<TestGroupDto> lDto { get; set; } = new System.Collections.Generic.List<TestGroupDto>();
        //-------------------------------------
        private static System.DateTime DbLastModified = System.DateTime.MinValue;
        /// <summary>
        /// Process-wide cache of testgroup rows. ReadPersistent assigns a new list to it.
        /// </summary>
        public static System.Collections.Generic.List<TestGroupDto> Persistent = new System.Collections.Generic.List<TestGroupDto>();
        //---------------------------------------
        public static System.Collections.Generic.List<TestGroupDto> ReadPersistent()
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbSql = new MySqlClient.MySqlClientProxy())
                {
                    var sQl = @"
SELECT 
    *
FROM
    `testgroup`
";
                    TestGroupModel Model = new TestGroupModel();
                    DbLastModified = System.DateTime.MinValue;
                    System.Data.DataTable dt = dbSql.DtQuery(sQl);
                    // The cache is replaced only when the table has rows. An empty result leaves
                    // the previous Persistent in place and returns it.
                    if (dt.Rows.Count > 0)
                    {
                        // DBNull from Compute means no row has a lastmodified value, and the
                        // current local time is used instead.
                        object maxTime = dt.Compute("MAX(lastmodified)", null);
                        DbLastModified = maxTime == System.DBNull.Value ? System.DateTime.Now : (System.DateTime)maxTime;
                        TestGroupModelExtensions.Init(Model, dt);
                        Persistent = Model.lDto.ToList();
                    }
                }
            }
            catch (System.Exception eLog)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestGroupModel-Persistent", eLog.Message);
                // The error path returns a new empty list and leaves Persistent untouched.
                return new System.Collections.Generic.List<TestGroupDto>();
            }
            return Persistent;
        }
        /// <summary>
        /// Returns the first cached row whose gcode matches, or null.
        /// </summary>
        public static TestGroupDto FromCode(string gcode_)
        {
            return Persistent.Find(p => p.gcode == gcode_);
        }
        /// <summary>
        /// Gives an empty string when no cached row has this idx. A null id only matches rows whose
        /// idx is null.
        /// </summary>
        public static string CodeFromId(int? gid_)
        {
            var dto = Persistent.Find(p => p.idx == gid_);
            if (dto == null) return string.Empty;
            return dto.gcode;
        }
        /// <summary>
        /// Builds a combo box over the cached rows, showing gname and using idx as the value, with
        /// code and name columns in the drop-down. Non-empty arguments replace the matching
        /// defaults. Empty strings keep them.
        /// </summary>
        public static xWidgets.ExCb MakeCbOptions(int? facility,
            string DisplayMember = "",
            string DropDownColumns = "",
            string DropDownColumnsHeaders = "",
            System.Collections.Generic.List<TestGroupDto> opts = null)
        {
            xWidgets.ExCb cb = new xWidgets.ExCb()
            {
                DisplayMember = "gname",
                ValueMember = "idx",
                DropDownColumns = "gcode,gname",
                DropDownColumnsHeaders = "Code\r\nName",
                FacilityCol = "facility",
                FacilityId = null
            };
            //------------------------------------------
            if (opts == null)
            {
                // With no extra entries given, Select is added as the only extra option. Its id
                // goes into Opts and the entry itself goes to MakeBs along with Persistent.
                cb.Opts = new System.Collections.Generic.List<int>() { TestGroupDto.Select.idx.Value };
                cb.Bs = xWidgets.ModelBs.MakeBs<TestGroupDto>(Persistent, new System.Collections.Generic.List<TestGroupDto>() { TestGroupDto.Select });
            }
            else
            {
                var Opts = new System.Collections.Generic.List<int>();
                // Every extra entry must have an idx, otherwise .Value throws.
                foreach (var opt in opts)
                    Opts.Add(opt.idx.Value);
                cb.Opts = Opts;
                cb.Bs = xWidgets.ModelBs.MakeBs<TestGroupDto>(Persistent, opts);
            }
            if (!string.IsNullOrEmpty(DisplayMember))
                cb.DisplayMember = DisplayMember;
            if (!string.IsNullOrEmpty(DropDownColumns))
                cb.DropDownColumns = DropDownColumns;
            if (!string.IsNullOrEmpty(DropDownColumnsHeaders))
                cb.DropDownColumnsHeaders = DropDownColumnsHeaders;
            return cb;
        }
        /// <summary>
        /// Returns true when the row was written and cached, and also when Status is neither Insert
        /// nor Edit, in which case nothing is written.
        /// </summary>
        public static bool InsertOrUpdate(TestGroupDto Dto_)
        {
            try
            {
                using (MySqlClient.MySqlClientProxy dbSql = new MySqlClient.MySqlClientProxy())
                {
                    switch (Dto_.Status)
                    {
                        case eStatus.Insert:
                            var sInsert = @"
INSERT INTO
    `testgroup`
SET
    `gcode` = @Code,
    `gname` = @Name,
    `lastmodified` = @LastModified
";
                            dbSql.ClearParameters();
                            dbSql.SetAndAdd("@Code", Dto_.gcode, dbSql);
                            dbSql.SetAndAdd("@Name", Dto_.gname, dbSql);
                            // lastmodified is stamped with the local time of the save. The
                            // lastmodified property on Dto_ keeps its old value.
                            dbSql.SetAndAdd("@LastModified", System.DateTime.Now, dbSql);
                            Dto_.idx = dbSql.Insert(sInsert);
                            // An id below 1 means the insert failed. The row keeps Insert status
                            // and the returned id, and it is not cached.
                            if (Dto_.idx < 1) return false;
                            Dto_.Status = eStatus.Persistent;
                            AddPersistent(Dto_);
                            break;
                        case eStatus.Edit:
                            var sEdit = @"
UPDATE
    `testgroup`
SET
    `gcode` = @Code,
    `gname` = @Name,
    `lastmodified` = @LastModified
WHERE
    `idx` = @IDX
";
                            dbSql.ClearParameters();
                            dbSql.SetAndAdd("@Code", Dto_.gcode, dbSql);
                            dbSql.SetAndAdd("@Name", Dto_.gname, dbSql);
                            dbSql.SetAndAdd("@LastModified", System.DateTime.Now, dbSql);
                            dbSql.SetAndAdd("@IDX", Dto_.idx, dbSql);
                            if (!dbSql.Update(sEdit)) return false;
                            Dto_.Status = eStatus.Persistent;
                            // Matches by idx. If no cached row has this idx, RemoveAt throws, and
                            // the catch returns false even though the database row was already
                            // updated.
                            UpdatePersistent(Dto_);
                            break;
                    }
                }
            }
            catch (System.Exception eLog)
            {
                QSCommonEnv.xLog.logEvnt(xLogger.ErrorType.Database, "TestGroupModel-Persistent", eLog.Message);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Every add broadcasts, so an update also broadcasts once through this call.
        /// </summary>
        private static void AddPersistent(TestGroupDto dto_)
        {
            Persistent.Add(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.TestGroup);
        }
        /// <summary>
        /// Removes the first entry equal to dto_, using Equals, and broadcasts even when nothing
        /// was removed.
        /// </summary>
        private static void DeletePersistent(TestGroupDto dto_)
        {
            Persistent.Remove(dto_);
            PersistentBroadcast.Broadcast(kvPersistent.TestGroup);
        }
        /// <summary>
        /// Remove and re-add moves the row to the end of Persistent, so the cache order changes
        /// after each edit.
        /// </summary>
        private static void UpdatePersistent(TestGroupDto dto_)
        {
            //--- remove the Dto
            var indexOf = Persistent.FindIndex(i => i.idx == dto_.idx);
            Persistent.RemoveAt(indexOf);
            //--- update
            AddPersistent(dto_);
        }
    }
}
