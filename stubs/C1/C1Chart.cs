// Stand-in for ComponentOne C1Chart (C1.Win.C1Chart): an XY line chart of data series over two axes
// (dates on X as OLE Automation numbers), drawn with System.Drawing and saved as an image.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace C1.Win.C1Chart
{
    /// <summary>
    /// Imitates a C1Chart XY plot: series data are copied into arrays, Range sets each axis span,
    /// and Draw scales the series into a fixed-margin plot box, so painting on screen and SaveImage
    /// render the same picture.
    /// </summary>
    public enum Chart2DTypeEnum { XYPlot }
    public enum LinePatternEnum { Solid, Dash, DashDotDot }
    public enum FormatEnum { DateShort }
    public enum GradientStyleEnum { None }
    public enum ColorGeneration { StandardColors }

    public class Style
    {
        public Color ForeColor { get; set; }
        public GradientStyleEnum GradientStyle { get; set; }
    }

    public class LineStyle
    {
        public Color Color { get; set; } = Color.Black;
        public LinePatternEnum Pattern { get; set; }
        public int Thickness { get; set; } = 1;
    }

    public class SymbolStyle
    {
        public Color Color { get; set; } = Color.Black;
    }

    public class ChartDataArray
    {
        internal double[] Values = new double[0];

        /// <summary>Copies numbers or dates (as OLE Automation dates) in.</summary>
        public void CopyDataIn(Array data)
        {
            Values = data.Cast<object>().Select(v => v is DateTime d ? d.ToOADate() : Convert.ToDouble(v)).ToArray();
        }
    }

    public class ChartDataSeries
    {
        public ChartDataArray X { get; } = new ChartDataArray();
        public ChartDataArray Y { get; } = new ChartDataArray();
        public LineStyle LineStyle { get; } = new LineStyle();
        public SymbolStyle SymbolStyle { get; } = new SymbolStyle();
        public string Label { get; set; }
        public bool LegendEntry { get; set; }
    }

    public class ChartDataSeriesCollection : List<ChartDataSeries>
    {
        public ChartDataSeries AddNewSeries()
        {
            ChartDataSeries s = new ChartDataSeries();
            Add(s);
            return s;
        }
    }

    public class ChartData
    {
        public ChartDataSeriesCollection SeriesList { get; } = new ChartDataSeriesCollection();
    }

    public class ChartGroup
    {
        public Chart2DTypeEnum ChartType { get; set; }
        public ChartData ChartData { get; } = new ChartData();
    }

    public class ChartGroups
    {
        public ChartGroup Group0 { get; } = new ChartGroup();
    }

    public class Axis
    {
        public FormatEnum AnnoFormat { get; set; }
        public string AnnoFormatString { get; set; }
        public int AnnotationRotation { get; set; }
        public bool AutoMinor { get; set; }
        public double Min { get; set; } = double.NaN;
        public double Max { get; set; } = double.NaN;
        public double Origin { get; set; }
        public string Text { get; set; }
        public Font Font { get; set; }
        public Color ForeColor { get; set; } = Color.Black;
        internal bool Dates;
    }

    public class Area
    {
        public Axis AxisX { get; } = new Axis { Dates = true };
        public Axis AxisY { get; } = new Axis();
        public Style Style { get; } = new Style();
    }

    public class C1Chart : Control
    {
        public ChartGroups ChartGroups { get; } = new ChartGroups();
        public Area ChartArea { get; } = new Area();
        /// <summary>
        /// ColorGeneration is stored but never read, so series colours come only from their
        /// LineStyle and SymbolStyle, which default to black; the real chart gives each series its
        /// own default colour.
        /// </summary>
        public ColorGeneration ColorGeneration { get; set; }

        public void SaveImage(Stream stream, ImageFormat format)
        {
            using (Bitmap bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height)))
            {
                using (Graphics g = Graphics.FromImage(bmp))
                    Draw(g, new Rectangle(Point.Empty, bmp.Size));
                bmp.Save(stream, format);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Draw(e.Graphics, ClientRectangle);
        }

        /// <summary>Axes with five labels each, the series as lines, and a legend of the labelled series.</summary>
        void Draw(Graphics g, Rectangle bounds)
        {
            g.Clear(BackColor);
            g.SmoothingMode = SmoothingMode.AntiAlias;
            List<ChartDataSeries> series = ChartGroups.Group0.ChartData.SeriesList;
            Axis ax = ChartArea.AxisX, ay = ChartArea.AxisY;
            Range(ax, series.SelectMany(s => s.X.Values), out double x0, out double x1);
            Range(ay, series.SelectMany(s => s.Y.Values), out double y0, out double y1);
            // The plot box uses fixed margins of 70, 30, 100 and 80 pixels, where the library lays
            // the chart out by itself, so long labels or a wide legend can be cut off.
            Rectangle plot = Rectangle.FromLTRB(bounds.Left + 70, bounds.Top + 30, bounds.Right - 100, bounds.Bottom - 80);
            Func<double, float> px = v => plot.Left + (float)((v - x0) / (x1 - x0) * plot.Width);
            Func<double, float> py = v => plot.Bottom - (float)((v - y0) / (y1 - y0) * plot.Height);
            g.DrawRectangle(Pens.Black, plot);
            Font fx = ax.Font ?? Font, fy = ay.Font ?? Font;
            for (int i = 0; i <= 4; i++)
            {
                double vx = x0 + (x1 - x0) * i / 4, vy = y0 + (y1 - y0) * i / 4;
                // AnnoFormat, AutoMinor and Origin are never read: date labels use only
                // AnnoFormatString, with the short date pattern as fallback, and each axis always
                // gets exactly five labels and no minor ticks, whereas C1Chart chooses its own
                // tick spacing.
                string lx = ax.Dates ? DateTime.FromOADate(vx).ToString(ax.AnnoFormatString ?? "d") : vx.ToString("G4");
                GraphicsState st = g.Save();
                g.TranslateTransform(px(vx), plot.Bottom + fx.Height);
                g.RotateTransform(-ax.AnnotationRotation);
                using (Brush b = new SolidBrush(ax.ForeColor))
                    g.DrawString(lx, fx, b, -g.MeasureString(lx, fx).Width, 0);
                g.Restore(st);
                using (Brush b = new SolidBrush(ay.ForeColor))
                    g.DrawString(vy.ToString("G4"), fy, b, plot.Left - 4 - g.MeasureString(vy.ToString("G4"), fy).Width, py(vy) - fy.Height / 2);
            }
            g.DrawString(ax.Text ?? "", Font, Brushes.Black, plot.Left + plot.Width / 2, bounds.Bottom - Font.Height - 4);
            g.DrawString(ay.Text ?? "", Font, Brushes.Black, bounds.Left + 4, bounds.Top + 8);
            g.SetClip(plot);
            foreach (ChartDataSeries s in series)
            {
                PointF[] pts = s.X.Values.Zip(s.Y.Values, (x, y) => new PointF(px(x), py(y))).ToArray();
                using (Pen pen = new Pen(s.LineStyle.Color, s.LineStyle.Thickness))
                {
                    pen.DashStyle = s.LineStyle.Pattern == LinePatternEnum.Dash ? DashStyle.Dash
                        : s.LineStyle.Pattern == LinePatternEnum.DashDotDot ? DashStyle.DashDotDot : DashStyle.Solid;
                    if (pts.Length > 1)
                        g.DrawLines(pen, pts);
                }
                using (Brush b = new SolidBrush(s.SymbolStyle.Color))
                    foreach (PointF p in pts)
                        g.FillEllipse(b, p.X - 3, p.Y - 3, 6, 6);
            }
            g.ResetClip();
            int ly = plot.Top;
            foreach (ChartDataSeries s in series.Where(s => s.LegendEntry))
            {
                using (Pen pen = new Pen(s.LineStyle.Color, 2))
                    g.DrawLine(pen, plot.Right + 8, ly + Font.Height / 2, plot.Right + 28, ly + Font.Height / 2);
                g.DrawString(s.Label ?? "", Font, Brushes.Black, plot.Right + 32, ly);
                ly += Font.Height + 4;
            }
        }

        /// <summary>The axis range: its Min and Max where set, else the data's, never empty.</summary>
        static void Range(Axis a, IEnumerable<double> data, out double min, out double max)
        {
            List<double> v = data.ToList();
            min = !double.IsNaN(a.Min) ? a.Min : v.Count > 0 ? v.Min() : 0;
            max = !double.IsNaN(a.Max) ? a.Max : v.Count > 0 ? v.Max() : 1;
            if (max <= min)
                max = min + 1;
        }
    }
}
