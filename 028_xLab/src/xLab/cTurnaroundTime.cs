/*
 * Lets a user set turnaround time limits for one facility and one priority, either as laboratory
 * defaults (test id 0) or for a single orderable test. InitControl fills the facility and priority
 * combos and loads the test list; picking a facility loads its limits and shows the test list;
 * picking a priority builds the limit row filter and reloads the limits grid. Clicking a test row
 * or Set Defaults changes m_CurrentSelectedOrder, which UpdateTurnAroundLimits reads to choose the
 * test id. Save turns each grid row's Time Limit text back into a stored value and inserts or
 * updates the matching record.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CommonLib;
using C1.Win.C1FlexGrid;
using MySqlClient;
using prineTia.Framework;
using xWidgets;
using xLab.Common;

namespace xLab
{
    public partial class cTurnaroundTime : UserControl, IControlInit
    {
        /// <summary>
        /// Values copied from the test row clicked in fg_Orderable.
        /// </summary>
        private class SelectedTest
        {
            public int? ts_id { get; set; }
            public string tab { get; set; }
            public string Code { get; set; }
            public string Name { get; set; }
        }
        /// <summary>
        /// Null means laboratory defaults are being edited, so queries and saves use test id 0.
        /// </summary>
        private SelectedTest m_CurrentSelectedOrder;

        /// <summary>
        /// Stays null until a real facility is picked; the facility handler sets it back to null
        /// when the combo reports -2.
        /// </summary>
        private int? m_Facility = null;
        /// <summary>
        /// Set to -1 whenever the priority combo has no valid selection (GetSelected below 1).
        /// </summary>
        private int? m_PriorityId = -1;

        /// <summary>
        /// Holds dt_OrderList as its only table; the grid binds to it through a DataViewManager so
        /// that a row filter can be applied.
        /// </summary>
        private DataSet ds_Orderable;
        private DataTable dt_OrderList;
        private int m_CurrentOrderableRow;

        List<TurnaroundTypeDto> m_TurnAroundTypes = new List<TurnaroundTypeDto>();

        private PriorityDto m_CurrentPriority;

        /// <summary>
        /// dt_limits has one row per turnaround type and is the table that btn_Save_Click reads
        /// back.
        /// </summary>
        private DataSet ds_Limits;
        private DataTable dt_limits;
        List<TurnAroundTimeDto> m_TurnAroundLimits = new List<TurnAroundTimeDto>();

        /// <summary>
        /// Both filters are DataColumn expressions; interpolating true writes "True", giving for
        /// example "Visible = True".
        /// </summary>
        private string m_OrderableFilter = string.Empty;
        string m_LimitFilter = string.Empty;

        public cTurnaroundTime()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Selection handlers are detached while the combos are filled, so loading the options does
        /// not run the facility or priority logic. Every group box is hidden afterwards, so a
        /// facility must be picked before anything else is shown.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);

            lbl_LabDefaults.Visible = false; 
            gcb_Facilities.SelectedIndexChanged -= Gcb_Facilities_SelectedIndexChanged;
            ModelBs.SetComboEx(gcb_Facilities, FacilityModel.MakeCbOptionsExcludingPortal(null, null, null, null, new List<FacilityDto>() { FacilityDto.Select }), AutoCompleteMode.SuggestAppend);
            gcb_Facilities.SelectedIndexChanged += Gcb_Facilities_SelectedIndexChanged;

            m_TurnAroundTypes = TurnaroundTypeModel.ReadAll();

            dt_OrderList = GetOrderableTests();
            ds_Orderable = new DataSet();

            SetUpFgTestSelection();

            gcb_Priority.SelectedIndexChanged -= Gcb_Priority_SelectedIndexChanged;
            PriorityModel.ReadAll();
            ModelBs.SetComboEx(gcb_Priority, PriorityModel.MakeCbOptions(null), AutoCompleteMode.SuggestAppend);
            gcb_Priority.SelectedIndexChanged += Gcb_Priority_SelectedIndexChanged;

            m_CurrentSelectedOrder = null;
            gb_LimitEntry.Visible = false;
            gb_Limits.Visible = false;
            gb_Orderable.Visible = false;
            m_CurrentPriority = null;
            tb_Search.Text = string.Empty;
            lbl_LabDefaults.Visible = false;
            lbl_SetLimitsFor.Visible = false;
            lbl_Saved.Visible = false;
        }

        /// <summary>
        /// A selection below 1 clears the priority and hides limit entry. Otherwise, for priority 3
        /// the filter becomes "Visible = True AND (PriorityId IN (0, 3))", so types with no stored
        /// limit (PriorityId 0) stay listed next to those stored for this priority.
        /// </summary>
        private void Gcb_Priority_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gcb_Priority.GetSelected() < 1)
            {
                m_PriorityId = -1;
                m_CurrentPriority = null;
                lbl_LabDefaults.Visible = false;
                LimitsOff();
                return;
            }
            var id = gcb_Priority.SelectedRow;
            m_PriorityId = gcb_Priority.GetSelected();
            m_CurrentPriority = PriorityModel.FromId((int)m_PriorityId);
            m_LimitFilter = string.Empty;
            m_LimitFilter = $"Visible = {true} AND (PriorityId IN (0, {m_PriorityId}))";

            UpdateTurnAroundLimits(m_CurrentSelectedOrder);
            // With no test selected this passes false and shows the laboratory-defaults label.
            SetMessage(m_CurrentSelectedOrder == null ? false : true);
        }

        /// <summary>
        /// No stick around on this one
        /// </summary>
        /// <returns></returns>
        public bool isDirty() { return false; }


        #region Orderable Code

        /// <summary>
        /// Returns the tests whose ts_noreport is false, ordered by code, plus a constant Visible
        /// column that the row filters test. The table is named "Orderable" because the view
        /// setting and grid binding look it up by that name.
        /// </summary>
        private DataTable GetOrderableTests()
        {
            using (MySqlClientProxy proxy = new MySqlClientProxy())
            {
                string m_SQL = @"
SELECT
    ts.ts_id, ts.ts_code AS 'Code',ts.ts_name AS 'Name', tg.gname AS 'Group',TRUE AS 'Visible'
FROM teststatic ts
LEFT JOIN testgroup tg ON tg.idx = ts.ts_group
WHERE ts.ts_noreport IS FALSE
ORDER BY ts.ts_code 
";
                dt_OrderList = proxy.DtQuery(m_SQL);
                dt_OrderList.TableName = "Orderable";
                return dt_OrderList;
            }
        }
        #endregion

        /// <summary>
        /// -2 clears the facility and its limits and resets the priority combo to index 0 with its
        /// handler detached, so no limit reload runs. The test list is hidden while the limits
        /// group stays shown.
        /// </summary>
        private void Gcb_Facilities_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gcb_Facilities.GetSelected() == -2)
            {
                m_Facility = null;
                m_TurnAroundLimits = new List<TurnAroundTimeDto>();
                gcb_Priority.SelectedIndexChanged -= Gcb_Priority_SelectedIndexChanged;
                gcb_Priority.SelectedIndex = 0;
                gb_Orderable.Visible = false;
                gb_Limits.Visible = true;
                gcb_Priority.SelectedIndexChanged += Gcb_Priority_SelectedIndexChanged;
                return;
            }
            // A real facility loads its limits, shows both groups and drops any previously
            // selected test.
            m_Facility = gcb_Facilities.GetSelected();
            m_TurnAroundLimits = TurnAroundTimeModel.FromFacility((int)m_Facility);
            gb_Orderable.Visible = true;
            gb_Limits.Visible = true;
            m_CurrentSelectedOrder = null;
            gcb_Priority.Set();
        }

        #region Test Selection


        /// <summary>
        /// MouseDown is detached first so repeated setup never subscribes the handler twice.
        /// </summary>
        private void SetUpFgTestSelection()
        {
            fg_Orderable.MouseDown -= Fg_Orderable_MouseDown;

            m_OrderableFilter = string.Empty;

            // Any earlier table is removed before adding, because a DataTable that already belongs
            // to this DataSet cannot be added to it again.
            if (ds_Orderable.Tables.Count > 0)
            {
                ds_Orderable.Tables.RemoveAt(0);
            }
            ds_Orderable.Tables.Add(dt_OrderList);

            m_OrderableFilter = $"Visible = {true}";

            DataViewManager dvm = new DataViewManager(ds_Orderable);

            fg_Orderable.AutoResize = true;
            fg_Orderable.ExtendLastCol = true;
            dvm.DataViewSettings["Orderable"].RowFilter = m_OrderableFilter;

            fg_Orderable.SetDataBinding(dvm, "Orderable");
            fg_Orderable.Cols["ts_id"].Visible = false;
            fg_Orderable.Cols["Visible"].Visible = false;

            fg_Orderable.MouseDown += Fg_Orderable_MouseDown;
        }
        /// <summary>
        /// Rebinding with a new DataViewManager applies the current filter. The id and Visible
        /// columns are hidden again because rebinding rebuilds the grid's columns.
        /// </summary>
        private void UpdateFgTestSelection()
        {
            DataViewManager dvm = new DataViewManager(ds_Orderable);
            dvm.DataViewSettings["Orderable"].RowFilter = m_OrderableFilter;

            fg_Orderable.SetDataBinding(dvm, "Orderable");
            fg_Orderable.Cols["ts_id"].Visible = false;
            fg_Orderable.Cols["Visible"].Visible = false;
        }

        #endregion

        #region Test Selection Events

        /// <summary>
        /// Setting the text fires tb_Search_TextChanged, which resets the filter.
        /// </summary>
        private void btn_ClearSearch_Click(object sender, EventArgs e)
        {
            tb_Search.Text = string.Empty;
        }

        /// <summary>
        /// Matches the text anywhere in Code or Name. Typing 5% escapes to 5[%], giving "Visible =
        /// True AND (Code LIKE '*5[%]*' OR Name LIKE '*5[%]*')".
        /// </summary>
        private void tb_Search_TextChanged(object sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(tb_Search.Text))
            {
                m_OrderableFilter = $"Visible = {true}";
            }
            else
            {
                string search = EscapeLikeValue(tb_Search.Text);
                m_OrderableFilter = $"Visible = {true} AND (Code LIKE '*{search}*' OR Name LIKE '*{search}*')";
            }
            UpdateFgTestSelection();
        }

        /// <summary>
        /// Brackets make the LIKE wildcards * and %, and the brackets themselves, match literally.
        /// Single quotes are doubled because the value sits inside a quoted literal, so O'Neil
        /// becomes O''Neil.
        /// </summary>
        private static string EscapeLikeValue(string value)
        {
            StringBuilder sb = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    case '*':
                    case '%':
                    case '[':
                    case ']':
                        sb.Append('[').Append(c).Append(']');
                        break;
                    case '\'':
                        sb.Append("''");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// MouseRow is 0 on the header row and -1 outside the rows. In both cases the previous
        /// selection is kept and only the remembered row index is reset.
        /// </summary>
        private void Fg_Orderable_MouseDown(object sender, MouseEventArgs e)
        {
            int m_Row = fg_Orderable.MouseRow;

            if (m_Row < 1)
            {
                m_CurrentOrderableRow = 0;
                return;
            }
            m_CurrentOrderableRow = m_Row;

            m_CurrentSelectedOrder = new SelectedTest()
            { ts_id = fg_Orderable.Rows[m_Row]["ts_id"].OtoInt(), Code = fg_Orderable.Rows[m_Row]["Code"].OtoString(), Name = fg_Orderable.Rows[m_Row]["Name"].OtoString() };

            // Limit entry is shown only once a priority has been chosen; UpdateTurnAroundLimits
            // also returns early without one.
            if (m_CurrentPriority == null)
            {
                LimitsOff();
            }
            else
            {
                LimitsOn();
            }

            SetMessage(true);

            UpdateTurnAroundLimits(m_CurrentSelectedOrder);            
        }

        /// <summary>
        /// True means a test is being edited and reads m_CurrentSelectedOrder.Name, so it must only
        /// be passed when a test is selected. False shows the laboratory-defaults label.
        /// </summary>
        private void SetMessage(bool mtype)
        {
            if (mtype)
            {
                //Editing a Test
                lbl_LabDefaults.Visible = false;
                lbl_SetLimitsFor.Text = $"Setting Limits for: {m_CurrentSelectedOrder.Name}";
                lbl_SetLimitsFor.Visible = true;
            }
            else
            {
                //Setting Lab Defaults
                lbl_LabDefaults.Visible = true;
                lbl_SetLimitsFor.Visible = false;
            }
        }

        #endregion

        #region Turn Around Time
        private void LimitsOff()
        {
            gb_LimitEntry.Visible = false;
        }
        private void LimitsOn()
        {
            gb_LimitEntry.Visible = true;
        }

        /// <summary>
        /// The selection is read from m_CurrentSelectedOrder. The query yields one placeholder row
        /// per turnaround type with zero ids and "00:00:00". Stored limits for the test (or 0),
        /// facility and priority are then copied over these rows, so types without a stored limit
        /// keep TimeIdx 0.
        /// </summary>
        private void UpdateTurnAroundLimits(SelectedTest testId_)
        {
            //Assumptions:  Facility is already set.
            if(m_CurrentPriority == null)
            {
                return;
            }

            using (MySqlClientProxy proxy = new MySqlClientProxy())
            {
                //runs for either Laboratory Default limits, or Test specific
                //Lab Defaults will be set to zero
                string m_SQL = @"
SELECT
    idx,`desc` AS 'Description',
    0 AS 'TimeIdx', 0 AS 'TestId', 0 AS 'Limit',0 AS 'PriorityId',
    TRUE AS 'Visible','RR' AS 'Priority','00:00:00' AS 'Time Limit'
FROM
    turnaroundtype
";
                dt_limits = proxy.DtQuery(m_SQL);

                if (m_CurrentSelectedOrder == null)
                {
                    m_TurnAroundLimits = TurnAroundTimeModel.FromTest(0, m_Facility, m_CurrentPriority.idx);
                    lbl_LabDefaults.Visible = true;
                }
                else
                {
                    m_TurnAroundLimits = TurnAroundTimeModel.FromTest(m_CurrentSelectedOrder.ts_id, m_Facility, m_CurrentPriority.idx);
                    lbl_LabDefaults.Visible = false;
                }

                foreach (var item in m_TurnAroundLimits)
                {
                    // Rows are matched by type: a stored limit with typeid 2 and idx 15 fills the
                    // row whose idx is 2 and sets its TimeIdx to 15. A limit whose type has no row
                    // is skipped.
                    var found = dt_limits.Select($"idx = {item.typeid}");
                    if (found.Length != 0)
                    {
                        found[0]["TimeIdx"] = item.idx;
                        found[0]["TestId"] = item.testid;
                        found[0]["Limit"] = item.limit;
                        found[0]["PriorityId"] = item.priorityid;
                        found[0]["Priority"] = m_CurrentPriority.code;
                        found[0]["Time Limit"] = TurnAroundTimeModel.ReturnDHM(item.limit);
                    }
                }

                // set up grid
                ds_Limits = new DataSet();
                // The name must be "Limits", because the view setting and the binding below look
                // the table up by that name.
                dt_limits.TableName = "Limits";
                if (ds_Limits.Tables.Count > 0)
                {
                    ds_Limits.Tables.Clear();
                }
                ds_Limits.Tables.Add(dt_limits);

                DataViewManager dvm = new DataViewManager(ds_Limits);
                fg_TurnAroundLimits.AutoResize = true;
                fg_TurnAroundLimits.ExtendLastCol = true;
                dvm.DataViewSettings["Limits"].RowFilter = m_LimitFilter;

                fg_TurnAroundLimits.SetDataBinding(dvm, "Limits");

                // Only Description and Time Limit stay visible; column 0 is the grid's fixed
                // column.
                fg_TurnAroundLimits.Cols["Visible"].Visible = false;
                fg_TurnAroundLimits.Cols["idx"].Visible = false;
                fg_TurnAroundLimits.Cols["TimeIdx"].Visible = false;
                fg_TurnAroundLimits.Cols["TestId"].Visible = false;
                fg_TurnAroundLimits.Cols["Priority"].Visible = false;
                fg_TurnAroundLimits.Cols["PriorityId"].Visible = false;
                fg_TurnAroundLimits.Cols["Limit"].Visible = false;
                fg_TurnAroundLimits.Cols[0].Visible = false;

                fg_TurnAroundLimits.AutoSizeCols();
                fg_TurnAroundLimits.ExtendLastCol = true;

                gb_Limits.Visible = true;
                lbl_Saved.Visible = false;

                LimitsOn();
            }
        }

        /// <summary>
        /// Stored limits are read again and each grid row is matched to one by its TimeIdx. Rows
        /// still holding TimeIdx 0 get a new DTO; a matched record is marked Update only when the
        /// converted time differs from its stored limit. m_CurrentPriority is dereferenced, so a
        /// priority must be set.
        /// </summary>
        private void btn_Save_Click(object sender, EventArgs e)
        {
            int? testId_ = 0;
            if(m_CurrentSelectedOrder != null)
            {
                testId_ = m_CurrentSelectedOrder.ts_id;
            }            

            m_TurnAroundLimits = TurnAroundTimeModel.FromTest(testId_,m_Facility,m_CurrentPriority.idx);

            foreach (var item in dt_limits.Rows)
            {
                var dr = (DataRow)item;
                TurnAroundTimeDto limit = m_TurnAroundLimits.Find(tt => tt.idx == dr.ToInt("TimeIdx"));

                if (limit == null)
                {
                    //New Record
                    limit = new TurnAroundTimeDto()
                    {
                        testid = testId_,
                        priorityid = gcb_Priority.GetSelected(),
                        typeid = dr.ToInt("idx"),
                        limit = TurnAroundTimeModel.ReturnSeconds(dr.ToDbString("Time Limit")),
                        facilityid = this.m_Facility
                    };
                }
                else
                {
                    int calclimit = TurnAroundTimeModel.ReturnSeconds(dr.ToDbString("Time Limit"));
                    //check for changes
                    if (calclimit != limit.limit)
                    {
                        limit.limit = calclimit;
                        limit.Status = xLab.Enums.eStatus.Update;
                    }
                }
                // Records whose Status is still Undefined are not written.
                if (limit.Status != xLab.Enums.eStatus.Undefined)
                {
                    //update or insert
                    if (TurnAroundTimeModel.InsertOrUpdate(limit)) dr["TimeIdx"] = limit.idx;
                }
            }

            // Test id 0 is the laboratory-defaults case.
            if (testId_ == 0)
            {                
                lbl_Saved.Text = "Laboratory Defaults Saved";
            }
            else
            {
                lbl_Saved.Text = "Test Limits Saved";
            }
            lbl_Saved.Visible = true;
        }
        /// <summary>
        /// Clearing the selected test makes the reload use test id 0, and SetMessage(false) shows
        /// the defaults label.
        /// </summary>
        private void btn_SetDefaults_Click(object sender, EventArgs e)
        {
            m_CurrentSelectedOrder = null;
            UpdateTurnAroundLimits(m_CurrentSelectedOrder);
            SetMessage(m_CurrentSelectedOrder == null ? false : true);
        }
        #endregion
    }
}
