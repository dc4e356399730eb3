/*
 * Reshapes DataTables by projecting and renaming columns, adding empty typed columns, and
 * reordering columns. The new-column helpers map a type name string to a CLR type, and an unknown
 * name throws. ColumnsAdd and ReorderTable change the table they are given, while SelectedColumns
 * builds a new one.
 */
using System;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using xLab.Enums;

namespace xLab.Common
{
    public static class DataTableExtensions
    {

        /// <summary>
        /// Returns a new table holding every row but only the listed columns, in the listed order
        /// (distinct is false). Each column is renamed to the name at the same index, and the
        /// newcols columns are appended with types paired by index. A length mismatch between
        /// columns and names returns an empty table. types must be at least as long as newcols.
        /// </summary>
        public static DataTable SelectedColumns(this DataTable dt, string[] columns, string[] names, string[] newcols, string[] types)
        {
            DataTable newDataTable = new DataTable();

            if (columns.Length != names.Length) return newDataTable;


            DataView daView = new DataView(dt);
            //Select the required items from the DataView object, and get the corresponding DataTable object. 
            newDataTable = daView.ToTable(dt.TableName, false, columns);
            //Finally change the Column Names. 
            for (int i = 0; i < columns.Length; i++)
            {
                // ToTable keeps the source names, so the old name finds the column: with columns
                // {"a_id"} and names {"Id"}, a_id becomes Id.
                newDataTable.Columns[columns[i]].ColumnName = names[i];
            }

            for (int i = 0; i < newcols.Length; i++)
            {
                switch (types[i])
                {
                    case "string":
                        newDataTable.Columns.Add(newcols[i], typeof(string));
                        break;
                    case "bool":
                        newDataTable.Columns.Add(newcols[i], typeof(bool));
                        break;
                    case "int":
                        newDataTable.Columns.Add(newcols[i], typeof(int));
                        break;
                    case "eStatus":
                        newDataTable.Columns.Add(newcols[i], typeof(eStatus));
                        break;
                    case "decimal":
                        newDataTable.Columns.Add(newcols[i], typeof(decimal));
                        break;
                    case "double":
                        newDataTable.Columns.Add(newcols[i], typeof(double));
                        break;
                    case "datetime":
                        newDataTable.Columns.Add(newcols[i], typeof(DateTime));
                        break;
                    case "object":
                        newDataTable.Columns.Add(newcols[i], typeof(object));
                        break;
                    default:
                        // Throws after any earlier new columns were already added, and the table
                        // is not returned.
                        throw new Exception("Type " + types[i] + " Not Supported");

                }
            }
            return newDataTable;
        }

        /// <summary>
        /// Adds the columns to dt itself and returns that same table. Only string, bool, int and
        /// eStatus are accepted here. A length mismatch returns a new empty table instead of dt,
        /// and dt is left unchanged.
        /// </summary>
        public static DataTable ColumnsAdd(this DataTable dt, string[] newcols, string[] types)
        {
            if (newcols.Length != types.Length) return new DataTable();

            for (int i = 0; i < newcols.Length; i++)
            {
                switch (types[i])
                {
                    case "string":
                        dt.Columns.Add(newcols[i], typeof(string));
                        break;
                    case "bool":
                        dt.Columns.Add(newcols[i], typeof(bool));
                        break;
                    case "int":
                        dt.Columns.Add(newcols[i], typeof(int));
                        break;
                    case "eStatus":
                        dt.Columns.Add(newcols[i], typeof(eStatus));
                        break;
                    default:
                        throw new Exception("Type " + types[i] + " Not Supported");

                }
            }
            return dt;
        }

        /// <summary>
        /// The list must name every column; each is moved to its index in turn. For [A,B,C] with
        /// C,A,B, C moves to 0 giving [C,A,B], and A and B are then already in place.
        /// </summary>
        public static void ReorderTable(this DataTable table, params string[] columns)
        {
            if (columns.Length != table.Columns.Count)
                throw new ArgumentException("Count of columns must be equal to table.Column.Count", "columns");

            for (int i = 0; i < columns.Length; i++)
            {
                table.Columns[columns[i]].SetOrdinal(i);
            }
        }
    }
}
