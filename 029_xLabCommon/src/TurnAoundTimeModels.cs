/*
 * Reads rows of the `turnaroundtime` table as TurnAoundTimeDto lists, covering all rows or only
 * the rows for one test or one facility. Each reader opens its own MySqlClientProxy and runs a
 * fixed SELECT of six columns. ConvertToList then turns the DataTable into DTOs whose property
 * names match those columns.
 */
using prineTia.Framework;
using System;
using System.Collections.Generic;

namespace xLab.Common
{
    public class TurnAoundTimeDto
    {
        public int? idx { get; set; }
        public int? testid { get; set; }
        public int? priorityid { get; set; }
        public int? facilityid { get; set; }
        public int? typeid { get; set; }
        public string time { get; set; }
    }
    public class TurnAoundTimeModel
    {
        public List<TurnAoundTimeDto> lDto = new List<TurnAoundTimeDto>();
        /// <summary>
        /// Exceptions are caught and an empty list returned, so an empty result can mean either no
        /// rows or a failed query.
        /// </summary>
        public static List<TurnAoundTimeDto> ReadAll()
        {
            try
            {
                // String.Format without arguments returns the text unchanged; the \r\n pairs only
                // lay out the SQL.
                string Query = String.Format("\r\nSELECT\r\n    `idx`,`testid`,`priorityid`,`facilityid`,`typeid`,`time`\r\n    FROM `turnaroundtime`\r\n");

                using (MySqlClient.MySqlClientProxy DbSQL = new MySqlClient.MySqlClientProxy())
                {
                    return DbSQL.DtQuery(Query).ConvertToList<TurnAoundTimeDto>();

                }
            }
            catch (Exception e)
            {
            }
            return (new List<TurnAoundTimeDto>());
        }
        public static List<TurnAoundTimeDto> FromTest(int? testid_)
        {
            try
            {
                string Query = String.Format("\r\nSELECT\r\n    `idx`,`testid`,`priorityid`,`facilityid`,`typeid`,`time`\r\n    FROM `turnaroundtime`\r\nWHERE\r\n    `testid` = @Testid\r\n");

                using (MySqlClient.MySqlClientProxy DbSQL = new MySqlClient.MySqlClientProxy())
                {
                    // Clearing first leaves @Testid as the only parameter passed to SetAndAdd
                    // before this query runs.
                    DbSQL.ClearParameters();

                    DbSQL.SetAndAdd("@Testid", testid_, DbSQL);

                    return DbSQL.DtQuery(Query).ConvertToList<TurnAoundTimeDto>();

                }
            }
            catch (Exception e)
            {
            }
            return (new List<TurnAoundTimeDto>());
        }
        public static List<TurnAoundTimeDto> FromFicility(int? facilityid_)
        {
            try
            {
                // Same SELECT as ReadAll filtered on `facilityid`, with the value passed to
                // SetAndAdd under the @Facility name the WHERE clause uses.
                string Query = String.Format("\r\nSELECT\r\n    `idx`,`testid`,`priorityid`,`facilityid`,`typeid`,`time`\r\n    FROM `turnaroundtime`\r\nWHERE\r\n    `facilityid` = @Facility\r\n");

                using (MySqlClient.MySqlClientProxy DbSQL = new MySqlClient.MySqlClientProxy())
                {
                    DbSQL.ClearParameters();

                    DbSQL.SetAndAdd("@Facility", facilityid_, DbSQL);

                    return DbSQL.DtQuery(Query).ConvertToList<TurnAoundTimeDto>();

                }
            }
            catch (Exception e)
            {
            }
            return (new List<TurnAoundTimeDto>());
        }
        public TurnAoundTimeDto Dto { get; set; }
        /// <summary>
        /// The new model has an empty lDto list and a null Dto.
        /// </summary>
        public static TurnAoundTimeModel Create() { return new TurnAoundTimeModel(); }
    }
}
