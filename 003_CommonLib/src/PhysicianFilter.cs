using System.Data;
using System.Linq;
using MySqlClient;

namespace CommonLib.FilterClasses
{
    /// <summary>
    /// Row filters of the physician combo boxes (PhysicianModel.MakeCbOptions rows).
    /// </summary>
    public static class PhysicianFilter
    {
        /// <summary>
        /// The DataView filter that keeps the physicians phytolocs links to a location and the
        /// placeholder rows (negative ids); no location keeps them all.
        /// </summary>
        public static string GetPhysicianFilter(int? locationId_)
        {
            if (locationId_ == null) return string.Empty;
            using (var dbSQL = new MySqlClientProxy())
            {
                dbSQL.AddWithValue("@Loc", locationId_);
                return dbSQL.DtQuery("Select docId From phytolocs Where locId = @Loc").Rows.Cast<DataRow>().Aggregate("doc_id < 0", (f, r) => f + " OR doc_id = " + r["docId"]);
            }
        }
    }
}
