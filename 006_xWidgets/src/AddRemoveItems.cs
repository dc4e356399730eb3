/*
 * A user control with two multi-select lists and four buttons that copy entries from the source
 * list into the destination list or take them out of it. Callers fill the lists through the Add*
 * methods and read the chosen objects back with GetDestination. The buttons never change the
 * source list. Each move raises an add or remove event per item. The items recorded through
 * AddToCurrent are kept apart from both lists, so the caller can compare the starting content with
 * the final one. Arrange recomputes the layout every time the group box resizes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Two lists: the items to choose from (source) and the items chosen (destination), with
    /// buttons to add the selected, add all, remove the selected and remove all. "Current" keeps
    /// the items the destination started with, so the caller can tell what was added and removed.
    /// </summary>
    public class AddRemoveItems : UserControl
        {
        public class myEventArgs : EventArgs
            {
            /// <summary>
            /// The caller's object for the entry that was added or removed.
            /// </summary>
            public object obj;
            }

        /// <summary>
        /// An item as the lists show it.
        /// </summary>
        private class Entry
            {
            public string Text;
            public object Item;

            /// <summary>
            /// ListBox shows an item by its ToString, so the lists display Text while the caller's
            /// object travels with it.
            /// </summary>
            public override string ToString()
                {
                return Text;
                }
            }

        private readonly GroupBox m_Title = new GroupBox { Dock = DockStyle.Fill };
        private readonly Label m_SourceCaption = new Label { AutoSize = true };
        private readonly Label m_DestinationCaption = new Label { AutoSize = true };
        private readonly ListBox m_Source = new ListBox { SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
        private readonly ListBox m_Destination = new ListBox { SelectionMode = SelectionMode.MultiExtended, IntegralHeight = false };
        private readonly Button m_Add = new Button { Text = ">" };
        private readonly Button m_AddAll = new Button { Text = ">>" };
        private readonly Button m_Remove = new Button { Text = "<" };
        private readonly Button m_RemoveAll = new Button { Text = "<<" };
        /// <summary>
        /// Only AddToCurrent fills this list and only ClearDestination empties it; moving items
        /// never touches it.
        /// </summary>
        private readonly List<Entry> m_Current = new List<Entry>();

        public event EventHandler<myEventArgs> OnAddToDestination;
        public event EventHandler<myEventArgs> OnRemoveFromDestination;

        public AddRemoveItems()
            {
            Size = new Size(420, 220);
            Controls.Add(m_Title);
            m_Title.Controls.AddRange(new Control[] { m_SourceCaption, m_DestinationCaption, m_Source, m_Destination, m_Add, m_AddAll, m_Remove, m_RemoveAll });
            m_Title.Resize += (s, e) => Arrange();
            // Each handler copies the items with ToList first, because Move changes the
            // destination and its selection while it loops.
            m_Add.Click += (s, e) => Move(m_Source.SelectedItems.Cast<Entry>().ToList(), true);
            m_AddAll.Click += (s, e) => Move(m_Source.Items.Cast<Entry>().ToList(), true);
            m_Remove.Click += (s, e) => Move(m_Destination.SelectedItems.Cast<Entry>().ToList(), false);
            m_RemoveAll.Click += (s, e) => Move(m_Destination.Items.Cast<Entry>().ToList(), false);
            // Lays the controls out once now; after that, layout follows the group box's Resize.
            Arrange();
            }

        public void initializeControl(string title_, string destinationCaption_, string sourceCaption_)
            {
            m_Title.Text = title_;
            m_DestinationCaption.Text = destinationCaption_;
            m_SourceCaption.Text = sourceCaption_;
            }

        /// <summary>
        /// There is no duplicate check here, so the same object can be listed twice in the source.
        /// </summary>
        public void AddToSource(string text_, object item_)
            {
            m_Source.Items.Add(new Entry { Text = text_, Item = item_ });
            }

        public void AddToDestination(string text_, object item_)
            {
            m_Destination.Items.Add(new Entry { Text = text_, Item = item_ });
            }

        public void AddToCurrent(string text_, object item_)
            {
            m_Current.Add(new Entry { Text = text_, Item = item_ });
            }

        public void Clear()
            {
            m_Source.Items.Clear();
            ClearDestination();
            }

        /// <summary>
        /// Also drops the Current list, since that list records the destination's starting content.
        /// </summary>
        public void ClearDestination()
            {
            m_Destination.Items.Clear();
            m_Current.Clear();
            }

        /// <summary>
        /// Offers (or withholds) the buttons that add or remove all items at once.
        /// </summary>
        public void EnableAll(bool enable_)
            {
            m_AddAll.Enabled = enable_;
            m_RemoveAll.Enabled = enable_;
            }

        public List<object> GetDestination()
            {
            return m_Destination.Items.Cast<Entry>().Select(e => e.Item).ToList();
            }

        public List<object> GetCurrent()
            {
            return m_Current.Select(e => e.Item).ToList();
            }

        /// <summary>
        /// Adds entries_ to the destination (an item already there is not added twice) or takes
        /// them out of it, and tells the caller of each one.
        /// </summary>
        private void Move(List<Entry> entries_, bool add_)
            {
            foreach (Entry entry in entries_)
                {
                // Duplicates are found by the object (its Equals), not by the entry. A source
                // entry whose object is already in the destination is skipped and raises no event.
                if (add_ && GetDestination().Contains(entry.Item))
                    continue;
                // Removal is by entry reference, which works because removed entries are taken
                // from the destination itself.
                if (add_)
                    m_Destination.Items.Add(entry);
                else
                    m_Destination.Items.Remove(entry);
                // Raised once per moved item, after the list has already changed.
                EventHandler<myEventArgs> handler = add_ ? OnAddToDestination : OnRemoveFromDestination;
                handler?.Invoke(this, new myEventArgs { obj = entry.Item });
                }
            }

        private void Arrange()
            {
            Rectangle area = m_Title.DisplayRectangle;
            int buttons = 44;
            // Example: a display width of 400 gives each list (400 - 44 - 16) / 2 = 170 pixels.
            // The source starts 4 in, the buttons sit 4 past it, and the destination sits 8 past
            // the source plus the button column, leaving 4 on the right. Widths under 40 and
            // heights under 30 are held at those minimums.
            int width = Math.Max(40, (area.Width - buttons - 16) / 2);
            // The 18 pixels above the lists hold the captions.
            int top = area.Top + 18;
            int height = Math.Max(30, area.Bottom - top - 4);
            m_SourceCaption.Location = new Point(area.Left + 4, area.Top);
            m_Source.Bounds = new Rectangle(area.Left + 4, top, width, height);
            m_DestinationCaption.Location = new Point(m_Source.Right + buttons + 8, area.Top);
            m_Destination.Bounds = new Rectangle(m_Source.Right + buttons + 8, top, width, height);
            Button[] order = { m_Add, m_AddAll, m_Remove, m_RemoveAll };
            // The buttons stack in this order, 30 pixels apart and 26 high, in the gap between the
            // lists.
            for (int i = 0; i < order.Length; i++)
                order[i].Bounds = new Rectangle(m_Source.Right + 4, top + i * 30, buttons, 26);
            }
        }

    //##################################################################################################################
    }
