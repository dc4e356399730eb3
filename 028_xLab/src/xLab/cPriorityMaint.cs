/*
 * Maintains order priorities with two alternating panels: a grid listing every priority and an
 * edit box for one code and description. InitControl loads the grid. Clicking a data row fetches
 * that priority by code and opens the editor with the code locked, while Add New starts a blank
 * DTO with the code editable. Save validates both fields, checks a new code against existing ones,
 * passes the DTO to PriorityModel.InsertOrUpdate and reloads the grid. Cancel drops the current
 * DTO and clears the error marks.
 */
namespace xLab
{
    using C1.Win.C1FlexGrid;
    using CommonLib;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Common.Models;
    using xLab.Enums;

    public partial class cPriorityMaint : UserControl, IControlInit
    {
        /// <summary>
        /// Reloaded from PriorityModel.ReadAll on every grid refresh, and it is the source of the
        /// bound table.
        /// </summary>
        private List<PriorityDto> m_Priorities;

        /// <summary>
        /// The DTO being edited: a fresh one after Add New, one fetched by code after a grid click,
        /// and null after Cancel. Save reads it without a null check, so it relies on the edit
        /// panel being shown only after one of the first two.
        /// </summary>
        private PriorityDto m_CurrentPriority;

        public cPriorityMaint()
        {
            this.InitializeComponent();
        }

        private void btn_AddNew_Click(object sender, System.EventArgs e)
        {
            this.m_CurrentPriority = new PriorityDto {code = string.Empty, desc = string.Empty};
            this.tb_Code.Text = string.Empty;
            this.tb_Desc.Text = string.Empty;
            this.gb_Priority.Text = "Creating new Priority";
            this.gb_Priorities.Visible = false;
            this.gb_Priority.Visible = true;
            this.tb_Code.Enabled = true;
            this.tb_Code.Focus();
        }

        private void btn_Cancel_Click(object sender, System.EventArgs e)
        {
            this.m_CurrentPriority = null;
            this.err.SetError(this.tb_Code, string.Empty);
            this.err.SetError(this.tb_Desc, string.Empty);
            this.gb_Priority.Visible = false;
            this.gb_Priorities.Visible = true;
        }

        private void btn_Save_Click(object sender, System.EventArgs e)
        {
            // Collects every failure so each invalid field gets its error mark in one pass instead
            // of stopping at the first.
            bool flag = false;
            if (string.IsNullOrWhiteSpace(this.tb_Code.Text))
            {
                this.err.SetError(this.tb_Code, "Code cannot be empty");
                flag = true;
            }
            if (string.IsNullOrWhiteSpace(this.tb_Desc.Text))
            {
                this.err.SetError(this.tb_Desc, "Priority Description cannot be empty");
                flag = true;
            }
            // The duplicate check runs only when the status is not Active. An existing row whose
            // code is locked therefore skips a lookup that would find itself. For example, adding
            // code "ST" while "ST" exists marks the code box and blocks the save.
            if (((this.m_CurrentPriority.Status != eStatus.Active) && (PriorityModel.FromCode(this.tb_Code.Text) != null)))
            {
                this.err.SetError(this.tb_Code, "The code you entered already exists, use a different code");
                flag = true;
            }
            if (!flag)
            {
                this.m_CurrentPriority.code = this.tb_Code.Text;
                this.m_CurrentPriority.desc = this.tb_Desc.Text;
                // A priority read from the table is written only once it is marked Modified.
                if (this.m_CurrentPriority.Status == eStatus.Active) this.m_CurrentPriority.Status = eStatus.Modified;
                PriorityModel.InsertOrUpdate(this.m_CurrentPriority);
                this.gb_Priority.Visible = false;
                this.SetupFgPriorities();
                this.gb_Priorities.Visible = true;
            }
        }

        private void Fg_Priorities_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // MouseRow is -1 off the rows and 0 on the single fixed header row, so only rows 1 and
            // above hold priorities.
            int mouseRow = this.fg_Priorities.MouseRow;
            if (mouseRow >= 1)
            {
                // The row's "code" cell is used to reread the full DTO through
                // PriorityModel.FromCode instead of building it from grid cells.
                string dto_ = this.fg_Priorities.Rows[mouseRow]["code"].OtoString();
                this.m_CurrentPriority = PriorityModel.FromCode(dto_);
                this.SetPriorityGb(this.m_CurrentPriority);
            }
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);
            this.BackColor = System.Drawing.Color.Transparent;
            gb_Priority.Visible = false;
            SetupFgPriorities();
            gb_Priorities.Visible = true;
        }

        /// <summary>
        /// Always reports no unsaved changes.
        /// </summary>
        public bool isDirty()
        {
            return false;
        }

        private void SetPriorityGb(PriorityDto dto_)
        {
            gb_Priority.Text = string.Format("Editing: {0}, {1}", dto_.code, dto_.desc);
            tb_Code.Text = dto_.code;
            tb_Desc.Text = dto_.desc;
            // The code box is disabled while editing, so an existing priority's code cannot be
            // changed.
            tb_Code.Enabled = false;
            gb_Priorities.Visible = false;
            tb_Code.Enabled = false;
            gb_Priority.Visible = true;
            tb_Desc.Focus();
        }

        private void SetupFgPriorities()
        {
            // Detached before rebinding so loading data does not raise the click handler, and so
            // repeated refreshes keep a single subscription.
            this.fg_Priorities.MouseDown -=
                new System.Windows.Forms.MouseEventHandler(this.Fg_Priorities_MouseDown);
            m_Priorities = PriorityModel.ReadAll();
            var raw = m_Priorities.ToDataTable("Priorities");
            DataSet ds = new DataSet();

            if (ds.Tables.Count != 0) ds.Tables.Clear();
            ds.Tables.Add(raw);

            DataViewManager dvm = new DataViewManager(ds);
            fg_Priorities.SetDataBinding(dvm, "Priorities");
            // The first two bound columns and Status are hidden, and ExtendLastCol stretches the
            // last visible column to fill the grid width.
            this.fg_Priorities.Cols[0].Visible = false;
            this.fg_Priorities.Cols[1].Visible = false;
            this.fg_Priorities.Cols["Status"].Visible = false;
            this.fg_Priorities.ExtendLastCol = true;
            this.fg_Priorities.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Fg_Priorities_MouseDown);
        }

        private void tb_TextChanged(object sender, System.EventArgs e)
        {
            // Shared by both text boxes, so typing clears the error mark only on the box that
            // changed.
            this.err.SetError((Control)sender, string.Empty);
        }
    }
}
