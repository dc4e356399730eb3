/*
 * A combo box for DataTable-bound rows that paints each list row as several columns. It can drop
 * the list open as the user types and can copy one column of the chosen row into a linked text
 * box. OnDrawItem runs only when the control's DrawMode is set to an owner-draw mode, and each row
 * is then passed to ComboDraw for painting.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Combo box over a DataTable that lists the row's columns side by side (ColumnWidths
    /// "0;40;150", 0 hides a column), in alternating colours, completes what is typed and drops
    /// down while typing.
    /// </summary>
    public class MultiColumnComboBox : ComboBox
        {
        /// <summary>
        /// Both colours default to white, so rows only look striped once one of them is changed.
        /// </summary>
        public Color BackColorEven { get; set; } = Color.White;
        public Color BackColorOdd { get; set; } = Color.White;

        /// <summary>
        /// Columns shown, comma separated; empty shows every column.
        /// </summary>
        public string ColumnNames { get; set; } = "";
        /// <summary>
        /// Semicolon separated, in the order of the shown columns, while ColumnNames uses commas.
        /// </summary>
        public string ColumnWidths { get; set; } = "";
        /// <summary>
        /// Used for a column with no width entry, or one whose entry is not a number.
        /// </summary>
        public int ColumnWidthDefault { get; set; } = 75;

        /// <summary>
        /// The box that takes the value of column LinkedColumnIndex of the chosen row.
        /// </summary>
        public TextBox LinkedTextBox { get; set; }
        public int LinkedColumnIndex { get; set; }

        public bool AutoDropdown { get; set; }

        public bool AutoComplete
            {
            get { return AutoCompleteMode != AutoCompleteMode.None; }
            set
                {
                AutoCompleteMode = value ? AutoCompleteMode.SuggestAppend : AutoCompleteMode.None;
                // The source is set to the list items whether completion is turned on or off.
                AutoCompleteSource = AutoCompleteSource.ListItems;
                }
            }

        protected override void OnKeyPress(KeyPressEventArgs e)
            {
            // Control characters such as backspace and Enter do not open the list.
            if (AutoDropdown && !char.IsControl(e.KeyChar) && !DroppedDown)
                DroppedDown = true;
            base.OnKeyPress(e);
            }

        protected override void OnSelectedIndexChanged(EventArgs e)
            {
            DataRowView row = SelectedItem as DataRowView;
            // Copies only when the selected item is a DataRowView and the index is below its
            // column count.
            if (LinkedTextBox != null && row != null && LinkedColumnIndex < row.Row.ItemArray.Length)
                LinkedTextBox.Text = Convert.ToString(row[LinkedColumnIndex]);
            base.OnSelectedIndexChanged(e);
            }

        protected override void OnDrawItem(DrawItemEventArgs e)
            {
            object item = e.Index >= 0 && e.Index < Items.Count ? Items[e.Index] : null;
            DataRowView row = item as DataRowView;
            List<string> texts = new List<string>();
            List<int> widths = new List<int>();
            // The closed box's edit area (ComboBoxEdit) shows only the item text across the full
            // width, not the columns.
            if (row != null && (e.State & DrawItemState.ComboBoxEdit) == 0)
                {
                // Example: ColumnWidths "0;40;150" with four shown columns hides the first, gives
                // 40 and 150 pixels to the next two, and gives ColumnWidthDefault to the fourth.
                string[] sizes = (ColumnWidths ?? "").Split(';');
                List<string> names = new List<string>((ColumnNames ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries));
                if (names.Count == 0)
                    foreach (DataColumn column in row.DataView.Table.Columns) names.Add(column.ColumnName);
                for (int i = 0; i < names.Count; i++)
                    {
                    int width;
                    // Names are trimmed, so "Code, Name" works; each name must be a column of the
                    // bound table.
                    texts.Add(Convert.ToString(row[names[i].Trim()]));
                    widths.Add(i < sizes.Length && int.TryParse(sizes[i], out width) ? width : ColumnWidthDefault);
                    }
                }
            else if (item != null)
                {
                texts.Add(GetItemText(item));
                widths.Add(e.Bounds.Width);
                }
            // Rows alternate colour by index parity; the edit area uses the control's own
            // BackColor.
            ComboDraw.DrawColumns(e, texts, widths, (e.State & DrawItemState.ComboBoxEdit) != 0 ? BackColor : e.Index % 2 == 0 ? BackColorEven : BackColorOdd);
            base.OnDrawItem(e);
            }
        }

    //##################################################################################################################
    }
