// Stand-in for ComponentOne C1FlexGrid (C1.Win.C1FlexGrid): printing through System.Drawing.Printing,
// images of cell ranges, and saving to CSV or Excel (.xlsx through EPPlus).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Text;
using OfficeOpenXml;
using GridRow = C1.Win.C1FlexGrid.Row;

namespace C1.Win.C1FlexGrid
{
    public partial class C1FlexGridBase
    {
        /// <summary>
        /// Gives the grid printing, range images and file export. PrintParameters builds one print
        /// document on first use, and its BeginPrint resets the page cursor. PrintPage then fills
        /// each page with the fixed rows and as many following rows as fit, while SaveGrid sends
        /// the rows from Table to a CSV file or an EPPlus workbook.
        /// </summary>
        GridPrinter _printer;
        string _printHeader;
        PrintGridFlags _printFlags;
        int _printNext, _printPage;

        /// <summary>Print settings; the document prints the visible rows with the fixed rows on every page.</summary>
        public GridPrinter PrintParameters
        {
            get
            {
                if (_printer != null)
                    return _printer;
                PrintDocument doc = new PrintDocument();
                doc.BeginPrint += (s, e) => { _printNext = _rows.Fixed; _printPage = 0; UpdateLayout(); };
                doc.PrintPage += PrintPage;
                return _printer = new GridPrinter(doc);
            }
        }

        public void PrintGrid(string docName, PrintGridFlags flags)
        {
            _printHeader = docName;
            _printFlags = flags;
            PrintParameters.PrintDocument.DocumentName = docName;
            // Only ShowPreviewDialog and FitToPage are tested, so any other flag, such as one
            // asking for a print dialog, has no effect, whereas C1FlexGrid honours them.
            if ((flags & PrintGridFlags.ShowPreviewDialog) != 0)
                PrintParameters.PrintPreviewDialog.ShowDialog();
            else
                PrintParameters.PrintDocument.Print();
        }

        void PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle m = e.MarginBounds;
            float y = m.Top;
            string header = _printHeader ?? PrintParameters.PrintDocument.DocumentName;
            if (!string.IsNullOrEmpty(header))
            {
                g.DrawString(header.Trim(), PrintParameters.HeaderFont, Brushes.Black, m.Left, y);
                y += PrintParameters.HeaderFont.GetHeight(g) + 4;
            }
            float footer = PrintParameters.FooterFont.GetHeight(g) + 4;
            List<Cell> cols = Place(_cols._list.Where(c => c.Visible).Select(c => new KeyValuePair<int, int>(c._index, c.Width)), 0);
            int width = cols.Count == 0 ? 0 : cols[cols.Count - 1].Pos + cols[cols.Count - 1].Size;
            float scale = (_printFlags & PrintGridFlags.FitToPage) != 0 && width > m.Width ? (float)m.Width / width : 1;
            float room = (m.Bottom - footer - y) / scale;
            List<GridRow> rows = FixedRows.ToList();
            float used = rows.Sum(r => RowHeight(r));
            while (_printNext < _rows.Count && (used + RowHeight(_rows[_printNext]) <= room || rows.Count == FixedRows.Count()))
            {
                GridRow r = _rows[_printNext++];
                if (!Shows(r))
                    continue;
                rows.Add(r);
                used += RowHeight(r);
            }
            g.TranslateTransform(m.Left, y);
            g.ScaleTransform(scale, scale);
            DrawCells(g, Place(rows.Select(r => new KeyValuePair<int, int>(r._index, RowHeight(r))), 0), cols, false);
            g.ResetTransform();
            g.DrawString("Page " + ++_printPage, PrintParameters.FooterFont, Brushes.Black, m.Left, m.Bottom - footer + 4);
            e.HasMorePages = _printNext < _rows.Count;
        }

        static List<Cell> Place(IEnumerable<KeyValuePair<int, int>> sizes, int pos)
        {
            List<Cell> list = new List<Cell>();
            foreach (KeyValuePair<int, int> s in sizes)
            {
                list.Add(new Cell(s.Key, pos, s.Value));
                pos += s.Value;
            }
            return list;
        }

        /// <summary>A picture of the cells row1..row2 by col1..col2, under the fixed rows.</summary>
        public Image CreateImage(int row1, int col1, int row2, int col2)
        {
            UpdateLayout();
            IEnumerable<GridRow> rows = FixedRows.Concat(_rows._list.Skip(row1).Take(row2 - row1 + 1).Where(Shows));
            List<Cell> r = Place(rows.Select(x => new KeyValuePair<int, int>(x._index, RowHeight(x))), 0);
            List<Cell> c = Place(_cols._list.Skip(col1).Take(col2 - col1 + 1).Where(x => x.Visible).Select(x => new KeyValuePair<int, int>(x._index, x.Width)), 0);
            Bitmap bmp = new Bitmap(Math.Max(1, c.Sum(x => x.Size) + 1), Math.Max(1, r.Sum(x => x.Size) + 1));
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.White);
                g.TranslateTransform(1, 1);
                DrawCells(g, r, c, false);
            }
            return bmp;
        }

        public void SaveGrid(string fileName, FileFormatEnum format, FileFlags flags) => Extensions.SaveGrid(this, fileName, format, flags, Encoding.UTF8);

        /// <summary>The visible cells as text, row by row (the fixed rows only with IncludeFixedCells).</summary>
        internal IEnumerable<string[]> Table(FileFlags flags)
        {
            bool fixedToo = (flags & FileFlags.IncludeFixedCells) != 0, shown = (flags & FileFlags.AsDisplayed) != 0;
            List<Column> cols = _cols._list.Where(c => c.Visible && (fixedToo || c._index >= _cols.Fixed)).ToList();
            foreach (GridRow r in _rows._list.Where(x => Shows(x) && (fixedToo || x._index >= _rows.Fixed)))
                yield return cols.Select(c => shown ? GetDataDisplay(r._index, c._index) : Convert.ToString(r.Get(c))).ToArray();
        }
    }

    public static class Extensions
    {
        public static void SaveGrid(C1FlexGridBase grid, string fileName, FileFormatEnum format, FileFlags flags, Encoding encoding)
        {
            if (format == FileFormatEnum.Excel)
            {
                SaveXlsx(grid, fileName, flags);
                return;
            }
            // Every format other than Excel is written comma-separated, unlike C1FlexGrid, which
            // writes tabs for its tab-delimited format.
            using (StreamWriter w = new StreamWriter(fileName, false, encoding))
                foreach (string[] row in grid.Table(flags))
                    w.WriteLine(string.Join(",", row.Select(v => v.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + v.Replace("\"", "\"\"") + "\"" : v)));
        }

        public static void SaveExcel(C1FlexGridBase grid, string fileName) => SaveXlsx(grid, fileName, FileFlags.AsDisplayed | FileFlags.IncludeFixedCells);

        static void SaveXlsx(C1FlexGridBase grid, string fileName, FileFlags flags)
        {
            if (File.Exists(fileName))
                File.Delete(fileName);
            using (ExcelPackage p = new ExcelPackage(new FileInfo(fileName)))
            {
                ExcelWorksheet ws = p.Workbook.Worksheets.Add("Sheet1");
                int r = 1;
                foreach (string[] row in grid.Table(flags))
                {
                    for (int c = 0; c < row.Length; c++)
                        ws.Cells[r, c + 1].Value = row[c];
                    r++;
                }
                p.Save();
            }
        }
    }
}
