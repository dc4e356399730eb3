using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace xLab.Common
{
    /// <summary>
    /// Two rows are equal when they hold equal values in the named columns, so Distinct keeps one
    /// row per combination of those values.
    /// </summary>
    public class DataRowComparer : IEqualityComparer<DataRow>
    {
        private readonly string[] m_Columns;

        public DataRowComparer(params string[] columns_)
        {
            m_Columns = columns_;
        }

        public bool Equals(DataRow x, DataRow y)
        {
            return m_Columns.All(c => Equals(x[c], y[c]));
        }

        public int GetHashCode(DataRow row)
        {
            unchecked
            {
                int hash = 17;
                foreach (string c in m_Columns)
                    hash = hash * 31 + row[c].GetHashCode();
                return hash;
            }
        }
    }
}
