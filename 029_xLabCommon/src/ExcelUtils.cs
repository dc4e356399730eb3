/*
 * Reads the worksheet at index 1 of a workbook through EPPlus into a DataTable whose cells are all
 * trimmed strings. Column names come from the first row when fHasHeader is set and are Col1, Col2
 * and so on otherwise; empty cells become empty strings. GetFileInfo builds the path the reader
 * opens.
 */
using OfficeOpenXml;
using System;
using System.Data;
using System.IO;


namespace xLab.Common
{
    public class ExcelUtils
    {
        public static DataTable readXLS(string directory, string filename, bool fHasHeader = true)
        {
            string excelfile = GetFileInfo(directory, filename).FullName;

            DataTable dt = new DataTable();

            FileInfo existingFile = new FileInfo(excelfile);

            using (ExcelPackage package = new ExcelPackage(existingFile))
            {
                ExcelWorksheet worksheet = package.Workbook.Worksheets[1];

                int colCount_ = worksheet.Dimension.End.Column;  //get Column Count
                int rowCount_ = worksheet.Dimension.End.Row;     //get row count

                // A sheet with fewer than two used rows gives a table with no columns, even when
                // fHasHeader is false.
                if (rowCount_ < 2) return dt;

                int startRow_ = 1;

                if (fHasHeader)
                {
                    startRow_ = 1;
                    for (int col = 1; col <= colCount_; col++)
                    {
                        string columnName = "";

                        if (worksheet.Cells[startRow_, col].Value != null)
                        {
                            columnName = worksheet.Cells[startRow_, col].Value.ToString().Trim();
                        }
                        // DataTable gives an empty header a default name and throws
                        // DuplicateNameException on a repeated one.
                        dt.Columns.Add(columnName);
                    }
                    startRow_++;
                }
                else
                {
                    for (int col = 1; col <= colCount_; col++)
                    {
                        dt.Columns.Add("Col" + col.ToString());
                    }
                }

                for (int row = startRow_; row <= rowCount_; row++)
                {
                    DataRow dr = dt.NewRow();

                    for (int col = 1; col <= colCount_; col++)
                    {
                        string colvalue = string.Empty;
                        if (worksheet.Cells[row, col].Value != null)
                        {
                            colvalue = worksheet.Cells[row, col].Value.ToString().Trim();
                        }

                        // Worksheet columns are 1-based and DataRow indexes 0-based.
                        dr[col - 1] = colvalue;
                    }

                    dt.Rows.Add(dr);
                }

                return dt;
            }
        }

        public static FileInfo GetFileInfo(string directory, string file)

        {

            string OutputPath = directory;

            // Path.Combine returns file alone when it is a rooted path, ignoring directory.
            FileInfo fi = new FileInfo(Path.Combine(OutputPath, file));

            return fi;
        }
    }
}
