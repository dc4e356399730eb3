// Stand-in for ExcelDataReader.DataSet (not served here): AsDataSet reads every sheet of an
// IExcelDataReader into a DataTable, with the sheet, row and column filters and the header row
// option of its configuration.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace ExcelDataReader
{
    public class ExcelDataSetConfiguration
    {
        /// <summary>A column whose values are all of one type gets that type; else it holds objects.</summary>
        public bool UseColumnDataType { get; set; } = true;
        public Func<IExcelDataReader, int, bool> FilterSheet { get; set; }
        public Func<IExcelDataReader, ExcelDataTableConfiguration> ConfigureDataTable { get; set; }
    }

    public class ExcelDataTableConfiguration
    {
        public string EmptyColumnNamePrefix { get; set; } = "Column";
        public bool UseHeaderRow { get; set; }
        public Action<IExcelDataReader> ReadHeaderRow { get; set; }
        public Func<IExcelDataReader, bool> FilterRow { get; set; }
        public Func<IExcelDataReader, int, bool> FilterColumn { get; set; }
    }

    public static class ExcelDataReaderExtensions
    {
        public static DataSet AsDataSet(this IExcelDataReader reader, ExcelDataSetConfiguration configuration = null)
        {
            configuration = configuration ?? new ExcelDataSetConfiguration();
            reader.Reset();
            var result = new DataSet();
            int sheet = 0;
            do
            {
                if (configuration.FilterSheet == null || configuration.FilterSheet(reader, sheet))
                    result.Tables.Add(ReadSheet(reader, configuration.ConfigureDataTable?.Invoke(reader) ?? new ExcelDataTableConfiguration(), configuration.UseColumnDataType));
                sheet++;
            }
            while (reader.NextResult());
            return result;
        }

        private static DataTable ReadSheet(IExcelDataReader reader, ExcelDataTableConfiguration config, bool useColumnDataType)
        {
            var table = new DataTable(reader.Name);
            bool header = config.UseHeaderRow;
            if (header)
            {
                config.ReadHeaderRow?.Invoke(reader);
                header = reader.Read();
            }
            // The column filter is asked once, on the header row when there is one.
            var columns = Enumerable.Range(0, reader.FieldCount).Where(i => config.FilterColumn == null || config.FilterColumn(reader, i)).ToList();
            foreach (int i in columns)
            {
                string name = header ? Convert.ToString(reader.GetValue(i)) : null;
                if (string.IsNullOrEmpty(name)) name = config.EmptyColumnNamePrefix + i;
                string unique = name;
                for (int n = 1; table.Columns.Contains(unique); n++) unique = name + "_" + n;
                table.Columns.Add(unique, typeof(object));
            }
            // Every row read that passes FilterRow is kept, including empty ones.
            // ExcelDataReader's own AsDataSet leaves out the empty rows at the end of a sheet.
            while (reader.Read())
                if (config.FilterRow == null || config.FilterRow(reader))
                    table.Rows.Add(columns.Select(i => reader.GetValue(i) ?? DBNull.Value).ToArray());
            if (!useColumnDataType) return table;

            DataTable typed = table.Clone();
            foreach (DataColumn column in typed.Columns)
            {
                var types = table.Rows.Cast<DataRow>().Select(r => r[column.Ordinal]).Where(v => v != DBNull.Value).Select(v => v.GetType()).Distinct().ToList();
                if (types.Count == 1) column.DataType = types[0];
            }
            foreach (DataRow row in table.Rows)
                typed.Rows.Add(row.ItemArray);
            return typed;
        }
    }
}
