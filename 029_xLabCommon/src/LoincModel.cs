/*
 * Looks up and adds LOINC codes in loinccodes. Each call opens and disposes its own MySQL client
 * and passes the values as named parameters.
 */
using System.Data;
using MySqlClient;

namespace xLab.Common
{
    /// <summary>A LOINC code of table loinccodes.</summary>
    public class LoincDto
    {
        public string loinc_num { get; set; }
        public string shortname { get; set; }
    }

    public class LoincModel
    {
        /// <summary>The LOINC code of that number, null when loinccodes has none.</summary>
        public static LoincDto FromCode(string code_)
        {
            using (var dbSQL = new MySqlClientProxy())
            {
                DataTable dt = dbSQL.DtQuery("Select loinc_num, shortname From loinccodes Where loinc_num = " + dbSQL.SetAndAdd("@Code", code_));
                if (dt.Rows.Count == 0) return null;
                // When several rows match the number, only the first is read.
                return new LoincDto { loinc_num = dt.Rows[0]["loinc_num"].ToString(), shortname = dt.Rows[0]["shortname"].ToString() };
            }
        }

        public static bool Insert(LoincDto dto_)
        {
            // Returns true when the client reports more than zero inserted rows. The Insert ...
            // Set form of the statement is MySQL syntax.
            using (var dbSQL = new MySqlClientProxy())
                return dbSQL.Insert("Insert Into loinccodes Set loinc_num = " + dbSQL.SetAndAdd("@Code", dto_.loinc_num) + ", shortname = " + dbSQL.SetAndAdd("@Name", dto_.shortname)) > 0;
        }
    }
}
