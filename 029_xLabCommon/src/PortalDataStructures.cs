/*
 * Two unrelated helpers: a List<T> that can copy its contents into a DataTable, and a string hash
 * that maps a name to a two-level directory path. GetDataTable reads public properties through
 * reflection. StablePathFrom relies on a hand-rolled hash, unlike the per-process randomized
 * string.GetHashCode, so the same name yields the same folder across runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;

namespace xLab.Common
{
    #region ABList<T>
    public class ABList<T> : List<T>
    {
        #region Public Method GetDataTable()
        public DataTable GetDataTable()
        {
            
                DataTable dataTable = new DataTable();

            // Strings and value types have no properties worth spreading into columns, so each
            // item goes whole into a single column named Value.
            if (typeof(T).IsValueType || typeof(T).Equals(typeof(string)))
            {
                DataColumn dc = new DataColumn("Value");
                dataTable.Columns.Add(dc);

                foreach (T item in this)
                {
                    DataRow dr = dataTable.NewRow();
                    dr[0] = item;
                    dataTable.Rows.Add(dr);
                }
            }
            else
            {


                PropertyInfo[] Props = typeof(T).GetProperties();
                foreach (PropertyInfo pi in Props)
                {
                    // DataColumn rejects Nullable<T> types, so nullable properties are stored
                    // under their underlying type. Columns are added in Props order, which lets
                    // index j address both the column and the property below.
                    DataColumn dc = new DataColumn(pi.Name, Nullable.GetUnderlyingType(pi.PropertyType) ?? pi.PropertyType);
                    dataTable.Columns.Add(dc);
                }

                for (int i = 0; i < Count; i++)
                {

                    DataRow dataRow = dataTable.NewRow();

                    for (int j = 0; j < dataTable.Columns.Count; j++)
                    {
                        // Null property values are stored as DBNull, since that is how a DataRow
                        // marks a missing value.
                        if (Props[j].GetValue(this[i], null) == null)
                            dataRow[j] = System.DBNull.Value;
                        else
                            dataRow[j] = Props[j].GetValue(this[i], null);
                    }
                    dataTable.Rows.Add(dataRow);
                }
            }
            return dataTable;

        }
        #endregion
    }
    #endregion

    #region UniformFileNameHash Class
    /// <summary>
    /// Uniform File Name Hash Class
    /// </summary>
    public class UniformFileNameHash
    {
        public static string StablePathFrom(string baseDir, string name) 
        {
            int hash = GetDeterministicHashCode(name);
            // Takes bits 8-15 and 24-31 as two lowercase hex bytes; for hash 0x12345678 that gives
            // baseDir/56/12. The mask keeps negative hashes in 0-255, and the name itself is not
            // appended to the path.
            return System.IO.Path.Combine(baseDir, ((hash >> (8)) & 0xff).ToString("x2"),((hash >> (24)) & 0xff).ToString("x2"));
        }
        private static int GetDeterministicHashCode(string str)
        {
            unchecked
            {
                int hash1 = (5381 << 16) + 5381;
                int hash2 = hash1;

                // Even-indexed characters feed hash1 and odd-indexed ones feed hash2. For an odd
                // length the final character reaches only hash1, and the break stops the loop
                // before it reads past the end. A null string throws on Length.
                for (int i = 0; i < str.Length; i += 2)
                {
                    hash1 = ((hash1 << 5) + hash1) ^ str[i];
                    if (i == str.Length - 1)
                        break;
                    hash2 = ((hash2 << 5) + hash2) ^ str[i + 1];
                }

                return hash1 + (hash2 * 1566083941);
            }
        }
    }
    #endregion
}
