/*
 * Paints one owner-drawn combo box row. It fills the background, then lays the texts out left to
 * right in cells of the given widths, cutting long text with an ellipsis.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Draws one item of an owner-drawn combo box as columns of text.
    /// </summary>
    internal static class ComboDraw
        {
        internal static void DrawColumns(DrawItemEventArgs e_, IList<string> texts_, IList<int> widths_, Color back_)
            {
            // A selected row is painted with the system highlight colours instead of back_ and the
            // item's fore colour.
            bool selected = (e_.State & DrawItemState.Selected) != 0;
            using (Brush brush = new SolidBrush(selected ? SystemColors.Highlight : back_))
                e_.Graphics.FillRectangle(brush, e_.Bounds);
            int x = e_.Bounds.X;
            for (int i = 0; i < texts_.Count; i++)
                {
                // A width of 0 or less hides the column and does not advance x.
                if (widths_[i] <= 0) continue;
                Rectangle cell = new Rectangle(x, e_.Bounds.Y, widths_[i], e_.Bounds.Height);
                TextRenderer.DrawText(e_.Graphics, texts_[i], e_.Font, cell, selected ? SystemColors.HighlightText : e_.ForeColor,
                                      TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
                x += widths_[i];
                }
            // Draws the focus outline over the cells, and only when the item has focus.
            e_.DrawFocusRectangle();
            }
        }

    //##################################################################################################################
    }
