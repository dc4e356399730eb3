/*
 * Moves the current cell of a C1FlexGrid to the next or previous visible column in response to
 * Tab, Shift+Tab and the Left and Right arrows, wrapping at the ends of the visible range. The
 * caller supplies the first and last visible column indexes, and every method skips hidden columns
 * between them with the same scan. MoveToColTab handles keys while the grid is not editing.
 * TabMoveToCol and ArrowMoveToCol handle keys inside a cell editor, using its caret position and
 * text length, and call FinishEditing before they wrap. Only the Tab methods can move to another
 * row, and only when fMoveRow is set.
 */
using System.Linq;
using System.Windows.Forms;
using C1;

using C1.Win.C1FlexGrid;

namespace xLab.Common
{
    public class FlexGridColMoveImpl
    {
        /// <summary>
        /// Handles Tab and Shift+Tab outside the editor; when col is greater than lastVisableCol,
        /// Tab does nothing.
        /// </summary>
        public static void MoveToColTab(C1FlexGrid fg, KeyEventArgs e, int row, int col, int firstVisableCol, int lastVisableCol, bool fMoveRow)
        {
            // The second branch matches Shift+Tab, because LButton (1) combined with Back (8) has
            // the same value as Tab (9).
            if (e.KeyData == Keys.Tab)
            {
                if (col < lastVisableCol)
                {
                    int i = col + 1;
                    // Scans forward past hidden columns. For example, with col 2, columns 3 and 4
                    // hidden and lastVisableCol 6, the scan stops at 5. If it reaches
                    // lastVisableCol while that column is still hidden, i becomes -1 and the
                    // selection stays where it is.
                    while (!fg.Cols[i].Visible)
                    {
                        if (i == lastVisableCol)
                        {
                            i = -1;
                            break;
                        }
                        else
                        {
                            i = i + 1;
                        }
                    }
                    if (i != -1) fg.Select(row, i);
                }
                else if (col == lastVisableCol)
                {
                    // Wraps to the first visible column of the next row, or of the same row when
                    // fMoveRow is false or this is the last row.
                    if (fMoveRow && row < fg.Rows.Count - 1)
                    {
                        fg.Select(row + 1, firstVisableCol);
                    }
                    else
                    {
                        fg.Select(row, firstVisableCol);
                    }
                }
            }// end of Key.Tab
            else if (e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                if (col == firstVisableCol)
                {
                    // Goes back a row only from row 2 onward; from row 1 or lower it wraps to the
                    // last visible column of the same row.
                    if (fMoveRow && row > 1 && fg.Rows.Count > 1)
                    {
                        fg.Select(row - 1, lastVisableCol);
                    }
                    else
                    {
                        fg.Select(row, lastVisableCol);
                    }
                }
                else
                {
                    int i = col - 1;
                    while (!fg.Cols[i].Visible)
                    {
                        if (i == firstVisableCol)
                        {
                            i = -1;
                            break;
                        }
                        else
                        {
                            i = i - 1;
                        }
                    }
                    if (i != -1) fg.Select(row, i);
                }
            }// end of Keys.Tab+ Keys.Shift
        }// end of methods MoveToColTab

