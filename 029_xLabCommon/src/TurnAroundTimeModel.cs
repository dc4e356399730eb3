/*
 * Reads and writes turnaroundtime rows as TurnAroundTimeDto lists, and reads the turnaroundtype
 * table through TurnaroundTypeModel. Each read opens its own MySqlClientProxy and maps the rows
 * with ConvertToList. It then marks every row Existing through SetExistingStatus, so
 * InsertOrUpdate leaves loaded rows alone until a caller sets them Modified. InsertOrUpdate
 * chooses INSERT or UPDATE from the row's Status and moves the row to Existing when the write
 * succeeds. ReturnSeconds and ReturnDHM convert a limit between total seconds and a
 * days:hours:minutes text.
 */
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using System;
using xLab.Enums;
using System.Collections.Generic;
using MySqlClient;
using System.Windows.Forms;

namespace xLab.Common
{
    /// <summary>
    /// The query methods are static and each opens a new connection; Dto and lDto are instance
    /// holders that callers fill themselves.
    /// </summary>
    public class TurnAroundTimeModel
    {
        #region Statics
        /// <summary>
        /// Returns every row. Any exception while connecting, querying or mapping is swallowed, so
        /// an empty list comes back both for an empty table and for a failed query.
        /// </summary>
        public static List<TurnAroundTimeDto> ReadAll()
        {
            try
            {
                string sqlstmt = @"
SELECT
    `idx`,`testid`,`priorityid`,`facilityid`,`typeid`,`limit`
    FROM `turnaroundtime`
";
                using (var db_ = new MySqlClientProxy())
                {
                    var ret_ = db_.DtQuery(sqlstmt).ConvertToList<TurnAroundTimeDto>();
                    SetExistingStatus(ret_);
                    return ret_;
                }
            }
            catch (Exception e_)
            {

            }
            return new List<TurnAroundTimeDto>();

        }

        /// <summary>
        /// Returns the rows of one test across all priorities and facilities, with the same
        /// empty-list result on failure.
        /// </summary>
        public static List<TurnAroundTimeDto> FromTest(int? testid_)
        {
            try
            {
                string sqlstmt = @"
SELECT
    `idx`,`testid`,`priorityid`,`facilityid`,`typeid`,`limit`
    FROM `turnaroundtime`
WHERE
    `testid` = @Testid
";
                using (var db_ = new MySqlClientProxy())
                {
                    db_.ClearParameters();
                    db_.SetAndAdd("@Testid", testid_, db_);
                    var ret_ = db_.DtQuery(sqlstmt).ConvertToList<TurnAroundTimeDto>();
                    SetExistingStatus(ret_);
                    return ret_;
                }
            }
            catch (Exception e_)
            {

            }
            return new List<TurnAroundTimeDto>();

        }
        /// <summary>The limits of a test (0: the laboratory defaults) for a facility and priority.</summary>
        public static List<TurnAroundTimeDto> FromTest(int? testid_, int? facility_, int? priority_)
        {
            // The database query filters by test and priority, and the facility is then filtered
            // in memory. The comparison is on int?, so a null facility_ keeps only rows whose
            // facilityid is also null.
            return FromTestPriority(testid_, priority_).FindAll(t => t.facilityid == facility_);
        }
        public static List<TurnAroundTimeDto> FromTestPriority(int? testid_, int? priority_)
        {
            try
            {
                string sqlstmt = @"
SELECT
    `idx`,`testid`,`priorityid`,`facilityid`,`typeid`,`limit`
    FROM `turnaroundtime`
WHERE
    `testid` = @Testid
AND
    `priorityid` = @Priority
";
                using (var db_ = new MySqlClientProxy())
                {
                    db_.ClearParameters();
                    db_.SetAndAdd("@Testid", testid_, db_);
                    db_.SetAndAdd("@Priority", priority_, db_);
                    var ret_ = db_.DtQuery(sqlstmt).ConvertToList<TurnAroundTimeDto>();
                    SetExistingStatus(ret_);
                    return ret_;
                }
            }
            catch (Exception e_)
            {

            }
            return new List<TurnAroundTimeDto>();

        }
        /// <summary>
        /// Returns the rows of one facility for every test and priority.
        /// </summary>
        public static List<TurnAroundTimeDto> FromFacility(int? facilityid_)
        {
            try
            {
                string sqlstmt = @"
SELECT
    `idx`,`testid`,`priorityid`,`facilityid`,`typeid`,`limit`
    FROM `turnaroundtime`
WHERE
    `facilityid` = @Facility
";
                using (var db_ = new MySqlClientProxy())
                {
                    db_.ClearParameters();
                    db_.SetAndAdd("@Facility", facilityid_, db_);
                    var ret_ = db_.DtQuery(sqlstmt).ConvertToList<TurnAroundTimeDto>();
                    SetExistingStatus(ret_);
                    return ret_;
                }
            }
            catch (Exception e_)
            {

            }
            return new List<TurnAroundTimeDto>();

        }

