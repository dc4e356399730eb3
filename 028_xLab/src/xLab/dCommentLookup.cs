/*
 * A borderless picker that lists canned comments for the given comment types and joins any free
 * text and the ticked rows into one string. The constructor stores the type list, header text and
 * anchor control. Load moves the form over the anchor, and Shown builds the row styles, reads the
 * comments through CommentHelper and fills the grid. Accept builds returnValue and records the
 * concatenate choice, while Cancel clears returnValue and sets cancel. The caller reads these
 * public properties after the form closes.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using C1.Win.C1FlexGrid.Util;
using xLabShared;
using CommonLib;


namespace xLab
{
    public partial class dCommentLookup : Form
    {
        CommentHelper ch;
        /// <summary>
        /// Filled once per Shown from the types in list; each entry becomes one grid row, in list
        /// order.
        /// </summary>
        ABList<COMMENT> listOfComments;
        private ABList<CommType> list { get; set; }
        private string hdr { get; set; }
        private Control caller { get; set; }
        /// <summary>
        /// Empty unless Accept produced text; callers treat an empty value as nothing chosen.
        /// </summary>
        public string returnValue { get; set; }
        public bool concat { get; set; }
        public bool cancel { get; set; }


        /// <summary>
        /// Ticked rows get the bold white-on-blue style and unticked rows get the regular
        /// black-on-white style.
        /// </summary>
        C1.Win.C1FlexGrid.CellStyle csSelected;
        C1.Win.C1FlexGrid.CellStyle csNotSelected;
        
        public dCommentLookup(ABList<CommType> List, string Hdr, Control Caller)
        {
            InitializeComponent();

            list = List;
            hdr = Hdr;
            returnValue = string.Empty;
            cancel = false;
            caller = Caller;
            
            ch = new CommentHelper();
        }

        private void dCommentLookup_Load(object sender, EventArgs e)
        {
            // PointToScreen(0,0) gives the anchor's top-left corner in screen coordinates, so the
            // form opens over the anchor rather than at a default position.
            this.Location = caller.PointToScreen(new Point(0, 0));
        }

        private void dCommentLookup_Shown(object sender, EventArgs e)
        {
            concat = false;
            
            //set selected style
            csSelected = fg_Comment.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);

            csNotSelected = fg_Comment.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Regular);

            listOfComments = ch.readComments(list);

            // Setting Rows.Count to 1 keeps only the header row. Four columns gives the hidden
            // column 0 plus the Select, Code and Comm columns named below.
            fg_Comment.Rows.Count = 1;
            fg_Comment.Cols.Count = 4;

            fg_Comment.Cols[1].Name = "Select";
            fg_Comment.Cols[2].Name = "Code";
            fg_Comment.Cols[3].Name = "Comm";

            fg_Comment.Rows[0][1] = "Select";
            fg_Comment.Rows[0][2] = "Code";
            fg_Comment.Rows[0][3] = "Comment";

            Column cmtSelect = fg_Comment.Cols["Select"];
            // A Boolean data type makes the grid draw a centred checkbox in this column, which is
            // what raises CellChecked.
            cmtSelect.DataType = typeof(Boolean);
            cmtSelect.ImageAlign = ImageAlignEnum.CenterCenter;

            foreach (COMMENT c in listOfComments)
            {
                fg_Comment.Rows.Add();
                fg_Comment.Rows[fg_Comment.Rows.Count - 1]["Code"] = c.cmt_code.Get();
                fg_Comment.Rows[fg_Comment.Rows.Count - 1]["Comm"] = c.cmt_cmt.Get();
            }

            // Only the checkbox is editable, so the code and comment text cannot be changed from
            // the grid.
            fg_Comment.Cols[1].AllowEditing = true;
            fg_Comment.Cols[2].AllowEditing = false;
            fg_Comment.Cols[3].AllowEditing = false;

            fg_Comment.ExtendLastCol = true;

            this.TT.SetToolTip(this.cb_Concat, "If checked, each comment selected will be added together into a single comment.  If un-checked, each selected comment will appear on a new line");
            this.lbl_Header.Text = hdr;
        }

        private void fg_Comment_CellChecked(object sender, RowColEventArgs e)
        {
            if (fg_Comment.GetCellCheck(e.Row, e.Col) == CheckEnum.Checked)
            {
                fg_Comment.Rows[e.Row].Style = csSelected;
            }
            else
            {
                fg_Comment.Rows[e.Row].Style = csNotSelected;
            }
        }

        private void btn_Accept_Click(object sender, EventArgs e)
        {
            returnValue = string.Empty;
            concat = cb_Concat.Checked;

            if (rtb_FreeText.TextLength > 0)
            {
                returnValue = rtb_FreeText.Text;
            }

            foreach (Row r in fg_Comment.Rows)
            {
                // Skips the fixed header row, whose DataIndex is negative.
                if (r.DataIndex >= 0)
                {
                    // Convert.ToBoolean turns a null cell, meaning a row that was never ticked,
                    // into false.
                    if (Convert.ToBoolean(r["Select"]) == true)
                    {
                        // Any free text counts as the first piece. With free text "A" and ticked
                        // rows "B" and "C", the result is "A B C" when concatenating and "A", "B",
                        // "C" on separate lines otherwise.
                        if (returnValue == string.Empty)
                        {
                            returnValue = r["Comm"].ToString();
                        }
                        else
                        {
                            if (cb_Concat.Checked)
                            {
                                returnValue = string.Format("{0} {1}", returnValue, r["Comm"].ToString());
                            }
                            else
                            {
                                returnValue = string.Format("{0}{1}{2}", returnValue, Environment.NewLine, r["Comm"].ToString());
                            }
                        }
                    }
                }
            }

            this.Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            returnValue = string.Empty;
            // The cancel flag tells the caller that the user backed out rather than accepting an
            // empty selection.
            cancel = true;
            this.Close();
        }

        
    }


}
