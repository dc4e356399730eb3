/*
 * Lists the stored cell styles in a grid and lets the user edit one style's back color, fore color
 * and font style flags, then write it back through CellStyleModel. InitControl binds the grid, and
 * a mouse-down on a data row loads that row's style into m_CurrentColor and the editing fields,
 * swapping the grid group for the editing group. The color buttons and style checkboxes change the
 * three requiredField fields and preview the result on tb_RequireColor. Save copies those fields
 * into m_CurrentColor, stores it and rebinds the grid, while Cancel returns to the grid without
 * storing anything.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommonLib;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
    public partial class cSystemColors : System.Windows.Forms.UserControl, IControlInit
    {
        List<CellStyleDto> m_Colors;
        /// <summary>
        /// Set by a row mouse-down, cleared by Cancel, and written into by Save.
        /// </summary>
        CellStyleDto m_CurrentColor;

        /// <summary>
        /// Working values held between row selection and Save; colors are HTML color strings as
        /// produced by ColorTranslator.ToHtml, e.g. "#FF6600" for an unnamed ARGB color 255,102,0.
        /// </summary>
        String requiredFieldBackColor;
        String requiredFieldForeColor;
        System.Drawing.FontStyle requiredFieldFontStyle;

        public cSystemColors()
        {
            InitializeComponent();
        }
        #region IControlInit Implementation

        /// <summary>
        /// The editing group is hidden both before and after the grid is rebound, so the control
        /// always opens on the list view.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;
            this.gb_Color.Visible = false;
            SetupFgPriorities();
            this.gb_Colors.Visible = true;
            this.gb_Color.Visible = false;
        }

        /// <summary>
        /// Always reports no unsaved changes, whatever has been edited.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }


        #endregion

        /// <summary>
        /// Removing the handler before adding it again keeps one subscription, because Save calls
        /// this method again after every store.
        /// </summary>
        private void SetupFgPriorities()
        {
            this.fg_Colors.MouseDown -= this.Fg_Priorities_MouseDown;
            m_Colors = CellStyleModel.ReadAll();
            DataTable dt = m_Colors.ToDataTable("Colors");

            DataSet ds = new DataSet();
            if (ds.Tables.Count != 0)
            {
                ds.Tables.Clear();
            }
            ds.Tables.Add(dt);

            DataViewManager dvm = new DataViewManager(ds);

            // The grid binds by the table name "Colors" that was given to ToDataTable above, so
            // the two names must match.
            fg_Colors.SetDataBinding(dvm, "Colors");

            // Columns 0 and 1 and the Status column are hidden, and ExtendLastCol stretches the
            // last column to the grid's width.
            fg_Colors.Cols[0].Visible = false;
            fg_Colors.Cols[1].Visible = false;
            fg_Colors.Cols["Status"].Visible = false;
            fg_Colors.ExtendLastCol = true;

            fg_Colors.MouseDown += this.Fg_Priorities_MouseDown;
        }
        private void Fg_Priorities_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Int32 CurrRow = fg_Colors.MouseRow;

            // Row 0 is the header row and MouseRow is negative when the pointer is not over a row,
            // so only data rows open the editor.
            if (CurrRow < 1)
            {
                return;
            }
            String Priority = fg_Colors.Rows[CurrRow]["stylename"].OtoString();
            // The style is reloaded from the model by its stylename rather than taken from the
            // grid row.
            m_CurrentColor = CellStyleModel.FromStyleName(Priority);
            SetPriorityGb(m_CurrentColor);
        }
        private void SetPriorityGb(CellStyleDto dto_)
        {
            System.Drawing.FontConverter fc = new System.Drawing.FontConverter();
 
            this.gb_Color.Text = "Editing: " + dto_.stylename;
            this.tb_Desc.Text = dto_.stylename;
            this.gb_Colors.Visible = false;
            this.gb_Color.Visible = true;

            // The stored font string is parsed with the invariant culture, the same form
            // btn_Save_Click writes.
            System.Drawing.Font fnt = (System.Drawing.Font)fc.ConvertFromInvariantString(dto_.font);

            this.tb_RequireColor.Text = dto_.stylename;
            requiredFieldBackColor = dto_.backcolor;
            requiredFieldForeColor = dto_.forecolor;
            requiredFieldFontStyle = fnt.Style;
            this.tb_RequireColor.BackColor = System.Drawing.ColorTranslator.FromHtml(requiredFieldBackColor);
            this.tb_RequireColor.ForeColor = System.Drawing.ColorTranslator.FromHtml(requiredFieldForeColor);
            this.tb_RequireColor.Font = fnt;
            // requiredFieldFontStyle is set before these lines; any CheckedChanged handler they
            // trigger re-applies a flag it already holds, but also replaces the preview font with
            // this control's own family and size.
            this.chk_Bold.Checked = (fnt.Style & System.Drawing.FontStyle.Bold) != 0;
            this.chk_Italic.Checked = (fnt.Style & System.Drawing.FontStyle.Italic) != 0;
            this.chk_Strikeout.Checked = (fnt.Style & System.Drawing.FontStyle.Strikeout) != 0;
            this.chk_Underline.Checked = (fnt.Style & System.Drawing.FontStyle.Underline) != 0;
        }

        private void btn_Save_Click(object sender, EventArgs e)
        {
            System.Drawing.FontConverter fc = new System.Drawing.FontConverter();
            m_CurrentColor.backcolor = requiredFieldBackColor;
            m_CurrentColor.forecolor = requiredFieldForeColor;
            m_CurrentColor.Status = eStatus.Editable;
            // Only the style flags come from the edited font; family and size are taken from this
            // control's Font, so a stored font of a different family or size is saved with this
            // control's instead.
            System.Drawing.Font fnt = new System.Drawing.Font(this.Font, requiredFieldFontStyle);
            m_CurrentColor.font = fc.ConvertToInvariantString(fnt);


            // Status is marked Editable before the store, and the grid is then rebuilt from a
            // fresh read so it shows the saved values.
            CellStyleModel.InsertOrUpdate(m_CurrentColor);
            this.gb_Color.Visible = false;
            this.SetupFgPriorities();
            this.gb_Colors.Visible = true;
        }
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // The requiredField values are left as they are; the next row mouse-down overwrites
            // them.
            m_CurrentColor = null;
            this.gb_Color.Visible = false;
            this.gb_Colors.Visible = true;
        }

        private void btn_req_BackgroundColor_Click(object sender, EventArgs e)
        {
            // The dialog opens on the current color, and only OK changes it; converting to HTML
            // and back means the preview shows exactly the string that Save will store.
            System.Windows.Forms.ColorDialog d = new System.Windows.Forms.ColorDialog();
            d.Color = System.Drawing.ColorTranslator.FromHtml(requiredFieldBackColor);
            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                requiredFieldBackColor = System.Drawing.ColorTranslator.ToHtml(d.Color);
                this.tb_RequireColor.BackColor = System.Drawing.ColorTranslator.FromHtml(requiredFieldBackColor);
            }

        }

        private void btn_Req_ForegroundColor_Click(object sender, EventArgs e)
        {
            System.Windows.Forms.ColorDialog d = new System.Windows.Forms.ColorDialog();
            d.Color = System.Drawing.ColorTranslator.FromHtml(requiredFieldForeColor);
            if (d.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                requiredFieldForeColor = System.Drawing.ColorTranslator.ToHtml(d.Color);
                this.tb_RequireColor.ForeColor = System.Drawing.ColorTranslator.FromHtml(requiredFieldForeColor);
            }
        }

        /// <summary>
        /// OR sets the flag and AND with its complement clears it; with Bold|Italic (1|2 = 3),
        /// unchecking Bold gives 3 &amp; ~1 = 2, Italic only.
        /// </summary>
        private void chk_Bold_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;
            if (cb.Checked)
            {
                requiredFieldFontStyle |= System.Drawing.FontStyle.Bold;
            }
            else
            {
                requiredFieldFontStyle &= ~System.Drawing.FontStyle.Bold;
            }
            this.tb_RequireColor.Font = new System.Drawing.Font(this.Font, requiredFieldFontStyle);

        }

        /// <summary>
        /// Same set or clear pattern as Bold, applied to the Italic flag.
        /// </summary>
        private void chk_Italic_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;
            if (cb.Checked)
            {
                requiredFieldFontStyle |= System.Drawing.FontStyle.Italic;
            }
            else
            {
                requiredFieldFontStyle &= ~System.Drawing.FontStyle.Italic;
            }
            this.tb_RequireColor.Font = new System.Drawing.Font(this.Font, requiredFieldFontStyle);
        }

        /// <summary>
        /// Same set or clear pattern, applied to the Strikeout flag.
        /// </summary>
        private void chk_Strikeout_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;
            if (cb.Checked)
            {
                requiredFieldFontStyle |= System.Drawing.FontStyle.Strikeout;
            }
            else
            {
                requiredFieldFontStyle &= ~System.Drawing.FontStyle.Strikeout;
            }
            this.tb_RequireColor.Font = new System.Drawing.Font(this.Font, requiredFieldFontStyle);

        }

        /// <summary>
        /// Same set or clear pattern, applied to the Underline flag.
        /// </summary>
        private void chk_Underline_CheckedChanged(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox cb = (System.Windows.Forms.CheckBox)sender;
            if (cb.Checked)
            {
                requiredFieldFontStyle |= System.Drawing.FontStyle.Underline;
            }
            else
            {
                requiredFieldFontStyle &= ~System.Drawing.FontStyle.Underline;
            }
            this.tb_RequireColor.Font = new System.Drawing.Font(this.Font, requiredFieldFontStyle);
        }
    }
}