        /// <summary>
        /// Loaded rows are marked Existing, which InsertOrUpdate skips, so a caller must set
        /// Modified before a change is written back.
        /// </summary>
        private static void SetExistingStatus(List<TurnAroundTimeDto> data_)
        {
            foreach (var dto_ in data_)
                dto_.Status = eStatus.Existing;
        }
        #endregion Statics
        /// <summary>
        /// Parses days:hours:minutes into total seconds. Empty or blank day and hour parts count as
        /// zero, and the text needs at least three colon-separated parts or the indexing throws.
        /// Example: "1:2:30" gives 1*86400 + 2*3600 + 30*60 = 95400.
        /// </summary>
        public static int ReturnSeconds(string data_)
        {
            var sec = data_.Split(':');    

            int total = 0;

            if (!string.IsNullOrWhiteSpace(sec[0]))
                total =Convert.ToInt32(sec[0]) * 86400;    //days
        
            if (!string.IsNullOrWhiteSpace(sec[1]))
                total += Convert.ToInt32(sec[1]) * 60 * 60; //hours
        
            if(!string.IsNullOrEmpty(sec[2]))
                total += Convert.ToInt32(sec[2]) * 60; //minutes

            return total;
        }
        /// <summary>
        /// This is the inverse of ReturnSeconds, with no zero padding, and leftover seconds are
        /// dropped: 95400 and 95459 both give "1:2:30", which ReturnSeconds reads back as 95400.
        /// </summary>
        public static string ReturnDHM(int seconds)
        {
            TimeSpan t = TimeSpan.FromSeconds(Convert.ToDouble(seconds));
            return (t.Days.ToString() + ":" + t.Hours.ToString() + ":" + t.Minutes.ToString());
        }
        /// <summary>
        /// A Status other than New or Modified, such as Existing or Deleted, writes nothing and
        /// still returns true. Any exception returns false.
        /// </summary>
        public static bool InsertOrUpdate(TurnAroundTimeDto dto_)
        {
            try
            {
                using (var db_ = new MySqlClientProxy())
                {
                    switch (dto_.Status)
                    {
                        case eStatus.New:
                            {
                                string sqlstmt = @"
INSERT INTO
    `turnaroundtime`
SET
    `testid` = @Testid,
    `priorityid` = @Priorityid,
    `facilityid` = @Facilityid,
    `typeid` = @Typeid,
    `limit` = @Limit
";
                                db_.ClearParameters();
                                db_.SetAndAdd("@Testid", dto_.testid, db_);
                                db_.SetAndAdd("@Priorityid", dto_.priorityid, db_);
                                db_.SetAndAdd("@Facilityid", dto_.facilityid, db_);
                                db_.SetAndAdd("@Typeid", dto_.typeid, db_);
                                db_.SetAndAdd("@Limit", dto_.limit, db_);
                                // Insert returns the new idx, and a value below 1 counts as
                                // failure. The row then stays New, so a later call tries the
                                // insert again.
                                dto_.idx = db_.Insert(sqlstmt);
                                if (dto_.idx < 1) return false;
                                dto_.Status = eStatus.Existing;
                            }
                            break;
                        case eStatus.Modified:
                            {
                                string sqlstmt = @"
UPDATE
    `turnaroundtime`
SET
    `testid` = @Testid,
    `priorityid` = @Priorityid,
    `facilityid` = @Facilityid,
    `typeid` = @Typeid,
    `limit` = @Limit
WHERE
    `idx` = @IDX
";
                                db_.ClearParameters();
                                db_.SetAndAdd("@Testid", dto_.testid, db_);
                                db_.SetAndAdd("@Priorityid", dto_.priorityid, db_);
                                db_.SetAndAdd("@Facilityid", dto_.facilityid, db_);
                                db_.SetAndAdd("@Typeid", dto_.typeid, db_);
                                db_.SetAndAdd("@Limit", dto_.limit, db_);
                                db_.SetAndAdd("@IDX", dto_.idx, db_);
                                // If the update fails, the row keeps Modified and the method
                                // returns false.
                                if (!db_.Update(sqlstmt)) return false;
                                dto_.Status = eStatus.Existing;
                            }
                            break;
                    };
                }
            }
            catch (Exception e_)
            {
                return false;
            }
            return true;
        }
        public TurnAroundTimeDto Dto { get; set; }
        public static TurnAroundTimeModel Create() { return new TurnAroundTimeModel(); }
        public List<TurnAroundTimeDto> lDto = new List<TurnAroundTimeDto>();
    }
    public class TurnaroundTypeDto
    {
        public int? idx { get; set; }
        public int? typeid { get; set; }
        public string desc { get; set; }
    }
    public class TurnaroundTypeModel
    {
        #region
        /// <summary>
        /// Types carry no Status, so nothing is marked after the read; any failure yields an empty
        /// list.
        /// </summary>
        public static List<TurnaroundTypeDto> ReadAll()
        {
            try
            {
                string sqlstmt = @"
SELECT
    `idx`,`typeid`,`desc`
    FROM `turnaroundtype`
";
                using (var db_ = new MySqlClientProxy())
                {
                    return db_.DtQuery(sqlstmt).ConvertToList<TurnaroundTypeDto>();
                }
            }
            catch (Exception e_)
            {

            }
            return new List<TurnaroundTypeDto>();

        }
        #endregion
        public TurnaroundTypeDto Dto { get; set; }
        public static TurnaroundTypeModel Create() { return new TurnaroundTypeModel(); }
        public List<TurnaroundTypeDto> lDto = new List<TurnaroundTypeDto>();
    }
}
