/*
 * A borderless dialog that asks for a required comment about a QC item and shows the reason text
 * as its header. On Shown, it reads earlier comments for the given QACommentType and shows the
 * History button only when some exist. History fills the hidden grid with those comments. Pressing
 * F3 in the comment box opens dCommentLookup over a hidden marker label and merges the chosen text
 * into the box. After the dialog closes, the caller reads Comment: it is empty after Cancel and
 * holds the entered text after Accept.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using xLabShared;
using CommonLib;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
    public partial class dCondComment : Form
    {
        private string Reason { get; set; }
        public string Comment { get; set; }
        private QACommentType Type;
        private DateTime Rundt;
        private int qcr_id;
        /// <summary>
        /// Starts empty on every Shown, so History has nothing to list for types that do not read
        /// comments.
        /// </summary>
        private List<QcCommentsDto> commentList;
        public bool exit { get; set; }

        public dCondComment(string reason, QACommentType type, DateTime rundt, int id)
        {
            InitializeComponent();
            Reason = reason;
            Type = type;
            Rundt = rundt;
            qcr_id = id;
        }

        private void dCondComment_Shown(object sender, EventArgs e)
        {
            lbl_Header.Text = Reason;
            lbl_Header.Visible = true;

            commentList = new List<QcCommentsDto>();

            switch (Type)
            {
                case QACommentType.AROW:
                    // Row comments are read by qcr_id with the current time. Group comments below
                    // pass a null id and the stored run date instead.
                    commentList = QcCommentsModel.ReadComments(qcr_id, Type, DateTime.Now);
                    if (commentList.Count > 0)
                    {
                        btn_History.Visible = true;
                        TT.SetToolTip(this.btn_History, "Show previous comments");
                    }
                    else
                    {
                        btn_History.Visible = false;
                    }
                    break;
                case QACommentType.GROUP:
                    commentList = QcCommentsModel.ReadComments(null, Type, Rundt);
                    if (commentList.Count > 0)
                    {
                        btn_History.Visible = true;
                        TT.SetToolTip(this.btn_History, "Show previous comments");
                    }
                    else
                    {
                        btn_History.Visible = false;
                    }
                    break;

                // No comments are read here, and the History button keeps its designer visibility.
                // Clicking it then returns at once because the list is empty.
                default:
                    break;
            }

            cb_Reason.SelectedIndex = -1;

            this.ActiveControl = rtb_Comment;
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Comment = string.Empty;
            this.Close();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            // Only an exactly empty text is rejected: the red label appears and the form stays
            // open. Whitespace alone is accepted.
            if (rtb_Comment.Text == string.Empty)
            {
                lbl_error.Visible = true;
                return;
            }
            Comment = rtb_Comment.Text;
            this.Close();
        }

        private void btn_History_Click(object sender, EventArgs e)
        {
            if (commentList == null || commentList.Count == 0)
            {
                return;
            }

            // Turns each comment's qcc_user value into the tech code shown in the grid.
            xLabShared.PatientHelper ph = new xLabShared.PatientHelper();

            // Resetting the grid to the header row first means repeated History clicks rebuild the
            // list instead of adding duplicate rows.
            fg_History.Rows.Count = 1;
            fg_History.Cols.Count = 4;

            fg_History.Cols[1].Name = "DT";
            fg_History.Cols[2].Name = "Tech";
            fg_History.Cols[3].Name = "Comment";

            fg_History.Rows[0][1] = "Date Time";
            fg_History.Rows[0][2] = "Tech";
            fg_History.Rows[0][3] = "Comment";

            foreach (QcCommentsDto ce in commentList)
            {
                fg_History.Rows.Add();
                fg_History.Rows[fg_History.Rows.Count - 1]["DT"] = ce.qcc_dt;
                fg_History.Rows[fg_History.Rows.Count - 1]["Tech"] = ph.returnTechCode(ce.qcc_user);
                fg_History.Rows[fg_History.Rows.Count - 1]["Comment"] = ce.qcc_comment;
            }

            fg_History.Visible = true;
            fg_History.ExtendLastCol = true;
            // Column widths are fitted to their contents after filling, and ExtendLastCol
            // stretches the comment column to the grid edge.
            fg_History.AutoSizeCols();
            this.ActiveControl = tb_reason;
        }

        private void rtb_Comment_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                // The lookup is limited to TROUBLESHOOT comments.
                xLabShared.ABList<CommType> list = new xLabShared.ABList<CommType>();
                list.Add(CommType.TROUBLESHOOT);

                // The hidden label marks where the lookup's Load places it, just under the comment
                // box. ShowDialog blocks until the lookup closes.
                dCommentLookup f = new dCommentLookup(list, "Select QC Comments", lbl_ControlPosition);
                f.BringToFront();
                f.ShowDialog();

                // A cancelled lookup or one with nothing selected returns empty text, which leaves
                // the box unchanged.
                if (!string.IsNullOrEmpty(f.returnValue))
                {
                    if (f.concat == true)
                    {
                        // In concatenate mode the text is appended with no separator: "X" plus "Y"
                        // gives "XY". Otherwise it goes on a new line unless the box was empty.
                        rtb_Comment.Text = rtb_Comment.Text + f.returnValue;
                    }
                    else
                    {
                        if (rtb_Comment.Text == string.Empty)
                        {
                            rtb_Comment.Text = f.returnValue;
                        }
                        else
                        {
                            rtb_Comment.Text = rtb_Comment.Text + Environment.NewLine + f.returnValue;
                        }
                    }
                }

            }
        }
    }
}
