/*
 * WinForms tests for the xWidgets controls, each hosted on a real form that is shown. The
 * constructor switches the thread to en-US so that separators and date order are fixed, and
 * Dispose restores the previous culture and disposes the form. The tests belong to the "forms"
 * collection, so they don't run in parallel with other members of that collection. Show adds a
 * control to the form and pumps messages so that its handle exists before it is driven. Small
 * subclasses expose the protected validation and key-press hooks so a test can act as a user
 * leaving a box or typing a key. Find walks the control tree to reach AddRemoveItems' inner lists
 * and buttons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Enums;
using xWidgets;
using Xunit;

namespace xWidgets.Tests
{
    /// <summary>
    /// The combo boxes bind to these property names through the DisplayMember, ValueMember and
    /// DropDownColumns strings, so renaming a property breaks the binding.
    /// </summary>
    public class Doc
    {
        public int? doc_id { get; set; }
        public string code { get; set; }
        public string name { get; set; }
        public int? doc_location { get; set; }
        /// <summary>
        /// This placeholder row has location -1, yet Filter(10) still keeps it, so filtering spares
        /// placeholder rows.
        /// </summary>
        public static Doc Select = new Doc { doc_id = (int)eBsAdditions.Select, code = "<Select>", name = "Select Physician", doc_location = -1 };
    }

    /// <summary>The boxes' rules on leaving and typing, reached as a form reaches them.</summary>
    public class Phone : PhoneTextBoxEx
    {
        /// <summary>
        /// Returns true when validation let focus leave, that is, when Cancel stayed false.
        /// </summary>
        public bool Leave() { var e = new CancelEventArgs(); OnValidating(e); return !e.Cancel; }
    }

    public class Number : numericTextBox
    {
        /// <summary>
        /// Returns true when the key was accepted, that is, when the handler did not mark it
        /// Handled.
        /// </summary>
        public bool Type(char c) { var e = new KeyPressEventArgs(c); OnKeyPress(e); return !e.Handled; }
        public void Leave() { OnValidating(new CancelEventArgs()); }
    }

    public class Amount : decimalTextBox
    {
        public bool Type(char c) { var e = new KeyPressEventArgs(c); OnKeyPress(e); return !e.Handled; }
        public void Leave() { OnValidating(new CancelEventArgs()); }
    }

    [Collection("forms")]
    public class WidgetsTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the culture in
        /// force before the switch to en-US.
        /// </summary>
        private readonly CultureInfo m_Culture = Thread.CurrentThread.CurrentCulture;
        private readonly Form m_Form = new Form();

        public WidgetsTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.GetCultureInfo("en-US");
        }

        public void Dispose()
        {
            m_Form.Dispose();
            Thread.CurrentThread.CurrentCulture = m_Culture;
        }

        /// <summary>
        /// DoEvents processes the pending messages from Show before the caller uses the control.
        /// </summary>
        private T Show<T>(T control) where T : Control
        {
            m_Form.Controls.Add(control);
            m_Form.Show();
            Application.DoEvents();
            return control;
        }

        [Fact]
        public void ComboBoxesListTheModelsRowsAndReturnTheChosenId()
        {
            var rows = new List<Doc>
            {
                new Doc { doc_id = 1, code = "A", name = "Alpha", doc_location = 10 },
                new Doc { doc_id = 2, code = "B", name = "Beta", doc_location = 20 }
            };
            // DropDownColumns is comma-separated and the headers are CRLF-separated; Opts names
            // the placeholder ids, and Bs puts the Select row ahead of the model rows.
            var opts = new ExCb
            {
                DisplayMember = "name", ValueMember = "doc_id", DropDownColumns = "code,name", DropDownColumnsHeaders = "Code\r\nName",
                Opts = new List<int> { Doc.Select.doc_id.Value }, Bs = rows.MakeBs(new List<Doc> { Doc.Select })
            };
            var cb = Show(new PhysicianComboBoxEx { DrawMode = DrawMode.OwnerDrawFixed });
            ModelBs.SetComboEx(cb, opts, AutoCompleteMode.SuggestAppend);
            Assert.Equal(new[] { "Select Physician", "Alpha", "Beta" }, cb.Items.Cast<object>().Select(cb.GetItemText));

            cb.Set(2);
            Assert.Equal(2, cb.Get());
            Assert.Equal("Beta", cb.Text);
            Assert.Equal("B", cb.SelectedRow.ToDbString("code"));
            Assert.Equal(2, (int)cb.SelectedValue);
            cb.Set(99);                                     // no such row: the Select row
            Assert.Equal(-2, cb.GetSelected());
            // With no placeholder asked for, the box clears. GetSelected then returns whatever
            // fallback it is given, cast to int.
            cb.Set(null, eBsAdditions.Undefined);           // nor a placeholder: nothing
            Assert.Equal(-1, cb.SelectedIndex);
            Assert.Null(cb.Get());
            Assert.Equal((int)eBsAdditions.Invalid, cb.GetSelected(eBsAdditions.Invalid));

            int changes = 0;
            cb.SelectedIndexChanged += (s, e) => changes++;
            // While the event is disabled, Set raises no SelectedIndexChanged; once re-enabled,
            // one Set raises exactly one.
            cb.DisableSelectedIndexChanged();
            cb.Set(1);
            Assert.Equal(0, changes);
            cb.EnableSelectedIndexChanged();
            cb.Set(2);
            Assert.Equal(1, changes);

            // Filter(10) keeps rows whose doc_location is 10, plus the placeholder; Filter("")
            // brings all three back.
            cb.Filter(10);
            Assert.Equal(new[] { "Select Physician", "Alpha" }, cb.Items.Cast<object>().Select(cb.GetItemText));
            cb.Filter("");
            Assert.Equal(3, cb.Items.Count);
            cb.DroppedDown = true;                          // the columns are drawn
            Application.DoEvents();
            cb.DroppedDown = false;

            // A plain table without ValueMember is keyed by its first column.
            var table = new DataTable();
            table.Columns.Add("ID", typeof(int));
            table.Columns.Add("Name");
            table.Rows.Add(7, "Lab");
            table.Rows.Add(8, "Ward");
            var lcb = Show(new LocationComboBoxEx { DataSource = new BindingSource { DataSource = table }, DisplayMember = "Name" });
            lcb.SetDisplayMember(8);
            Assert.Equal("Ward", lcb.Text);
            Assert.Equal(8, lcb.SelectedRow["ID"]);

            var linked = new TextBox();
            // With LinkedColumnIndex 1, choosing value 8 copies that row's column 1 ("Ward") into
            // the linked box.
            var mcb = Show(new MultiColumnComboBox { DrawMode = DrawMode.OwnerDrawFixed, LinkedTextBox = linked, LinkedColumnIndex = 1 });
            // Copy gives this box its own table rather than the one bound to lcb.
            mcb.DataSource = table.Copy();
            mcb.DisplayMember = "Name";
            mcb.ValueMember = "ID";
            // The widths are semicolon-separated, and the ID column gets width 0.
            mcb.ColumnWidths = "0;150";
            mcb.SelectedValue = 8;
            Assert.Equal("Ward", linked.Text);
            mcb.DroppedDown = true;
            Application.DoEvents();
            mcb.DroppedDown = false;
        }

        [Fact]
        public void DateAndTimeBoxesReadGoodEntriesAndRejectBadOnes()
        {
            // The culture's format is read-only, so a clone is needed to set ShortDatePattern.
            var fmt = (DateTimeFormatInfo)CultureInfo.GetCultureInfo("en-US").DateTimeFormat.Clone();
            fmt.ShortDatePattern = "MM/dd/yyyy";

            var dtb = Show(new DateTextBox { DateMask = "00/00/0000", AllowEmpty = false, AllowFuture = false });
            dtb.Text = "01/31/2024";
            Assert.True(dtb.IsValid());
            Assert.Equal(new DateTime(2024, 1, 31), dtb.Datetime);
            Assert.Equal(new DateTime(2024, 1, 31), dtb.ToDate(fmt));
            // Each of these fails: an impossible month and day, a two-digit year, empty text with
            // AllowEmpty off, and a date two days ahead with AllowFuture off. Each one sets
            // ValidationError to the same text as the shared last date error.
            foreach (string bad in new[] { "13/45/2024", "01/31/20", "", DateTime.Today.AddDays(2).ToString("MM/dd/yyyy") })
            {
                dtb.Text = bad;
                Assert.False(dtb.IsValid(), bad);
                Assert.NotEqual("", dtb.ValidationError);
                Assert.Equal(dtb.ValidationError, DateError.GetLastDateError());
            }
            dtb.Text = "13/45/2024";
            // Invalid text gives MinValue from Datetime and null from ToDate.
            Assert.Equal(DateTime.MinValue, dtb.Datetime);
            Assert.Null(dtb.ToDate(fmt));
            // DateFormat decides how assigning Datetime writes Text.
            dtb.DateFormat = "MM/dd/yyyy";
            dtb.Datetime = new DateTime(2023, 5, 6);
            Assert.Equal("05/06/2023", dtb.Text);

            var ttb = Show(new TimeTextBox { TimeMask = "00:00", TimeFormat = "00:00", AllowEmpty = false });
            ttb.Text = "13:45";
            Assert.True(ttb.IsValid());
            Assert.Equal(new TimeSpan(13, 45, 0), ttb.ToTime(fmt).Value.TimeOfDay);
            ttb.Text = "25:00";
            Assert.False(ttb.IsValid());
            Assert.Equal(ttb.ValidationError, TimeError.GetLastTimeError());
            Assert.Null(ttb.ToTime(fmt));

            var dttb = Show(new DateTimeTextBox { DateMask = "00/00/0000", TimeMask = "00:00", AllowEmptyDate = false, AllowEmptyTime = true, AllowFutureDate = false, MaxYears = 5 });
            dttb.DateTimeFormat = "MM/dd/yyyy HH:mm";
            dttb.FormatInfo = fmt;
            dttb.Datetime = new DateTime(2024, 1, 31, 13, 45, 0);
            Assert.Equal("01/31/2024 13:45", dttb.Text);
            Assert.True(dttb.IsValid());
            Assert.Equal(new DateTime(2024, 1, 31, 13, 45, 0), dttb.ToDateTime(fmt));
            dttb.Text = "01/31/2024";                       // no time: that day's midnight
            Assert.Equal(new DateTime(2024, 1, 31), dttb.Datetime);
            // The same date-only text becomes invalid once an empty time is no longer allowed.
            dttb.AllowEmptyTime = false;
            Assert.False(dttb.IsValid());
            dttb.Text = "01/31/2001 10:00";                 // more than MaxYears back
            Assert.False(dttb.IsValid());
            dttb.Text = "02/30/2024 10:00";
            Assert.False(dttb.IsValid());
            // A failed parse leaves Datetime at MinValue, as with DateTextBox.
            Assert.Equal(DateTime.MinValue, dttb.Datetime);
            dttb.Text = "";
            Assert.False(dttb.IsValid());

            var ex = Show(new ExMaskedTextBox { Mask = "00/00/0000" });
            // With nothing typed the date fails. The 120 limits how far back a date may go: 1850
            // fails, 1990 passes, and success clears the last error.
            Assert.False(ex.IsValidDate(fmt, 120, false, false));
            Assert.Equal(ex.GetLastError(), DateError.GetLastDateError());
            ex.Text = "01/31/1850";
            Assert.False(ex.IsValidDate(fmt, 120, false, false));
            ex.Text = "01/31/1990";
            Assert.True(ex.IsValidDate(fmt, 120, false, false));
            Assert.Equal("", ex.GetLastError());
        }

        [Fact]
        public void PhoneBoxHoldsAWholeNumberOrNothing()
        {
            var ptb = Show(new Phone { PhoneMask = "(999) 000-0000", AllowEmpty = false });
            ptb.Text = "5551234567";
            // The mask lays the ten digits out as the formatted number.
            Assert.Equal("(555) 123-4567", ptb.Text);
            Assert.True(ptb.Leave());
            // A partial number is refused while AllowEmpty is off.
            ptb.Text = "555123";
            Assert.False(ptb.Leave());
            ptb.Text = "abc";                               // the mask takes no letters
            Assert.False(ptb.Leave());
            // The same empty text is accepted once AllowEmpty is on.
            ptb.AllowEmpty = true;
            Assert.True(ptb.Leave());
        }

        [Fact]
        public void NumberBoxesHoldANumber()
        {
            var ntb = Show(new Number { Maximum = 100 });
            Assert.True(ntb.Type('7'));
            // Digits are accepted and letters are blocked at the keystroke.
            Assert.False(ntb.Type('x'));
            ntb.Text = "";
            // Empty text gives a null Value, not 0.
            Assert.Null(ntb.Value);
            ntb.Text = "500";
            ntb.Leave();
            // On leaving, 500 is clamped to Maximum 100.
            Assert.Equal(100, ntb.Value);

            var dtb = Show(new Amount { Format = "##,###.00", Minimum = 0, Maximum = 10000 });
            dtb.Text = "1234.5";
            // The text already holds a decimal point, so a second one is refused.
            Assert.False(dtb.Type('.'));
            Assert.False(dtb.Type('x'));
            dtb.Leave();
            // Leaving formats 1234.5 through "##,###.00" under en-US as "1,234.50".
            Assert.Equal("1,234.50", dtb.Text);
            Assert.Equal(1234.5m, dtb.Value);
            dtb.Text = "20000";
            dtb.Leave();
            // On leaving, 20000 is clamped to Maximum 10000.
            Assert.Equal(10000m, dtb.Value);
            dtb.Text = "abc";
            dtb.Leave();
            // Text that isn't a number becomes 0, and "##,###.00" renders 0 with no integer
            // digits, giving ".00".
            Assert.Equal(".00", dtb.Text);
            Assert.Equal(0m, dtb.Value);
        }

        [Fact]
        public void AddRemoveItemsMovesItemsToTheDestinationAndTells()
        {
            var ar = Show(new AddRemoveItems());
            ar.initializeControl("Facilities", "For this User", "");
            // With everything disabled, the move-all button ">>" stays off, while the single-item
            // buttons still work.
            ar.EnableAll(false);
            ar.AddToSource("A", "a");
            ar.AddToSource("B", "b");
            ar.AddToCurrent("B", "b");
            // B starts in both current and destination, so only A remains to be added.
            ar.AddToDestination("B", "b");
            var added = new List<object>();
            var removed = new List<object>();
            ar.OnAddToDestination += (s, e) => added.Add(e.obj);
            ar.OnRemoveFromDestination += (s, e) => removed.Add(e.obj);

            // The test relies on Find returning the source list before the destination list, in
            // control order.
            var lists = Find<ListBox>(ar);
            // ToDictionary throws if two buttons share a caption.
            var buttons = Find<Button>(ar).ToDictionary(b => b.Text);
            Assert.False(buttons[">>"].Enabled);
            lists[0].SelectedIndex = 0;
            buttons[">"].PerformClick();
            buttons[">"].PerformClick();                    // not twice
            // The added item is appended after the existing "b", and the handler hears only "a".
            Assert.Equal(new object[] { "b", "a" }, ar.GetDestination());
            Assert.Equal(new object[] { "a" }, added);
            lists[1].SelectedIndex = 0;
            buttons["<"].PerformClick();
            Assert.Equal(new object[] { "a" }, ar.GetDestination());
            Assert.Equal(new object[] { "b" }, removed);
            // Removing "b" from the destination leaves it in the current list; only Clear empties
            // both.
            Assert.Equal(new object[] { "b" }, ar.GetCurrent());
            ar.Clear();
            Assert.Empty(ar.GetDestination());
            Assert.Empty(ar.GetCurrent());
        }

        /// <summary>
        /// Depth-first search that adds a parent before its children. The cast goes through object
        /// because T is unconstrained.
        /// </summary>
        private static List<T> Find<T>(Control parent)
        {
            var found = new List<T>();
            foreach (Control c in parent.Controls)
            {
                if (c is T) found.Add((T)(object)c);
                found.AddRange(Find<T>(c));
            }
            return found;
        }
    }
}