        /// <summary>
        /// Handles Tab and Shift+Tab while a cell editor is open, given the editor's selection
        /// length, caret start and text length.
        /// </summary>
        public static void TabMoveToCol(C1FlexGrid fg, C1.Win.C1FlexGrid.KeyEditEventArgs e, int selectionlength, int selectionstart, int textlen, int firstVisableCol, int lastVisableCol, bool fMoveRow)
        {
            // When editor text is selected, the edit is committed first, before any move.
            if (selectionlength > 0)
            {
                fg.Select(e.Row, e.Col);
                fg.FinishEditing();
            }
            // Moves only when the caret is at the start or the end of the text, so Tab inside the
            // text does not leave the cell.
            if ((selectionstart == textlen || selectionstart == 0) && e.KeyData == Keys.Tab)
            {
                if (e.Col < lastVisableCol)
                {
                    int i = e.Col + 1;
                    while (!fg.Cols[i].Visible)
                    {
                        if (i == lastVisableCol)
                        {
                            i = -1;
                            break;
                        }
                        else
                        {
                            i = i + 1;
                        }
                    }
                    if (i != -1) fg.Select(e.Row, i);
                }
                else
                {
                    // Reselecting the cell and calling FinishEditing commits the edit before the
                    // selection wraps to another cell.
                    fg.Select(e.Row, e.Col);
                    fg.FinishEditing();
                    if (fMoveRow && e.Row < fg.Rows.Count - 1)
                    {
                        fg.Select(e.Row + 1, firstVisableCol);
                    }
                    else
                    {
                        fg.Select(e.Row, firstVisableCol);
                    }
                }
            }// End of Keys.Tab
            // This check is separate from the Tab check. A key matches at most one of them, so the
            // two moves never both run.
            if ((selectionstart == textlen || selectionstart == 0) && e.KeyData == (Keys.LButton | Keys.Back | Keys.Shift))
            {
                if (e.Col == firstVisableCol)
                {
                    fg.Select(e.Row, e.Col);
                    fg.FinishEditing();
                    if (fMoveRow && e.Row > 1 && fg.Rows.Count > 1)
                    {
                        fg.Select(e.Row - 1, lastVisableCol);
                    }
                    else
                    {
                        fg.Select(e.Row, lastVisableCol);
                    }
                }
                else
                {
                    int i = e.Col - 1;
                    while (!fg.Cols[i].Visible)
                    {
                        if (i == firstVisableCol)
                        {
                            i = -1;
                            break;
                        }
                        else
                        {
                            i = i - 1;
                        }
                    }
                    if (i != -1) fg.Select(e.Row, i);
                }
            }// End of key.Shift
        }// end of TabMoveToCol

        /// <summary>
        /// Handles Left and Right in the editor only when no text is selected. It wraps within the
        /// same row and never changes rows.
        /// </summary>
        public static void ArrowMoveToCol(C1FlexGrid fg, C1.Win.C1FlexGrid.KeyEditEventArgs e, int selectionlength, int selectionstart, int textlen, int firstVisableCol, int lastVisableCol)
        {
            if (selectionlength == 0)
            {
                if ((selectionstart == textlen || selectionstart == 0) && e.KeyData == Keys.Right)
                {
                    if (e.Col < lastVisableCol)
                    {
                        int i = e.Col + 1;
                        while (!fg.Cols[i].Visible)
                        {
                            if (i == lastVisableCol)
                            {
                                i = -1;
                                break;
                            }
                            else
                            {
                                i = i + 1;
                            }
                        }
                        if (i != -1) fg.Select(e.Row, i);
                    }
                    else
                    {
                        fg.Select(e.Row, e.Col);
                        fg.FinishEditing();
                        fg.Select(e.Row, firstVisableCol);
                    }
                }
                // Left wraps from the first visible column to lastVisableCol in the same row.
                // Otherwise the scan goes back through hidden columns and does not move the
                // selection when it reaches firstVisableCol while that column is hidden.
                if ((selectionstart == textlen || selectionstart == 0) && e.KeyData == Keys.Left)
                {
                    if (e.Col == firstVisableCol)
                    {
                        fg.Select(e.Row, e.Col);
                        fg.FinishEditing();
                        fg.Select(e.Row, lastVisableCol);
                    }
                    else
                    {
                        int i = e.Col - 1;
                        while (!fg.Cols[i].Visible)
                        {
                            if (i == firstVisableCol)
                            {
                                i = -1;
                                break;
                            }
                            else
                            {
                                i = i - 1;
                            }
                        }
                        if (i != -1) fg.Select(e.Row, i);
                    }
                }

            }// End of selectionlength==0
        }//End of ArrowMoveToCol

    }// end of class FlexGridColMoveImpl

}// end of namespace
