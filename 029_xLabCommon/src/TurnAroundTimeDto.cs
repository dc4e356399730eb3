/*
 * Carries one limit record: a nullable key, nullable ids that refer to a test, a priority, a
 * facility and a type, an integer limit and a tracking status. A new instance starts with every id
 * null, limit at 0 and Status set to New.
 */
using MySqlClient;

using prineTia.Framework;

using xLab.Enums;

namespace xLab.Common
{
    public class TurnAroundTimeDto
    {
        //--------------------------------
        // Primary Key
        //--------------------------------
        public int? idx { get; set; } = null;

        //--------------------------------
        // FK tests
        //--------------------------------
        public int? testid { get; set; } = null;

        //--------------------------------
        // FK rpp lookup
        //--------------------------------
        public int? priorityid { get; set; } = null;

        //--------------------------------
        // FK facility lookup
        //--------------------------------
        public int? facilityid { get; set; } = null;

        //--------------------------------
        // FK rpp lookup
        //--------------------------------
        public int? typeid { get; set; } = null;

        //--------------------------------
        // TAT limit
        //--------------------------------
        public int limit { get; set; } = 0;
        //--------------------------------
        // Status
        //--------------------------------

        public eStatus Status { get; set; } = eStatus.New;

    }
}
