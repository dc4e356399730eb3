using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DevComponents.DotNetBar.Controls;
using xLab.Enums;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Combo box over a model's rows (ModelBs.MakeBs): shows DisplayMember, lists the
    /// DropDownColumns side by side when owner drawn, and gives the id (ValueMember, else the first
    /// column) of the chosen row. The placeholder rows carry the eBsAdditions ids (Select -2 ...).
    /// </summary>
    public class GenericComboBoxEx : ComboBoxEx
        {
        private bool m_SelectedIndexChangedOff;

        public int CodeWidth { get; set; }
        public int NameWidth { get; set; }
        public string DropDownColumns { get; set; }
        public string DropDownColumnsHeaders { get; set; }

        /// <summary>
        /// Kept from the options; the models narrow their rows to the facility themselves.
        /// </summary>
        public string FacilityColumn { get; set; }
        public int? FacilityId { get; set; }
        public int? FieldIdx { get; set; }

        /// <summary>
        /// Ids of the placeholder rows among the rows.
        /// </summary>
        public List<int> Opts { get; set; }

        public DataRow SelectedRow
            {
            get { return (SelectedItem as DataRowView)?.Row; }
            set
                {
                int index = -1;
                for (int i = 0; value != null && i < Items.Count && index < 0; i++)
                    if ((Items[i] as DataRowView)?.Row == value) index = i;
                SelectedIndex = index;
                }
            }

        public object SelectedObject
            {
            get { return SelectedItem; }
            set { SelectedItem = value; }
            }

        /// <summary>
        /// Chooses the row of id_; when there is none, the placeholder row add_ (nothing if the list
        /// has no such row either). The flags eBsAll and eBsEnter name no row: with them the list's
        /// first placeholder row (Opts) is chosen.
        /// </summary>
        public void Set(int? id_ = null, eBsAdditions add_ = eBsAdditions.Select)
            {
            int index = IndexOf(id_);
            if (add_ > 0 && Opts?.Count > 0)
                add_ = (eBsAdditions)Opts[0];
            SelectedIndex = index >= 0 ? index : IndexOf((int)add_);
            }

        /// <summary>
        /// Id of the chosen row, or add_ when nothing is chosen.
        /// </summary>
        public int GetSelected(eBsAdditions add_ = eBsAdditions.Select)
            {
            return Get() ?? (int)add_;
            }

        /// <summary>
        /// Id of the chosen row; null when nothing is chosen.
        /// </summary>
        public int? Get()
            {
            return SelectedIndex < 0 ? null : IdOf(SelectedItem);
            }

        /// <summary>
        /// Chooses the row of id_, or nothing.
        /// </summary>
        public void SetDisplayMember(int id_)
            {
            SelectedIndex = IndexOf(id_);
            }

        public void SetOptions(ExCb opts_)
            {
            this.SetComboEx(opts_);
            }

        public void DisableSelectedIndexChanged()
            {
            m_SelectedIndexChangedOff = true;
            }

        public void EnableSelectedIndexChanged()
            {
            m_SelectedIndexChangedOff = false;
            }

        /// <summary>
        /// Rows never lower than the font, whichever of the two is set last: under Mono a
        /// system-drawn row lays out whole lines only, and a line of most fonts is a pixel higher
        /// than Font.Height (DejaVu Sans 8.25: 13), so the designers' ItemHeight 13 showed blank
        /// rows. Windows sizes such rows from the font.
        /// </summary>
        public new int ItemHeight
            {
            get { return base.ItemHeight; }
            set { base.ItemHeight = Math.Max(value, Font.Height + 1); }
            }

        protected override void OnFontChanged(EventArgs e)
            {
            base.OnFontChanged(e);
            ItemHeight = base.ItemHeight;
            }

        protected override void OnSelectedIndexChanged(EventArgs e)
            {
            if (!m_SelectedIndexChangedOff)
                base.OnSelectedIndexChanged(e);
            }

        protected override void OnDrawItem(DrawItemEventArgs e)
            {
            DataRowView row = e.Index >= 0 && e.Index < Items.Count ? Items[e.Index] as DataRowView : null;
            List<string> texts = new List<string>();
            List<int> widths = new List<int>();
            if (row != null && (e.State & DrawItemState.ComboBoxEdit) == 0)
                {
                string[] columns = (DropDownColumns ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string column in columns)
                    {
                    string name = column.Trim();
                    texts.Add(row.DataView.Table.Columns.Contains(name) ? Convert.ToString(row[name]) : "");
                    int width = texts.Count == 1 ? CodeWidth : texts.Count == 2 ? NameWidth : 0;
                    widths.Add(width > 0 ? width : e.Bounds.Width / columns.Length);
                    }
                }
            if (texts.Count == 0 && e.Index >= 0 && e.Index < Items.Count)
                {
                texts.Add(GetItemText(Items[e.Index]));
                widths.Add(e.Bounds.Width);
                }
            ComboDraw.DrawColumns(e, texts, widths, e.BackColor);
            base.OnDrawItem(e);
            }

        private int IndexOf(int? id_)
            {
            for (int i = 0; id_.HasValue && i < Items.Count; i++)
                if (IdOf(Items[i]) == id_) return i;
            return -1;
            }

        private int? IdOf(object item_)
            {
            DataRowView row = item_ as DataRowView;
            if (row == null) return null;
            int id;
            object value = row[string.IsNullOrEmpty(ValueMember) ? row.DataView.Table.Columns[0].ColumnName : ValueMember];
            return int.TryParse(Convert.ToString(value), out id) ? id : (int?)null;
            }
        }

    //##################################################################################################################
    }
