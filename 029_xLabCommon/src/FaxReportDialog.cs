/*
 * Collects fax destinations. SetFaxList loads the offered entries, all ticked, and the FormClosing
 * handler turns the form's state into chosenPhoneNumber and priority. Both results are filled only
 * when the form closes with OK, so callers read them after it has closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;

namespace xLab.Common
{
    /// <summary>
    /// Asks where a report is faxed: the destinations offered (ticked) and a number typed in, and
    /// whether it goes at high priority. Cancel chooses nothing.
    /// </summary>
    public class FaxReportDialog : Form
    {
        private readonly CheckedListBox m_List = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
        private readonly TextBox m_Number = new TextBox { Dock = DockStyle.Bottom };
        private readonly CheckBox m_High = new CheckBox { Dock = DockStyle.Bottom, Text = "High priority" };
        /// <summary>
        /// Index i of the list box matches index i here because SetFaxList adds the items in this
        /// list's order. The closing handler relies on that to map ticked rows back to numbers.
        /// </summary>
        private List<FaxDialogItem> m_Items = new List<FaxDialogItem>();

        public List<string> chosenPhoneNumber { get; } = new List<string>();
        public kvPriority priority { get; private set; } = kvPriority.Normal;

        public FaxReportDialog()
        {
            Text = "Fax Report";
            var ok = new Button { Text = "Fax", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Dock = DockStyle.Bottom };
            Controls.Add(m_List);
            Controls.Add(m_Number);
            Controls.Add(m_High);
            Controls.Add(ok);
            Controls.Add(cancel);
            AcceptButton = ok;
            CancelButton = cancel;
            FormClosing += (s, e) =>
            {
                // The list is cleared on every close, so a cancelled or reopened dialog never
                // returns numbers from an earlier run. Priority, by contrast, keeps its last value
                // when the dialog is not confirmed.
                chosenPhoneNumber.Clear();
                if (DialogResult != DialogResult.OK) return;
                chosenPhoneNumber.AddRange(m_List.CheckedIndices.Cast<int>().Select(i => m_Items[i].faxNumber));
                // Blank input adds nothing. Otherwise the trimmed text is appended after the
                // ticked numbers, with no check for duplicates.
                if (!string.IsNullOrWhiteSpace(m_Number.Text)) chosenPhoneNumber.Add(m_Number.Text.Trim());
                priority = m_High.Checked ? kvPriority.High : kvPriority.Normal;
            };
        }

        public void SetFaxList(List<FaxDialogItem> items_)
        {
            // Stores the caller's list itself, not a copy, so the indices used at close stay right
            // only while that list is unchanged.
            m_Items = items_;
            m_List.Items.Clear();
            foreach (var item in items_)
                m_List.Items.Add(item.faxName + "  " + item.faxNumber, true);
        }
    }
}
