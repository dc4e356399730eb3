// Stand-in for ComponentOne C1SuperTooltip (C1.Win.C1SuperTooltip.C1SuperLabel): a label whose text
// is simple HTML; the runs of <span style='color:..; background-color:..; font-family:..;
// font-size:..pt'> that the callers build are drawn in their colours and fonts.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace C1.Win.C1SuperTooltip
{
    public class C1SuperLabel : Control
    {
        static readonly Regex Tag = new Regex(@"<(/?)span(?:\s+style\s*=\s*['""]([^'""]*)['""])?\s*>|<[^>]*>", RegexOptions.IgnoreCase);

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawToGraphics(e.Graphics, ClientRectangle);
        }

        /// <summary>Draws the runs left to right on one line in the rectangle.</summary>
        public void DrawToGraphics(Graphics g, Rectangle bounds)
        {
            Stack<string> styles = new Stack<string>();
            float x = bounds.X;
            int at = 0;
            foreach (Match m in Tag.Matches((Text ?? "") + "<end>"))
            {
                string run = WebUtility.HtmlDecode(Text.Substring(at, Math.Min(m.Index, Text.Length) - at));
                at = Math.Min(m.Index + m.Length, Text.Length);
                if (run.Length > 0)
                {
                    string css = string.Join(";", styles.ToArray());
                    float size = float.TryParse(Css(css, "font-size")?.Replace("pt", ""), out float s) ? s : Font.SizeInPoints;
                    using (Font font = new Font(Css(css, "font-family") ?? Font.FontFamily.Name, size, Font.Style))
                    {
                        SizeF sz = g.MeasureString(run, font);
                        RectangleF rc = new RectangleF(x, bounds.Y, Math.Min(sz.Width, bounds.Right - x), bounds.Height);
                        string back = Css(css, "background-color");
                        if (back != null)
                            using (Brush b = new SolidBrush(ToColor(back)))
                                g.FillRectangle(b, rc);
                        string fore = Css(css, "color");
                        using (Brush b = new SolidBrush(fore != null ? ToColor(fore) : ForeColor))
                        using (StringFormat f = new StringFormat(StringFormatFlags.NoWrap) { LineAlignment = StringAlignment.Center })
                            g.DrawString(run, font, b, rc, f);
                        x += sz.Width;
                    }
                }
                if (m.Groups[1].Value == "/" && styles.Count > 0)
                    styles.Pop();
                else if (m.Value.StartsWith("<span", StringComparison.OrdinalIgnoreCase))
                    styles.Push(m.Groups[2].Value);
            }
        }

        /// <summary>A colour by name, or by the hex ARGB name an unnamed colour has.</summary>
        static Color ToColor(string name)
        {
            Color c = Color.FromName(name);
            return c.IsKnownColor || !int.TryParse(name, NumberStyles.HexNumber, null, out int argb) ? c : Color.FromArgb(argb);
        }

        /// <summary>The first value of a property in the joined style text (inner spans come first).</summary>
        static string Css(string css, string name)
        {
            foreach (string part in css.Split(';'))
            {
                string[] kv = part.Split(new[] { ':' }, 2);
                if (kv.Length == 2 && kv[0].Trim().Equals(name, StringComparison.OrdinalIgnoreCase))
                    return kv[1].Trim();
            }
            return null;
        }
    }
}
