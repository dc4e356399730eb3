/*
 * Shows a patient's visits in a grid on a borderless form, with a New Visit row first, and closes
 * as soon as a row's Select box is checked. On Load the form moves to the caller control's
 * top-left corner on screen, and on Shown it fills the grid. Afterwards selectedVisit holds the
 * chosen visit, or null for New Visit or Escape, and dialogCancel is set only by Escape.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using xLabShared;

namespace CommonLib
{
    public partial class VisitSelector : Form
    {
        /// <summary>
        /// The records the grid lists; a checked row is matched back to one of these by its v_id
        /// text.
        /// </summary>
        List<Visit> visits;
        // The caller's VisitDtos, in the order of visits, when it passed those.
        List<object> callerVisits;
        Control caller { get; set; }
        // A Visit, or the caller's VisitDto when it passed those.
        public dynamic selectedVisit;
        public bool dialogCancel;

        public VisitSelector(Patient thisPatient, List<Visit> visits_, Control Caller_)
        {
            InitializeComponent();
            visits = visits_;
            caller = Caller_;
            selectedVisit = null;

            lbl_Choose.Text = "Select Visit or New for " + thisPatient.pt_lname.Get() + ", " + thisPatient.pt_fname.Get();
        }

        /// <summary>
        /// The same choice for callers holding the newer records, a PatientDto and its VisitDtos.
        /// </summary>
        public VisitSelector(object thisPatient, IList visits_, Control Caller_)
            : this(patientRecord(thisPatient), visits_.Cast<object>().Select(visitRecord).ToList(), Caller_)
        {
            // Runs after the chained constructor has stored the converted list, so callerVisits[i]
            // is the object that visits[i] was built from.
            callerVisits = visits_.Cast<object>().ToList();
        }

        /// <summary>
        /// Reads pt_lname and pt_fname by name at run time through dynamic, so an object without
        /// those members makes the constructor throw a RuntimeBinderException; only the name the
        /// label needs is copied.
        /// </summary>
        static Patient patientRecord(dynamic dto_)
        {
            Patient p = new Patient();
            p.pt_lname.Set(dto_.pt_lname);
            p.pt_fname.Set(dto_.pt_fname);
            return p;
        }

        /// <summary>
        /// Copies only the four members the grid shows or matches on: v_id, v_dtadmit, v_type and
        /// v_placerVisit.
        /// </summary>
        static Visit visitRecord(dynamic dto_)
        {
            Visit v = new Visit();
            v.v_id.Set(dto_.v_id);
            v.v_dtadmit.Set(dto_.v_dtadmit);
            v.v_type.Set(dto_.v_type);
            v.v_placerVisit.Set(dto_.v_placerVisit);
            return v;
        }

        private void VisitSelector_Load(object sender, EventArgs e)
        {
            Location = caller.PointToScreen(new System.Drawing.Point(0, 0));
        }

        private void VisitSelector_Shown(object sender, EventArgs e)
        {
            PatientHelper ph = new PatientHelper();
            DateTimeHandler dtHandler = new DateTimeHandler();

            // The checked handler is detached while rows are written and reattached at the end, so
            // filling the Select cells cannot close the form.
            fg_Visits.CellChecked -= fg_Visits_CellChecked;
            fg_Visits.Rows.Count = 1;

            // Column 0 is the column hidden in the designer; columns 1 to 5 are shown, and column
            // 6 keeps the raw v_type out of sight beside its display text.
            fg_Visits.Cols.Count = 7;

            fg_Visits.Cols[1].DataType = typeof(bool);
            fg_Visits.Cols[1].Name = "Select";
            fg_Visits.Rows[0][1] = "Select";

            fg_Visits.Cols[2].Name = "v_id";
            fg_Visits.Rows[0][2] = "Visit ID";

            fg_Visits.Cols[3].Name = "v_dtadmit";
            fg_Visits.Rows[0][3] = "Admitted";

            fg_Visits.Cols[4].Name = "v_type_display";
            fg_Visits.Rows[0][4] = "Visit Type";

            fg_Visits.Cols[5].Name = "v_placervisit";
            fg_Visits.Rows[0][5] = "EMR Visit ID";

            fg_Visits.Cols[6].Name = "v_type";
            fg_Visits.Cols[6].Visible = false;

            // Row 1 is always New Visit; its v_id cell holds that text, which
            // fg_Visits_CellChecked tests for.
            fg_Visits.Rows.Add();
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_id"] = "New Visit";
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_dtadmit"] = string.Empty;
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_type_display"] = string.Empty;
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_type"] = string.Empty;
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_placervisit"] = string.Empty;
            fg_Visits.Rows[fg_Visits.Rows.Count - 1]["Select"] = false;

            foreach (Visit v in visits)
            {
                fg_Visits.Rows.Add();
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_id"] = v.v_id.Get();
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_dtadmit"] = dtHandler.convertdbDateTime2str(v.v_dtadmit.Get(), false);
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_type_display"] = ph.returnVisitType(Convert.ToInt32(v.v_type.Get()));
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_type"] = v.v_type.Get();
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["v_placervisit"] = v.v_placerVisit.Get();
                fg_Visits.Rows[fg_Visits.Rows.Count - 1]["Select"] = false;
            }

            fg_Visits.CellChecked += fg_Visits_CellChecked;
            fg_Visits.AutoSizeCols();
        }

        /// <summary>
        /// Any check closes the form. With visits A (v_id 10) and B (v_id 12) passed as caller
        /// objects a and b, checking the row showing 12 finds B at index 1 and sets selectedVisit
        /// to b; if no visit matches, the result is null.
        /// </summary>
        private void fg_Visits_CellChecked(object sender, C1.Win.C1FlexGrid.RowColEventArgs e)
        {
            if (fg_Visits.Rows[e.Row]["v_id"].ToString() == "New Visit")
            {
                selectedVisit = null;
            }
            else
            {
                Visit chosen = visits.Find(v => v.v_id.Get() == fg_Visits.Rows[e.Row]["v_id"].ToString());
                selectedVisit = chosen == null || callerVisits == null ? chosen : callerVisits[visits.IndexOf(chosen)];
            }
            Close();
        }

        private void fg_Visits_KeyDown(object sender, KeyEventArgs e)
        {
            // Only Escape acts here; it closes the form without a choice.
            if (e.KeyCode == Keys.Escape)
            {
                selectedVisit = null;
                dialogCancel = true;
                Close();
            }
        }
    }
}
