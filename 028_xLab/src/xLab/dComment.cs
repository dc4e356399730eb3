/*
 * A borderless comment editor that is opened with text and a header. It is placed at the top-left
 * corner of the caller control on screen. Pressing F3 in the text box opens a comment lookup and
 * adds the chosen comment to the text. Accept copies the edited text into value, while Cancel
 * leaves value as the text the form was opened with.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using xLabShared;

namespace xLab
{
    public partial class dComment : Form
    {
        string hdr = string.Empty;

        #region Public Properties

        private Control caller { get; set; }
        public string value { get; set; }

        #endregion

        #region Event Handling
        public dComment(string msg_, Control caller_, string hdr_ = "Comments")
        {

            InitializeComponent();
            rtb_data.Text = msg_;
            value = msg_;
            caller = caller_;
            hdr = hdr_;



        }

        private void dComment_Load(object sender, EventArgs e)
        {
            // The screen position is read when the form loads. A null caller throws an exception
            // here.
            this.Location = caller.PointToScreen(new Point(0, 0));
            tb_Hdr.Text = hdr;
        }

        private void lookup()
        {
            ABList<CommType> types = new ABList<CommType>();
            types.Add(CommType.Patient);
            types.Add(CommType.Lab);

            dCommentLookup dLookup = new dCommentLookup(types, "Select Patient Comments",rtb_data);

            dLookup.BringToFront();
            dLookup.ShowDialog();

            // A null returnValue means nothing was picked. With concat set, the pick is joined
            // straight on, so "abc" and "def" give "abcdef". Otherwise it replaces an empty text
            // or goes on a new line after the existing text.
            if (dLookup.returnValue != null)
                if (dLookup.concat)
                    rtb_data.Text = string.Format("{0}{1}", rtb_data.Text, dLookup.returnValue);
                else if (rtb_data.Text == string.Empty)
                    rtb_data.Text = dLookup.returnValue;
                else
                    rtb_data.Text = string.Format("{0}{1}{2}", rtb_data.Text, Environment.NewLine, dLookup.returnValue);
        }

        #endregion

        private void rtb_data_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                lookup();
                e.Handled = true;
            }
        }

        private void btn_Accept_Click(object sender, EventArgs e)
        {
            value = rtb_data.Text;
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}
