/*
 * User control that shows a segment combobox, field and value text boxes and an optional button
 * inside a titled group box, exposing each of them through public properties. The constructor
 * fills the combobox from the hl7segments table with nothing preselected. Clicking the button
 * raises btn_replace_click carrying Name, ruleGUID and ctrlID, so a handler can tell which
 * instance fired. The combobox keystroke handler provides type-ahead completion against its list.
 * GroupBoxExtensions adds a helper that clears errors on any group box.
 */
using System;
using System.Data;
using System.Windows.Forms;
using xLabShared;

namespace CommonLib
{
    public partial class gb_replace : UserControl
    {
        xLogger logger = xLogger.Instance;

        /// <summary>
        /// Raised from the button click with sender set to the button, not to this control.
        /// </summary>
        public event EventHandler<UCEventArgs> btn_replace_click;

        public ComboBox seg { get { return cb_replace_Seg; } }
        public TextBox field { get { return tb_replace_Field; } }
        public TextBox value { get { return tb_replace_Value; } }
        public Button button { get { return btn_Replace_AddUpdateRemove; } }

        private string _ctrlID;
        /// <summary>
        /// ruleGUID is assigned only from outside, so the event carries null until a caller sets
        /// it.
        /// </summary>
        private string _ruleGUID;

        public ErrorProvider ErrorHandle { get { return err; } }
        public string ruleGUID { get { return _ruleGUID; } set { _ruleGUID = value; } }
        public string ctrlID { get { return _ctrlID; } set { _ctrlID = value; } }
        
        DataTable dtSeg1 = new DataTable();

        /// <summary>
        /// btn false hides the button, title becomes the group box caption and id becomes ctrlID.
        /// </summary>
        public gb_replace(bool btn, string title, string id)
        {
            InitializeComponent();

            ctrlID = id;

            if (!btn) { btn_Replace_AddUpdateRemove.Visible = false; }

            this.groupBox1.Text = title;

            MySQLHelper nDB = null;

            try
            {
                nDB = new MySQLHelper();

                //populate the segment combobox
                string query = "Select * From hl7segments";
                dtSeg1 = nDB.dtQuery(query);
                // DisplayMember needs a segment column in hl7segments. SelectedIndex -1 clears the
                // first row that binding selects on its own.
                cb_replace_Seg.DataSource = dtSeg1;
                cb_replace_Seg.DisplayMember = "segment";
                cb_replace_Seg.SelectedIndex = (-1);
            }
            catch(Exception x)
            {
                // On failure the combobox stays unbound and empty, but the control is still built.
                logger.logEvnt(xLogger.ErrorType.Error, "gb_copy", x.Message.ToString());
            }
            finally
            {
                if(nDB != null) { nDB.Disconnect(); }
            }
        }

        #region UIEvents
        private void btn_Replace_AddUpdateRemove_Click(object sender, EventArgs e)
        {
            //set up event and place the control's ID into the event so the MessageControl can decide which furture data
            //base on the control
            UCEventArgs newEvent = new UCEventArgs();
            newEvent.name = this.Name;
            newEvent.ruleGuid = ruleGUID;
            newEvent.id = ctrlID;

            // The null check skips raising when nothing has subscribed, since invoking a null
            // delegate would throw.
            if (btn_replace_click != null)
                btn_replace_click(sender, newEvent);
        }

        public void clearGBErrors()
        {
            foreach (Control ctrl in this.groupBox1.Controls)
            {
                // GetType compares exact types, so only plain TextBox and ComboBox children are
                // cleared; the button and any subclasses are skipped.
                if (ctrl.GetType() == typeof(TextBox))
                {
                    TextBox tb = (TextBox)ctrl;
                    err.SetError(ctrl, "");
                }
                else if (ctrl.GetType() == typeof(ComboBox))
                {
                    ComboBox cb = (ComboBox)ctrl;
                    if (cb != null) { err.SetError(cb, ""); }
                }
            }
        }

        private void Cbo_KeyPress(object sender, KeyPressEventArgs e)
        {
            ComboBox cbo = (ComboBox)sender;

            // The list is dropped down on every key so the matching items stay visible while
            // typing.
            cbo.DroppedDown = true;

            string typed = "";

            // Backspace (char 8) with the caret at or before position 1 empties the box. Otherwise
            // one character is dropped: the last one if nothing is selected, else the one just
            // before the selection start.
            if (e.KeyChar == (Char)8)
            {
                if (cbo.SelectionStart <= 1)
                {
                    cbo.Text = "";
                    return;
                }
                if (cbo.SelectionLength == 0)
                    typed = cbo.Text.Substring(0, cbo.Text.Length - 1);
                else typed = cbo.Text.Substring(0, cbo.SelectionStart - 1);
            }
            else
            {
                // Other keys append to the text or replace a selected completion tail. For
                // example, with text "PI", "D" selected and key "V", typed becomes "PIV".
                if (cbo.SelectionLength == 0)
                    typed = cbo.Text + e.KeyChar.ToString();
                else typed = cbo.Text.Substring(0, cbo.SelectionStart) + e.KeyChar.ToString();
            }

            int find = -1;
            // FindString returns the index of the first item beginning with typed, ignoring case,
            // or -1 if none does.
            find = cbo.FindString(typed);
            // Handled is set on both branches, so the box shows only list items and a key that
            // matches nothing is dropped.
            if (find != -1)
            {
                cbo.SelectedText = "";
                cbo.SelectedIndex = find;
                cbo.SelectionStart = typed.Length;
                // The untyped remainder is highlighted so the next key replaces it; typing "P"
                // against PID shows PID with "ID" selected.
                cbo.SelectionLength = cbo.Text.Length;
                e.Handled = true;
            }
            else e.Handled = true;
        }

        #endregion
    }

    public static class GroupBoxExtensions
    {
        /// <summary>
        /// Clears every direct child of the group box, whatever its type. It walks a copy of the
        /// children: Mono's ErrorProvider adds its icon window to the group box.
        /// </summary>
        public static void ClearGbErrors(this GroupBox gb, ErrorProvider err)
        {
            foreach (Control ctrl in new System.Collections.ArrayList(gb.Controls))
            {
                err.SetError(ctrl, "");
            }
        }
    }
}
