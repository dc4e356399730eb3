// Stand-in for CrystalDecisions.CrystalReports.Engine: ReportDocument does not lay out the .rpt
// file it loads (that needs the Crystal engine); it renders the data it is given, table by table,
// as a listing: a PDF through PDFsharp, Word as RTF, or tab-separated text.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using CrystalDecisions.Shared;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace CrystalDecisions.CrystalReports.Engine
{
    public class ReportDocument : Component
    {
        private readonly List<DataTable> _tables = new List<DataTable>();

        /// <summary>The file name of the loaded report.</summary>
        public string Name { get; private set; }

        /// <summary>Embedded reports come from the layout, so a stand-in report has none.</summary>
        public List<ReportDocument> Subreports { get; } = new List<ReportDocument>();

        public ReportDefinition ReportDefinition { get; } = new ReportDefinition();

        public DataDefinition DataDefinition { get; } = new DataDefinition();

        public void Load(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                throw new CrystalReportsException("Load report failed: no report file was given.");
            Name = Path.GetFileName(filename);
        }

        /// <summary>Takes a DataSet, a DataTable, a list of objects or one object (one row of its
        /// public fields and properties).</summary>
        public void SetDataSource(object dataSource)
        {
            _tables.Clear();
            if (dataSource is DataSet set)
                _tables.AddRange(set.Tables.Cast<DataTable>());
            else if (dataSource is DataTable table)
                _tables.Add(table);
            else
                _tables.Add(ToTable(dataSource as IEnumerable ?? new[] { dataSource }));
        }

        private static DataTable ToTable(IEnumerable items)
        {
            List<object> list = items.Cast<object>().ToList();
            var table = new DataTable(list.Count > 0 ? list[0].GetType().Name : "Data");
            if (list.Count == 0) return table;
            List<MemberInfo> members = list[0].GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m is FieldInfo || (m is PropertyInfo p && p.GetIndexParameters().Length == 0)).ToList();
            foreach (MemberInfo m in members)
                table.Columns.Add(m.Name, typeof(object));
            foreach (object item in list)
                table.Rows.Add(members.Select(m => (m is FieldInfo f ? f.GetValue(item) : ((PropertyInfo)m).GetValue(item)) ?? DBNull.Value).ToArray());
            return table;
        }

        /// <summary>The report name, then for each table its name, column names and rows, the cells
        /// joined by the separator.</summary>
        internal IEnumerable<string> Listing(string separator)
        {
            yield return Path.GetFileNameWithoutExtension(Name);
            foreach (DataTable table in _tables)
            {
                yield return string.Empty;
                yield return table.TableName;
                yield return string.Join(separator, table.Columns.Cast<DataColumn>().Select(c => c.ColumnName));
                foreach (DataRow row in table.Rows)
                    yield return string.Join(separator, row.ItemArray.Select(v => v is byte[] b ? "(" + b.Length + " bytes)" : Convert.ToString(v)));
            }
        }

        public Stream ExportToStream(ExportFormatType formatType)
        {
            var stream = new MemoryStream();
            if (formatType == ExportFormatType.PortableDocFormat)
                WritePdf(stream);
            else
            {
                string text = formatType == ExportFormatType.WordForWindows
                    ? @"{\rtf1\ansi\deff0{\fonttbl{\f0 Arial;}}\f0\fs18 " + string.Concat(Listing("\t").Select(l => Rtf(l) + @"\par ")) + "}"
                    : string.Join("\r\n", Listing("\t"));
                byte[] bytes = Encoding.UTF8.GetBytes(text);
                stream.Write(bytes, 0, bytes.Length);
            }
            stream.Position = 0;
            return stream;
        }

        private static string Rtf(string line)
        {
            var sb = new StringBuilder();
            foreach (char c in line)
                sb.Append(c == '\\' || c == '{' || c == '}' ? "\\" + c : c == '\t' ? @"\tab " : c > 127 ? @"\u" + (short)c + "?" : c.ToString());
            return sb.ToString();
        }

        private void WritePdf(Stream stream)
        {
            // PDFsharp finds no system fonts off Windows; the resolver of its package brings its own.
            if (GlobalFontSettings.FontResolver == null)
                GlobalFontSettings.FontResolver = new PdfSharp.Snippets.Font.FailsafeFontResolver();
            var font = new XFont("Arial", 9);
            var bold = new XFont("Arial", 9, XFontStyleEx.Bold);
            using (var pdf = new PdfDocument())
            {
                // Mono's deflate leaves compressed streams unfinished, so nothing is compressed.
                pdf.Options.NoCompression = true;
                pdf.Options.CompressContentStreams = false;
                PdfPage page = pdf.AddPage();
                XGraphics g = XGraphics.FromPdfPage(page);
                double y = 40;
                List<string> lines = Listing(" | ").ToList();
                for (int i = 0; i < lines.Count; i++)
                {
                    // The title and the table names (after a blank line) are bold; long rows wrap.
                    XFont f = i == 0 || (i > 1 && lines[i - 1].Length == 0) ? bold : font;
                    foreach (string part in Wrap(lines[i], f, g, page.Width.Point - 80).ToList())
                    {
                        if (y > page.Height.Point - 40)
                        {
                            g.Dispose();
                            page = pdf.AddPage();
                            g = XGraphics.FromPdfPage(page);
                            y = 40;
                        }
                        g.DrawString(part, f, XBrushes.Black, 40, y + f.Height);
                        y += f.Height * 1.2;
                    }
                }
                g.Dispose();
                pdf.Save(stream, false);
            }
        }

        private static IEnumerable<string> Wrap(string line, XFont font, XGraphics g, double width)
        {
            string rest = line;
            while (rest.Length > 0 && g.MeasureString(rest, font).Width > width)
            {
                int n = rest.Length - 1;
                while (n > 1 && g.MeasureString(rest.Substring(0, n), font).Width > width) n--;
                yield return rest.Substring(0, n);
                rest = rest.Substring(n);
            }
            yield return rest;
        }

        /// <summary>Prints the PDF on the default printer through the lp command; start and end
        /// page 0 print every page.</summary>
        public void PrintToPrinter(int nCopies, bool collated, int startPageN, int endPageN)
        {
            string file = Path.GetTempFileName();
            using (Stream pdf = ExportToStream(ExportFormatType.PortableDocFormat))
            using (FileStream f = File.Create(file))
                pdf.CopyTo(f);
            string args = "-n " + nCopies + (collated ? " -o collate=true" : "") + (startPageN > 0 ? " -P " + startPageN + "-" + endPageN : "") + " \"" + file + "\"";
            using (Process lp = Process.Start(new ProcessStartInfo("lp", args) { UseShellExecute = false }))
            {
                lp.WaitForExit();
                File.Delete(file);
                if (lp.ExitCode != 0) throw new CrystalReportsException("Printing failed: lp exited with code " + lp.ExitCode + ".");
            }
        }

        public void Close()
        {
            _tables.Clear();
        }
    }

    /// <summary>Base of the report classes generated from an .rpt file.</summary>
    public class ReportClass : ReportDocument
    {
        public virtual string ResourceName { get; set; }
        public virtual bool NewGenerator { get; set; }
        public virtual string FullResourceName { get; set; }
    }

    public class ReportDefinition
    {
        public List<Section> Sections { get; } = new List<Section>();
    }

    public class DataDefinition
    {
        public List<IParameterField> ParameterFields { get; } = new List<IParameterField>();
    }

    public class Section
    {
    }
}
