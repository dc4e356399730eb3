/*
 * A borderless picker that lists every medication from PMHelper.readAllMedications in a grid, with
 * a check box and a Last Taken age per row, and pre-checks the medications already in the caller's
 * SampleDrugs list. Typing in the filter box narrows the grid to names containing the text. Done
 * walks every grid row and reconciles it with the drugs list: newly checked medications are
 * appended, unchecked ones marked deleted and ones with a new age marked changed; when the caller
 * passed a list of DTOs, the results are then copied back into it. Cancel closes without touching
 * either list.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using xLabShared;
using xLab.Enums;

namespace CommonLib
{
    public partial class MedicationSelector : Form
    {
        private int? _sid;
        /// <summary>
        /// For the List&lt;SampleDrugs&gt; constructor this is the caller's own list object, so
        /// Done's additions and status marks show up in it directly; for the IList constructor it
        /// is a new list of copies.
        /// </summary>
        private List<SampleDrugs> drugs { get; set; }
        // The caller's SampleMedicationsDtos, in the order of the first drugs, when it passed those.
        private IList callerDrugs;

        /// <summary>The caller's list after Done: its SampleDrugs, or its SampleMedicationsDtos.</summary>
        public dynamic SelectedDrugs { get { return callerDrugs ?? (object)drugs; } }
        /// <summary>
        /// Must be set before the form loads, since Load positions the form from it.
        /// </summary>
        public Control OwnerControl { get; set; }

        public MedicationSelector(Control control, List<SampleDrugs> drugs, int? sid)
        {
            InitializeComponent();
            this.drugs = drugs;
            _sid = sid;
            OwnerControl = control;
            // The grid is filled here, so the medications are read when the form is constructed,
            // not when it is shown.
            setupFG();
        }

        /// <summary>
        /// The same picker for callers holding the newer SampleMedicationsDtos; Done carries the
        /// hours, the status and the medications added into that list.
        /// </summary>
        public MedicationSelector(Control control, IList drugs, int? sid)
            : this(control, drugs.Cast<object>().Select(drugRecord).ToList(), sid)
        {
            // Set after the chained constructor has built drugs from this same list, so drugs[i]
            // corresponds to callerDrugs[i] for every i below callerDrugs.Count; toCallerDrugs
            // depends on that order.
            callerDrugs = drugs;
        }

        /// <summary>
        /// Copies index, sample ID, medication ID, hours and Status from any object exposing those
        /// members; they are bound at run time, so a DTO lacking one of them throws when the
        /// selector is constructed.
        /// </summary>
        static SampleDrugs drugRecord(dynamic dto_)
        {
            SampleDrugs sd = new SampleDrugs();
            sd.sd_idx.Set(dto_.sd_idx);
            sd.sd_sid.Set(dto_.sd_sid);
            sd.sd_mid.Set(dto_.sd_mid);
            sd.sd_hrs.Set(dto_.sd_hrs);
            sd.status = dto_.Status;
            return sd;
        }

        /// <summary>
        /// Writes the reconciled drugs back into the caller's DTO list by position: entries that
        /// already had a DTO are updated, and entries Done appended beyond callerDrugs.Count get a
        /// new DTO of the list's generic element type. That needs a list type with a generic
        /// argument, as List&lt;T&gt; has, and an element type with a parameterless constructor.
        /// </summary>
        private void toCallerDrugs()
        {
            for (int i = 0; i < drugs.Count; i++)
            {
                dynamic dto;
                if (i < callerDrugs.Count)
                    dto = callerDrugs[i];
                else
                {
                    dto = Activator.CreateInstance(callerDrugs.GetType().GetGenericArguments()[0]);
                    dto.sd_sid = drugs[i].sd_sid.Get();
                    dto.sd_mid = drugs[i].sd_mid.Get();
                    // The name comes from the grid row whose column 0 (pmed_idx) holds this
                    // sd_mid, searching from row 1 below the header.
                    dto.pmed_name = fg_Medication.Rows[fg_Medication.FindRow(drugs[i].sd_mid.Get(), 1, 0, true)]["Medication"].ToString();
                    callerDrugs.Add(dto);
                }
                // Hours and status are copied for every entry, existing or new, so deleted and
                // changed marks reach the caller's DTOs.
                dto.sd_hrs = drugs[i].sd_hrs.Get();
                dto.Status = drugs[i].status;
            }
        }

        /// <summary>
        /// Row 0 is the header; one row is added per medication, with its index in pmed_idx.
        /// </summary>
        private void setupFG()
        {
            fg_Medication.Rows.Count = 1;
            fg_Medication.Cols.Count = 4;
            fg_Medication.Cols[0].Name = "pmed_idx";
            fg_Medication.Cols[1].Name = "Selected";
            fg_Medication.Cols[2].Name = "Medication";
            fg_Medication.Cols[3].Name = "LastTaken";
            fg_Medication.Cols[1].DataType = typeof(bool);
            fg_Medication.Rows[0][1] = "Selected";
            fg_Medication.Rows[0][2] = "Medication";
            fg_Medication.Rows[0][3] = "Last Taken";
            // The cell text is an age; convertAge turns it into the hours stored in sd_hrs, and
            // returnAge turns hours back into text.
            fg_Medication.Cols[3].Editor = new ageTextBox.ageTextBox();
            PMHelper pmh = new PMHelper();
            List<Medications> meds = pmh.readAllMedications();
            foreach (Medications med in meds)
            {
                fg_Medication.Rows.Add();
                fg_Medication.Rows[fg_Medication.Rows.Count - 1]["pmed_idx"] = med.idx;
                fg_Medication.Rows[fg_Medication.Rows.Count - 1]["Medication"] = med.name;
                // Matches by medication ID; if the list holds the same sd_mid twice, only the
                // first entry is shown.
                SampleDrugs sd = drugs.Find(d => d.sd_mid.Get() == med.idx);
                if (sd == null)
                {
                    fg_Medication.Rows[fg_Medication.Rows.Count - 1]["Selected"] = false;
                    fg_Medication.Rows[fg_Medication.Rows.Count - 1]["LastTaken"] = string.Empty;
                }
                else
                {
                    fg_Medication.Rows[fg_Medication.Rows.Count - 1]["Selected"] = true;
                    fg_Medication.Rows[fg_Medication.Rows.Count - 1]["LastTaken"] = TestHelper.returnAge(sd.sd_hrs.Get(), false);
                }
            }

            fg_Medication.AutoSizeCols();
            fg_Medication.AllowFiltering = true;
        }

        /// <summary>
        /// An empty box removes the filter so every row shows again; otherwise only rows whose
        /// Medication contains the text stay visible, e.g. "ol" keeps any name containing "ol".
        /// </summary>
        private void filterFG(string name)
        {
            ConditionFilter filter = new ConditionFilter();
            filter.Condition1.Operator = ConditionOperator.Contains;
            filter.Condition1.Parameter = name;
            if (name == string.Empty)
            {
                fg_Medication.Cols["Medication"].Filter = null;
            }
            else
            {
                fg_Medication.Cols["Medication"].Filter = filter;
            }
            fg_Medication.ApplyFilters();
        }

        /// <summary>
        /// Checking a box moves the selection to that row's Last Taken cell for the age to be
        /// typed; unchecking blanks the age.
        /// </summary>
        private void fg_Medication_CellChecked(object sender, RowColEventArgs e)
        {
            if ((bool)fg_Medication.Rows[e.Row][e.Col])
            {
                fg_Medication.Select(e.Row, fg_Medication.Cols.IndexOf("LastTaken"));
            } 
            else
            {
                fg_Medication.Rows[e.Row]["LastTaken"] = string.Empty;
            }
        }

        private void btn_Done_Click(object sender, EventArgs e)
        {
            // Starts at 1 to skip the header and covers all rows, including ones the filter hides.
            for (int idx = 1; idx < fg_Medication.Rows.Count; idx++)
            {
                int status;
                SampleDrugs sd = isInList(idx, fg_Medication.Rows[idx]["LastTaken"], out status);
                // status from isInList: -1 the medication is not in drugs, 0 it is and the age
                // matches, 1 it is and the age differs.
                switch (status)
                {
                    case -1:
                        if ((bool)fg_Medication.Rows[idx]["Selected"])
                        {
                            sd = new SampleDrugs();
                            sd.sd_sid.Set(_sid);
                            sd.sd_mid.Set(fg_Medication.Rows[idx]["pmed_idx"]);
                            sd.sd_hrs.Set(TestHelper.convertAge(fg_Medication.Rows[idx]["LastTaken"].ToString()));
                            drugs.Add(sd);
                        }
                        break;
                    case 0:
                        // An unchecked existing row may arrive as 0 or as 1, depending on whether
                        // its blanked age converts to the stored hours; both branches mark it
                        // deleted.
                        if (!(bool)fg_Medication.Rows[idx]["Selected"])
                        {
                            sd.status = eStatus.deleted;
                        }
                        break;
                    case 1:
                        if ((bool)fg_Medication.Rows[idx]["Selected"])
                        {
                            sd.sd_hrs.Set(TestHelper.convertAge(fg_Medication.Rows[idx]["LastTaken"].ToString()));
                            // Only nochange is promoted to changed; an entry carrying any other
                            // status keeps it.
                            if(sd.status == eStatus.nochange)
                            {
                                sd.status = eStatus.changed;
                            }
                        }
                        else
                        {
                            sd.status = eStatus.deleted;
                        }
                        break;
                    default:
                        break;
                }
            }
            // Only the IList constructor sets callerDrugs, so only DTO callers get the write-back.
            if (callerDrugs != null)
                toCallerDrugs();
            Close();
        }

        /// <summary>
        /// Finds the drugs entry for the grid row's medication ID and reports through status how it
        /// compares with the row's age text; the entry, or null when status is -1, is returned for
        /// Done to update.
        /// </summary>
        private SampleDrugs isInList(int idx, object hrs, out int status)
        {
            status = 0;
            SampleDrugs sampleDrugs = drugs.Find(sd => sd.sd_mid.Get() == (int)fg_Medication.Rows[idx]["pmed_idx"]);
            if (sampleDrugs == null)
            {
                status = -1;
            }
            else if(hrs != null)
            {
                if (sampleDrugs.sd_hrs.Get() != TestHelper.convertAge((string)hrs))
                {
                    status = 1;
                }
            }
            return sampleDrugs;
        }
        private void tb_medication_KeyPress(object sender, KeyPressEventArgs e)
        {

        }

        private void tb_medication_TextChanged(object sender, EventArgs e)
        {
            filterFG(tb_medication.Text);
        }

        private void MedicationSelector_Load(object sender, EventArgs e)
        {
            // A new Point is (0,0) in the owner's client coordinates, so the form's top-left lands
            // on the owner control's top-left on screen.
            this.Location = OwnerControl.PointToScreen(new Point());
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closes without reconciling, so drugs and callerDrugs stay as they were.
            Close();
        }
    }
}
