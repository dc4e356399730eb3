using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Dapper;
using MySqlConnector;
using WebPortal.Types;

namespace WebPortal.Services
{
    /// <summary>
    /// Turns a grid request's search and sort into SQL. Only fields that the map turns into
    /// column names reach the SQL text; search keys go in as parameters.
    /// </summary>
    public static class Details
    {
        /// <summary>
        /// Appends one "AND (...)" per search entry: "equal" compares, "startsWith"/"endsWith" and
        /// anything else ("contains") use LIKE; the columns of one entry are joined with OR.
        /// </summary>
        public static void ApplySearch(SyncfusionGridReqModel model_, StringBuilder sb_, DynamicParameters dp_, Func<string, string[]> map_)
        {
            var n = 0;
            foreach (var search in model_.Search ?? new SyncfusionGridReqModel.SearchModel[0])
            {
                var columns = (search.Fields ?? new string[0]).Select(map_).Where(c => c != null).SelectMany(c => c).ToArray();
                if (columns.Length == 0 || search.Key == null)
                    continue;

                var name = "@search" + n++;
                dp_.Add(name, search.isEqual ? search.Key : search.isStartsWith ? search.Key + "%" : search.isEndsWith ? "%" + search.Key : "%" + search.Key + "%");
                var op = search.isEqual ? "=" : "LIKE";
                sb_.AppendLine("AND (" + string.Join(" OR ", columns.Select(c => $"`{c}` {op} {name}")) + ")");
            }
        }

        /// <summary>
        /// Appends ORDER BY for the sort entries whose field maps to a column; a direction
        /// starting with "desc" sorts descending.
        /// </summary>
        public static void ApplySort(SyncfusionGridReqModel model_, StringBuilder sb_, Func<string, string> map_)
        {
            var sorts = (model_.Sorted ?? new SyncfusionGridReqModel.SortModel[0])
                .Select(s => (column: map_(s.Name), desc: s.Direction?.StartsWith("desc", StringComparison.OrdinalIgnoreCase) == true))
                .Where(s => s.column != null)
                .ToArray();
            if (sorts.Length > 0)
                sb_.AppendLine("ORDER BY " + string.Join(", ", sorts.Select(s => $"`{s.column}` {(s.desc ? "DESC" : "ASC")}")));
        }
    }

    public static class MySqlConnectionExtensions
    {
        /// <summary>
        /// Counts every row of the query, then reads the page Skip/Take of it; a Take of 0 or less
        /// reads all rows.
        /// </summary>
        public static async Task<(int, IEnumerable<T>)> QueryAsync_WithRowCount<T>(this MySqlConnection db_, StringBuilder sb_, DynamicParameters dp_, SyncfusionGridReqModel model_)
        {
            var count = await db_.ExecuteScalarAsync<int>($"SELECT COUNT(*) FROM ({sb_}) AS counted", dp_);
            if (model_.Take > 0)
            {
                sb_.AppendLine("LIMIT @pageSkip, @pageTake");
                dp_.Add("@pageSkip", model_.Skip);
                dp_.Add("@pageTake", model_.Take);
            }
            var rows = await db_.QueryAsync<T>(sb_.ToString(), dp_);
            return (count, rows);
        }
    }
}
