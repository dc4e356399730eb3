/*
 * Turns rows from the priority and cell-style models into named C1FlexGrid cell styles kept in one
 * static list. Grids can then look those styles up by code, register their names, test whether a
 * cell counts as selected, and render text as an HTML span. Initialize must run before GetStyle or
 * SetFgStyles, because both read only that list, which starts empty.
 */
using C1.Win.C1FlexGrid;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using prineTia.Framework;
using xLab.Common;

namespace xLab
{
    public class FlexGridHelper
    {
        /// <summary>
        /// Pairs a lookup code with the CellStyle built for it; name holds the style object, not a
        /// string.
        /// </summary>
        public class PriorityColors
        {
            public string code { get; set; }
            public CellStyle name { get; set; }
        }
        private static xParamDictionary StyleToHtml = new xParamDictionary() {
            { "Bold", "<strong>" },
            { "Italic", "<em>" },
            { "Strikeout", "<strike>" },
            { "Underline", "<u>" }
        };

        /// <summary>
        /// Shared by every caller; Initialize appends without clearing, so a second call adds
        /// duplicate entries.
        /// </summary>
        public static List<PriorityColors> PriorityColor = new List<PriorityColors>();

        public static void Initialize()
        {
            FontConverter fc = new FontConverter();

            // Priorities are added before cell styles, so when a code appears in both, Find in
            // GetStyle returns the priority entry. Font strings are parsed invariantly, e.g.
            // "Arial, 9pt".
            foreach (PriorityDto prioritydto in PriorityModel.ReadAll())
                AddCellStyle(prioritydto.code, ColorTranslator.FromHtml(prioritydto.backcolor), ColorTranslator.FromHtml(prioritydto.forecolor), (Font)fc.ConvertFromInvariantString(prioritydto.font));

            foreach (CellStyleDto cellstyledto in CellStyleModel.ReadAll())
                AddCellStyle(cellstyledto.stylename, ColorTranslator.FromHtml(cellstyledto.backcolor), ColorTranslator.FromHtml(cellstyledto.forecolor), (Font)fc.ConvertFromInvariantString(cellstyledto.font));
        }

        public static void SetFgStyles(C1FlexGrid fg_)
        {
            foreach (var priority in PriorityColor)
                fg_.Styles.Add(priority.name.Name);
        }

        public static CellStyle GetStyle(string priority_)
        {
            // Unknown codes fall back to the "RR" entry; if that is missing too, priority stays
            // null and reading name throws NullReferenceException.
            PriorityColors priority = PriorityColor.Find(c => c.code == priority_);
            if (priority == null) 
                priority = PriorityColor.Find(c => c.code == "RR");
            return priority.name;
        }

        public static void AddCellStyle(string name, Color backcolor, Color forecolor, Font font = null)
        {
            // A separate grid is created only to obtain a CellStyle from its Styles collection.
            C1FlexGrid fg = new C1FlexGrid();
            PriorityColors priority = new PriorityColors();
            priority.code = name;
            priority.name = fg.Styles.Add(name);
            priority.name.BackColor = backcolor;
            priority.name.ForeColor = forecolor;
            if (font != null)
                priority.name.Font = (Font)font;
            PriorityColor.Add(priority);
        }

        public static bool IsSelected(C1FlexGrid fg_, int row_, int col_)
        {
            // Only these five style names mark a cell as not selected; any other style, including
            // the default, counts as selected.
            if (fg_.GetCellStyle(row_, col_).Name == "NotSelected" || 
                fg_.GetCellStyle(row_, col_).Name == "Deleted" ||
                fg_.GetCellStyle(row_, col_).Name == "NoReimburse" ||
                fg_.GetCellStyle(row_, col_).Name == "NoWorklist" ||
                fg_.GetCellStyle(row_, col_).Name == "PlaceHolder")
                return false;

            return true;
        }

        public static string HtmlFromText(string text_, Font font_, Color forecolor, Color backcolor)
        {
            string style = string.Empty;
            string fontFamily = font_.FontFamily.Name.ToString();
            string fontSize = font_.Size.ToString();
            StringBuilder temp = new StringBuilder();
            // For Arial at 9 points this yields "<span style='font-family:Arial; font-size:9pt'>".
            // Color.Name gives a known name such as "Red", or an ARGB hex string otherwise.
            temp.Append("<span style='font-family:" + fontFamily + "; font-size:" + fontSize + "pt'>");
            temp.Append("<span style='color:" + forecolor.Name + "; background-color:" + backcolor.Name + ";");

            if (font_.Bold)
            {
                style = StyleToHtml.ParamString("Bold", "");
                temp.Append("text-decoration:" + style + ";");
            }
            if (font_.Italic)
            {
                style = StyleToHtml.ParamString("Italic", "");
                temp.Append("text-decoration:" + style + ";");
            }
            if (font_.Strikeout)
            {
                style = StyleToHtml.ParamString("Strikeout", "");
                temp.Append("text-decoration:" + style + ";");
            }
            if (font_.Underline)
            {
                style = StyleToHtml.ParamString("Underline", "");
                temp.Append("text-decoration:" + style + ";");
            }
            // Escaping turns characters such as < and & into entities so the text cannot alter the
            // markup.
            text_ = System.Security.SecurityElement.Escape(text_);

            temp.Append("'>" + text_ + "</span>");

            return temp.ToString();
        }

    }
}
