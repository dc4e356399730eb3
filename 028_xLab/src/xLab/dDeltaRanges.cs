/*
 * Lets a user view and edit the delta ranges of one result for the current facility in a grid,
 * then writes the changes back to the result's range list when Finish is pressed. On Shown the
 * grid is filled from the result's list, and each row holds a copy of its range plus a status of
 * ok, mod, add or deleted. Grid events keep those row copies and statuses current: edits mark ok
 * rows mod, Add New appends add rows with fresh negative ids, and leaving a row with ages and
 * ranges blank removes it or marks it deleted. Finish matches rows to stored entries by delta_id
 * and applies each status, while Cancel just closes.
 */
namespace xLab
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.Data;
    using C1.Win.C1FlexGrid;
    using xLab.Common;
    using prineTia.Framework;
    using xLab.Types;
    using xLab.Enums;
    using xWidgets;
    using CommonLib;

    /// <summary>
    /// UI to manage delta ranges for a result
    /// </summary>
    public class dDeltaRanges : Form
    {
        #region fields
        /// <summary>
        /// Ranges of the current facility, filtered from the result's list in PopulateDeltaFg; Add
        /// New appends to it and removing a blanked added row takes its dto out again.
        /// </summary>
        private List<DeltaRangesDto> currentRanges;
        /// <summary>
        /// Lowest negative id handed out so far; Add New pre-decrements it, so each new row gets an
        /// id one below the lowest negative id found when the grid was filled.
        /// </summary>
        private int addedRangeId;
        /// <summary>
        /// Number format built on Shown from the result's decimal places.
        /// </summary>
        private string format = string.Empty;
        /// <summary>
        /// Set while code fills the grid or adds or removes rows, so CellChanged, RowValidating and
        /// ValidateEdit return early on those programmatic changes.
        /// </summary>
        private bool m_initialize;
        /// <summary>
        /// Maps a grid column index, as a string, to its column name; the keys match the column
        /// order set in PopulateDeltaFg, and indexes 0 and 7 are absent, so lookups on them fall to
        /// the NA default.
        /// </summary>
        private xParamDictionary cells = new xParamDictionary()
        {
            { "1", "agelow" },
            { "2", "agehi" },
            { "3", "sex" },
            { "4", "species" },
            { "5", "rangea" },
            { "6", "rangeb" },
        };

        /// <summary>
        /// Designer container released in Dispose; the controls below are created and wired to
        /// their handlers in InitializeComponent.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private C1FlexGrid fg_DeltaRange;
        private Button btn_Finish;
        private Button btn_AddNew;
        private Label lbl_Instructions;
        private Label lbl_Error;
        private Button btn_Cancel;
        private GenericComboBoxEx gcb_Facility;
        private Label lbl_Facility;

        #endregion fields

        #region properties

        /// <summary>
        /// Gets or sets the result being edited
        /// </summary>
        private ResultsDto m_Results { get; set; }
        #endregion properties

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="dDeltaRanges"/> class
        /// </summary>
        /// <param name="results_">The result being edited</param>
        public dDeltaRanges(ResultsDto results_)
        {
            // The result is stored before the designer runs because Shown and every grid handler
            // read it.
            m_Results = results_;
            this.InitializeComponent();
        }
        #endregion constructors

        /// <summary>
        /// Populates screen on entry
        /// </summary>
        /// <param name="sender">Standard parameter</param>
        /// <param name="e">Standard parameter</param>
        private void DDeltaRanges_Shown(object sender, EventArgs e)
        {
            // Builds the format from rs_dp: for example rs_dp 2 gives "#,###.00", while zero or a
            // negative count leaves "#,###".
            this.format = "#,###";
            if (m_Results.rs_dp > 0)
            {
                this.format += ".";
                for (int i = 0; i < m_Results.rs_dp; i++)
                {
                    this.format += "0";
                }
            }
            gcb_Facility.SetComboEx(FacilityModel.MakeCbOptions(null), AutoCompleteMode.SuggestAppend);
            gcb_Facility.DisableSelectedIndexChanged();
            gcb_Facility.Set(null, eBsAdditions.AnyOnReadOnly);
            PopulateDeltaFg();
            Text = $@"Delta Ranges for {m_Results.rs_name}";
            // Super users see the facility selector and get focus there; other users have it
            // hidden and set to their own facility.
            if (UserModel.IsSuperUser(QSCommonEnv.mUID))
            {
                this.gcb_Facility.Visible = true;
                this.lbl_Facility.Visible = true;
                this.gcb_Facility.Focus();
            }
            else
            {
                this.gcb_Facility.Visible = false;
                this.lbl_Facility.Visible = false;
                this.gcb_Facility.SetDisplayMember(QSCommonEnv.Facility.Value);
            }
        }

        /// <summary>
        /// Get the current delta ranges and display on screen
        /// </summary>
        private void PopulateDeltaFg()
        {
            // Suppresses the grid handlers while the header and rows are written.
            this.m_initialize = true;
            // Cuts the grid back to the header row, so calling this again rebuilds the rows rather
            // than appending to them.
            this.fg_DeltaRange.Rows.Count = 1;
            this.fg_DeltaRange.Cols.Count = 8;
            // Column layout is fixed here: 0 object, 1 agelow, 2 agehi, 3 sex, 4 species, 5
            // rangea, 6 rangeb, 7 status; the cells dictionary and the Tab handling rely on these
            // positions.
            this.fg_DeltaRange.Cols[0].Name = "object";
            this.fg_DeltaRange.Cols[1].Name = "agelow";
            this.fg_DeltaRange.Cols[1].Editor = new ageTextBox.ageTextBox();
            this.fg_DeltaRange.Cols[2].Name = "agehi";
            this.fg_DeltaRange.Cols[2].Editor = new ageTextBox.ageTextBox();
            this.fg_DeltaRange.Cols[3].Name = "sex";
            this.fg_DeltaRange.Cols[3].Editor = new SexTextBox();
            this.fg_DeltaRange.Cols[4].Name = "species";
            this.fg_DeltaRange.Cols[5].Name = "rangea";
            this.fg_DeltaRange.Cols[5].Editor = new DecimalTextBoxEx("V%");
            this.fg_DeltaRange.Cols[6].Name = "rangeb";
            this.fg_DeltaRange.Cols[6].Editor = new DecimalTextBoxEx("V%");
            this.fg_DeltaRange.Cols[7].Name = "status";
            this.fg_DeltaRange.Rows[0]["agelow"] = "Age Lo";
            this.fg_DeltaRange.Rows[0]["agehi"] = "Age Hi";
            this.fg_DeltaRange.Rows[0]["sex"] = "Sex";
            this.fg_DeltaRange.Rows[0]["species"] = "Species";
            this.fg_DeltaRange.Rows[0]["rangea"] = "Range A";
            this.fg_DeltaRange.Rows[0]["rangeb"] = "Range B";
            // The dto, status and species columns stay hidden; the Tab handlers step over hidden
            // columns.
            this.fg_DeltaRange.Cols[0].Visible = false;
            this.fg_DeltaRange.Cols[7].Visible = false;
            this.fg_DeltaRange.Cols[4].Visible = false;
            this.fg_DeltaRange.PreserveEditMode = true;

            // Only ranges whose facility equals the current facility are shown and edited.
            currentRanges = m_Results.deltaRangeList.FindAll(delegate (DeltaRangesDto d) { return d.delta_facility == QSCommonEnv.Facility; });
            this.addedRangeId = 0;
            // Negative ids are the ones Add New assigns; sorting descending and taking the last
            // entry picks the most negative. Example: ids -1, -3, -2 sort to -1, -2, -3, so
            // addedRangeId becomes -3 and the next Add New uses -4.
            List<DeltaRangesDto> added = currentRanges.FindAll(delegate (DeltaRangesDto d) { return d.delta_id < 0 == true; });
            added = added.OrderByDescending(d => d.delta_id).ToList();
            if (added.Count > 0)
            {
                this.addedRangeId = added[added.Count - 1].delta_id.Value;
            }

            foreach (DeltaRangesDto dto in currentRanges)
            {
                this.fg_DeltaRange.Rows.Add();
                // The hidden "object" column holds a copy of the dto behind each row; the handlers
                // and Finish read it back from here.
                this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["object"] = dto.Clone();
                // Ages are shown as text via ToAge and parsed back with FromAge in AfterEdit and
                // UpdateFromFg.
                this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["agelow"] = dto.delta_agelow.ToAge(false);
                this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["agehi"] = dto.delta_agehigh.ToAge(false);
                this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["sex"] = dto.delta_sex;
                this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["species"] = dto.delta_species;
                // Value and type are shown joined, so 5 with type V displays as "5V";
                // FromDeltaRange splits such text back into Value and Modifier.
                this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["rangea"] = $"{dto.delta_rnga}{dto.delta_typea}";
                this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["rangeb"] = $"{dto.delta_rngb}{dto.delta_typeb}";
                // Loaded rows start as ok, so Finish skips them unless an edit or blanking changes
                // the status.
                this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["status"] = eStatus.ok;
            }

            this.m_initialize = false;
        }

        /// <summary>
        /// Update a delta range from flex grid
        /// </summary>
        /// <param name="dto_">The dto to update</param>
        /// <param name="row_">The flex grid row</param>
        /// <returns>The updated dto</returns>
        private DeltaRangesDto UpdateFromFg(DeltaRangesDto dto_, int row_)
        {
            // Re-reads ages, sex and both ranges from the row's cells into the given dto and
            // returns the same instance; species is not read. Finish uses it to copy a row onto
            // the stored entry with the same delta_id, or to fill an added dto before appending
            // it.
            dto_.delta_agelow = this.fg_DeltaRange.Rows[row_]["agelow"].OtoString().FromAge(true);
            dto_.delta_agehigh = this.fg_DeltaRange.Rows[row_]["agehi"].OtoString().FromAge(true);
            dto_.delta_sex = this.fg_DeltaRange.Rows[row_]["sex"].OtoString();
            DeltaRangeInfo info = this.fg_DeltaRange.Rows[row_]["rangea"].OtoString().FromDeltaRange();
            dto_.delta_rnga = info.Value;
            dto_.delta_typea = info.Modifier;
            info = this.fg_DeltaRange.Rows[row_]["rangeb"].OtoString().FromDeltaRange();
            dto_.delta_rngb = info.Value;
            dto_.delta_typeb = info.Modifier;
            // Any update flags the whole result as modified, but a result in a status other than
            // ok keeps that status.
            if (m_Results.Status == eStatus.ok)
            {
                m_Results.Status = eStatus.mod;
            }

            return dto_;
        }

        /// <summary>
        /// Btn _ finish _ click event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void Btn_Finish_Click(object sender, EventArgs e)
        {
            // Row 0 is the header row, so the loop starts at 1. Status decides the action: ok rows
            // are skipped, deleted rows mark the matching stored entry deleted, mod rows are
            // written to the matching stored entry, add rows are appended.
            for (int i = 1; i < this.fg_DeltaRange.Rows.Count; i++)
            {
                // The status cell is unboxed straight to eStatus; every row gets one in
                // PopulateDeltaFg or Btn_AddNew_Click.
                eStatus status = (eStatus)this.fg_DeltaRange.Rows[i]["status"];
                switch (status)
                {
                    case eStatus.deleted:
                        DeltaRangesDto drdel = (DeltaRangesDto)this.fg_DeltaRange.Rows[i]["object"];
                        // The stored entry is looked up by delta_id rather than by reference,
                        // since the row holds a clone; if no entry matches, the row is ignored.
                        DeltaRangesDto drd = m_Results.deltaRangeList.Find(delegate (DeltaRangesDto d) { return d.delta_id == drdel.delta_id; });
                        if (drd != null)
                        {
                            // The entry stays in the list with status deleted rather than being
                            // removed from it.
                            drd.Status = eStatus.deleted;
                            if (m_Results.Status == eStatus.ok)
                            {
                                m_Results.Status = eStatus.mod;
                            }
                        }

                        break;
                    case eStatus.ok:
                        break;
                    case eStatus.mod:
                        DeltaRangesDto drnew = (DeltaRangesDto)this.fg_DeltaRange.Rows[i]["object"];
                        // A modified row with both ranges blank is skipped, leaving the stored
                        // entry unchanged.
                        if (string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[i]["rangea"].OtoString()) && string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[i]["rangeb"].OtoString()))
                        {
                            break;
                        }

                        DeltaRangesDto dr = m_Results.deltaRangeList.Find(delegate (DeltaRangesDto d) { return d.delta_id == drnew.delta_id; });
                        if (dr == null)
                        {
                            break;
                        }

                        // Copies the row's cells onto the stored entry; only an ok entry becomes
                        // mod, so an entry already marked add or deleted keeps that status.
                        this.UpdateFromFg(dr, i);
                        if (dr.Status == eStatus.ok)
                        {
                            dr.Status = eStatus.mod;
                        }

                        break;
                    case eStatus.add:
                        // For an added row the row object is the dto made by Add New, so it is
                        // filled from the cells and appended as a new entry; rows with both ranges
                        // blank are not appended.
                        DeltaRangesDto drnew2 = (DeltaRangesDto)this.fg_DeltaRange.Rows[i]["object"];
                        if (string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[i]["rangea"].OtoString()) && string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[i]["rangeb"].OtoString()))
                        {
                            break;
                        }

                        m_Results.deltaRangeList.Add(this.UpdateFromFg(drnew2, i));
                        break;
                    default:
                        break;
                }
            }

            // Closes whether or not any row changed; no DialogResult is set here.
            this.Close();
        }

        /// <summary>
        /// Adds a new delta range
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void Btn_AddNew_Click(object sender, EventArgs e)
        {
            // Creates a dto tied to this result and the current facility with the next negative
            // id, adds it to currentRanges, shows it as an add row, then puts the cursor on Age
            // Lo.
            this.lbl_Error.Visible = false;
            this.lbl_Instructions.Visible = false;
            // Pre-decrement: with addedRangeId 0 the first new range gets -1 and the next -2.
            DeltaRangesDto newDr = new DeltaRangesDto() { delta_rsid = m_Results.rs_id, delta_facility = QSCommonEnv.Facility, delta_id = --this.addedRangeId };
            this.currentRanges.Add(newDr);
            // Guards CellChanged while the row is filled, since the status cell is only set at the
            // end and unboxing an empty status would throw.
            this.m_initialize = true;
            this.fg_DeltaRange.Rows.Add();
            // Unlike loaded rows, the row holds newDr itself, the same instance kept in
            // currentRanges.
            this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["object"] = newDr;
            this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["agelow"] = newDr.delta_agelow.ToAge(false);
            this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["agehi"] = newDr.delta_agehigh.ToAge(false);
            this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["sex"] = newDr.delta_sex;
            this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["species"] = newDr.delta_species;
            this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["rangea"] = $"{newDr.delta_rnga}{newDr.delta_rnga}";
            this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["rangeb"] = $"{newDr.delta_rngb}{newDr.delta_rngb}";
            this.fg_DeltaRange.Rows[this.fg_DeltaRange.Rows.Count - 1]["status"] = eStatus.add;
            this.fg_DeltaRange.Select(fg_DeltaRange.Rows.Count - 1, this.fg_DeltaRange.Cols.IndexOf("agelow"));
            this.fg_DeltaRange.Focus();
            this.m_initialize = false;
        }

        /// <summary>
        /// Button cancel click event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void Btn_Cancel_Click(object sender, EventArgs e)
        {
            // Closes without running the Finish loop, so no row status is applied to the result's
            // range list.
            this.Close();
        }

        /// <summary>
        /// The cell's data has been changed event handler
        /// </summary>
        /// <param name="sender">Flex grid</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_CellChanged(object sender, RowColEventArgs e)
        {
            // Ignored during programmatic fills.
            if (this.m_initialize)
            {
                return;
            }

            // A user change to a loaded row marks it mod; add and deleted rows keep their status,
            // so an added row still takes the add branch in Finish.
            if ((eStatus)this.fg_DeltaRange.Rows[e.Row]["status"] == eStatus.ok)
            {
                this.fg_DeltaRange.Rows[e.Row]["status"] = eStatus.mod;
            }

            this.lbl_Error.Visible = false;
        }

        /// <summary>
        /// Fg _ delta range _ mouse enter cell event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_MouseEnterCell(object sender, RowColEventArgs e)
        {
            this.lbl_Error.Visible = false;
            // Looks up the column name from its index in cells and shows matching help text; other
            // columns, such as species at index 4, hide the help and return.
            switch (this.cells.ParamString(e.Col.ToString(), "NA"))
            {
                case "agelow":
                case "agehi":
                    this.lbl_Instructions.Text = "Age is entered in the form of number followed by one of the following modifiers" + Environment.NewLine + "'Y'ears, 'M'onths, 'D'ays, 'H'ours.  If no modifier is entered the Default is 'Y'ears " + Environment.NewLine + "If Age is left blank then the range applies to Patients whose DOB was not specified.";
                    break;
                case "rangea":
                case "rangeb":
                    this.lbl_Instructions.Text = "Delta Range is entered in the form of number followed by either 'V' or '%'" + Environment.NewLine + "You may enter only one of each and you need not enter both. For a range as a '%', if a patients previous" + Environment.NewLine + " results is different by more than the specified % a Delta Flag occurs" + Environment.NewLine + " For a range as a 'V' if a patients previous result differs by more than the absolute value, a Delta Flag occurs";
                    break;
                case "sex":
                    this.lbl_Instructions.Text = "Sex is entered as 'F'emale, 'M'ale, or 'U'nspecified" + Environment.NewLine + "If left blank, Sex defaults to 'U'nspecified";
                    break;
                default:
                    this.lbl_Instructions.Visible = false;
                    return;
            }

            this.lbl_Instructions.Visible = true;
        }

        /// <summary>
        /// Fg _ delta range _ row validating event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_RowValidating(object sender, RowColEventArgs e)
        {
            // Runs as the user leaves a row and decides whether the row is removed, marked
            // deleted, rejected or accepted.
            if (this.m_initialize)
            {
                return;
            }

            this.lbl_Instructions.Visible = false;
            if (this.m_initialize)
            {
                return;
            }

            // Commits any open editor first so the checks below read current cell values.
            if (fg_DeltaRange.Editor != null)
            {
                this.fg_DeltaRange.FinishEditing();
            }

            // A row with both ages and both ranges blank is treated as a request to remove it; sex
            // is not considered.
            if (string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[e.Row]["agelow"].OtoString()) && string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[e.Row]["agehi"].OtoString()) && string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[e.Row]["rangea"].OtoString()) && string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[e.Row]["rangeb"].OtoString()))
            {
                // An added row is dropped from both currentRanges and the grid, with m_initialize
                // set around the removal so handlers fired by it return early.
                if ((eStatus)this.fg_DeltaRange.Rows[e.Row]["status"] == eStatus.add)
                {
                    this.currentRanges.Remove((DeltaRangesDto)this.fg_DeltaRange.Rows[e.Row]["object"]);
                    this.m_initialize = true;
                    this.fg_DeltaRange.Rows.Remove(e.Row);
                    this.m_initialize = false;
                    return;
                }

                // A stored row stays visible and is only marked deleted, which Finish then applies
                // to the stored entry.
                this.fg_DeltaRange.Rows[e.Row]["status"] = eStatus.deleted;
                return;
            }

            // Otherwise at least one range is required; setting Cancel keeps the user on the row.
            if (string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[e.Row]["rangea"].OtoString()) && string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[e.Row]["rangeb"].OtoString()))
            {
                this.lbl_Error.Text = "You must specify at least one range.";
                this.lbl_Instructions.Visible = false;
                this.lbl_Error.Visible = true;
                e.Cancel = true;
                return;
            }

            // Both ranges filled with the same text are rejected: "5V" and "5V" fail, while "5V"
            // and "10%" pass.
            if (!string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[e.Row]["rangea"].OtoString()) && !string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[e.Row]["rangeb"].OtoString()) && this.fg_DeltaRange.Rows[e.Row]["rangea"].OtoString() == this.fg_DeltaRange.Rows[e.Row]["rangeb"].OtoString())
            {
                this.lbl_Error.Text = "You cannot specifiy the same range type for both Range A and Range B";
                this.lbl_Error.Visible = true;
                this.lbl_Instructions.Visible = false;
                e.Cancel = true;
                return;
            }

            this.lbl_Error.Visible = false;
        }

        /// <summary>
        /// Fg _ delta range _ validate edit event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            if (this.m_initialize)
            {
                return;
            }

            // Runs before an edit is committed and reads the row's dto, which AfterEdit keeps in
            // step with committed cells.
            DeltaRangesDto dto = (DeltaRangesDto)this.fg_DeltaRange.Rows[e.Row]["object"];
            // An empty sex entry becomes U before it is committed.
            if (this.fg_DeltaRange.Cols[e.Col].Name == "sex" && string.IsNullOrWhiteSpace(this.fg_DeltaRange.Editor.Text))
            {
                this.fg_DeltaRange.Editor.Text = "U";
            }

            if (this.fg_DeltaRange.Cols[e.Col].Name == "rangea")
            {
                // Compares the new Range A text with Range B rebuilt from the dto, e.g. rngb 5 and
                // typeb V give "5V"; a match only shows the error, and RowValidating cancels when
                // the row is left.
                string otherRange = $"{dto.delta_rngb}{dto.delta_typeb}";
                if (!string.IsNullOrWhiteSpace(otherRange) && ((DecimalTextBoxEx)this.fg_DeltaRange.Editor).Text == otherRange)
                {
                    this.lbl_Error.Text = "You cannot specifiy the same range type for both Range A and Range B";
                    this.lbl_Error.Visible = true;
                    this.lbl_Instructions.Visible = false;
                    return;
                }
            }

            if (this.fg_DeltaRange.Cols[e.Col].Name == "rangeb")
            {
                // Same check with Range A and Range B swapped.
                string otherRange = $"{dto.delta_rnga}{dto.delta_typea}";
                if (!string.IsNullOrWhiteSpace(otherRange) && ((DecimalTextBoxEx)this.fg_DeltaRange.Editor).Text == otherRange)
                {
                    this.lbl_Error.Text = "You cannot specifiy the same range type for both Range A and Range B";
                    this.lbl_Error.Visible = true;
                    this.lbl_Instructions.Visible = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Fg _ delta range _ after edit event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_AfterEdit(object sender, RowColEventArgs e)
        {
            // Copies the just-committed cell into the matching field of the row's dto, keeping it
            // current for the cross-range check in ValidateEdit; species and status are not
            // written.
            DeltaRangesDto dto = (DeltaRangesDto)this.fg_DeltaRange.Rows[e.Row]["object"];
            if (this.fg_DeltaRange.Cols[e.Col].Name == "agelow")
            {
                dto.delta_agelow = this.fg_DeltaRange.Rows[e.Row][e.Col].OtoString().FromAge(true);
            }

            if (this.fg_DeltaRange.Cols[e.Col].Name == "agehi")
            {
                dto.delta_agehigh = this.fg_DeltaRange.Rows[e.Row][e.Col].OtoString().FromAge(true);
            }

            if (this.fg_DeltaRange.Cols[e.Col].Name == "rangea")
            {
                DeltaRangeInfo info = this.fg_DeltaRange.Rows[e.Row][e.Col].OtoString().FromDeltaRange();
                dto.delta_rnga = info.Value;
                dto.delta_typea = info.Modifier;
            }

            if (this.fg_DeltaRange.Cols[e.Col].Name == "rangeb")
            {
                DeltaRangeInfo info = this.fg_DeltaRange.Rows[e.Row][e.Col].OtoString().FromDeltaRange();
                dto.delta_rngb = info.Value;
                dto.delta_typeb = info.Modifier;
            }

            if (this.fg_DeltaRange.Cols[e.Col].Name == "sex")
            {
                dto.delta_sex = this.fg_DeltaRange.Rows[e.Row][e.Col].OtoString();
            }
        }

        /// <summary>
        /// Fg _ delta range _ leave cell event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_LeaveCell(object sender, EventArgs e)
        {
            // Reads the grid's current cell as the cursor leaves it; only the sex column gets a
            // default, U, when blank.
            int row = this.fg_DeltaRange.Row;
            int col = this.fg_DeltaRange.Col;
            switch (this.cells.ParamString(col.ToString(), "NA"))
            {
                case "agelow":
                case "agehi":
                case "rangea":
                case "rangeb":
                    break;
                case "sex":
                    if (string.IsNullOrWhiteSpace(this.fg_DeltaRange.Rows[row][col].OtoString()))
                    {
                        this.fg_DeltaRange.Rows[row][col] = "U";
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fg _ delta range _ key down edit event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
        }

        /// <summary>
        /// Fg _ delta range _ key up edit event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            // Only Tab and Shift+Tab pressed inside an editor are handled; every other key returns
            // at once.
            if (!(e.KeyData == Keys.Tab || e.KeyData == (Keys.Tab | Keys.Shift)))
            {
                return;
            }

            // Each editable column casts the active editor to its own type so its selection start,
            // selection length and text length can be passed to TabMoveToCol, with Age Lo and
            // Range B as the first and last columns of the cycle.
            switch (this.fg_DeltaRange.Cols[e.Col].Name)
            {
                case "agelow":
                case "agehi":
                    ageTextBox.ageTextBox dtbAge = (ageTextBox.ageTextBox)this.fg_DeltaRange.Editor;
                    FlexGridColMoveImpl.TabMoveToCol(this.fg_DeltaRange, e, dtbAge.SelectionLength, dtbAge.SelectionStart, dtbAge.Text.Length, this.fg_DeltaRange.Cols.IndexOf("agelow"), this.fg_DeltaRange.Cols.IndexOf("rangeb"), true);
                    break;
                case "sex":
                    SexTextBox dtbSex = (SexTextBox)this.fg_DeltaRange.Editor;
                    FlexGridColMoveImpl.TabMoveToCol(this.fg_DeltaRange, e, dtbSex.SelectionLength, dtbSex.SelectionStart, dtbSex.Text.Length, this.fg_DeltaRange.Cols.IndexOf("agelow"), this.fg_DeltaRange.Cols.IndexOf("rangeb"), true);
                    break;
                case "rangea":
                case "rangeb":
                    DecimalTextBoxEx dtbRange = (DecimalTextBoxEx)this.fg_DeltaRange.Editor;
                    FlexGridColMoveImpl.TabMoveToCol(this.fg_DeltaRange, e, dtbRange.SelectionLength, dtbRange.SelectionStart, dtbRange.Text.Length, this.fg_DeltaRange.Cols.IndexOf("agelow"), this.fg_DeltaRange.Cols.IndexOf("rangeb"), true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Fg _ delta range _ key down event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_KeyDown(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Fg _ delta range _ key up event handler
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">event args</param>
        private void FgDeltaRange_KeyUp(object sender, KeyEventArgs e)
        {
            // Tab outside edit mode moves right to the next visible column, stopping at Range B,
            // and from Range B wraps to Age Lo. Example: Tab on sex (3) skips hidden species (4)
            // and lands on Range A (5).
            if (e.KeyData == Keys.Tab)
            {
                if (this.fg_DeltaRange.Col < this.fg_DeltaRange.Cols.IndexOf("rangeb"))
                {
                    int newCol = this.fg_DeltaRange.Col + 1;
                    // Stops at Range B even if it were hidden, so the search cannot run past the
                    // last data column.
                    while (!(this.fg_DeltaRange.Cols[newCol].Visible))
                    {
                        if (newCol == this.fg_DeltaRange.Cols.IndexOf("rangeb"))
                        {
                            break;
                        }

                        newCol++;
                    }

                    this.fg_DeltaRange.Select(this.fg_DeltaRange.Row, newCol);
                    return;
                }

                this.fg_DeltaRange.Select(this.fg_DeltaRange.Row, this.fg_DeltaRange.Cols.IndexOf("agelow"));
                return;
            }

            // Shift+Tab wraps from Age Lo to Range B, otherwise moves left over hidden columns,
            // stopping at column 1; from Range A (5) it skips species (4) and lands on sex (3).
            if (e.KeyData == (Keys.Tab | Keys.Shift))
            {
                if (this.fg_DeltaRange.Col == this.fg_DeltaRange.Cols.IndexOf("agelow"))
                {
                    this.fg_DeltaRange.Select(this.fg_DeltaRange.Row, this.fg_DeltaRange.Cols.IndexOf("rangeb"));
                    return;
                }

                int newCol = this.fg_DeltaRange.Col - 1;
                while (!(this.fg_DeltaRange.Cols[newCol].Visible))
                {
                    if (newCol == 1)
                    {
                        break;
                    }

                    newCol--;
                }

                this.fg_DeltaRange.Select(this.fg_DeltaRange.Row, newCol);
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose; the base call runs in
            // both cases.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            this.fg_DeltaRange = new C1FlexGrid();
            this.btn_Finish = new Button();
            this.btn_AddNew = new Button();
            this.lbl_Instructions = new Label();
            this.lbl_Error = new Label();
            this.btn_Cancel = new Button();
            this.gcb_Facility = new GenericComboBoxEx();
            this.lbl_Facility = new Label();
            ((System.ComponentModel.ISupportInitialize)(this.fg_DeltaRange)).BeginInit();
            this.SuspendLayout();
            // 
            // fg_DeltaRange
            // 
            this.fg_DeltaRange.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_DeltaRange.Location = new System.Drawing.Point(41, 99);
            this.fg_DeltaRange.Name = "fg_DeltaRange";
            this.fg_DeltaRange.Rows.DefaultSize = 19;
            this.fg_DeltaRange.Size = new System.Drawing.Size(717, 280);
            this.fg_DeltaRange.TabIndex = 0;
            this.fg_DeltaRange.MouseEnterCell += new RowColEventHandler(this.FgDeltaRange_MouseEnterCell);
            this.fg_DeltaRange.LeaveCell += new EventHandler(this.FgDeltaRange_LeaveCell);
            this.fg_DeltaRange.AfterEdit += new RowColEventHandler(this.FgDeltaRange_AfterEdit);
            this.fg_DeltaRange.ValidateEdit += new ValidateEditEventHandler(this.FgDeltaRange_ValidateEdit);
            this.fg_DeltaRange.KeyDownEdit += new KeyEditEventHandler(this.FgDeltaRange_KeyDownEdit);
            this.fg_DeltaRange.KeyUpEdit += new KeyEditEventHandler(this.FgDeltaRange_KeyUpEdit);
            this.fg_DeltaRange.CellChanged += new RowColEventHandler(this.FgDeltaRange_CellChanged);
            this.fg_DeltaRange.RowValidating += new RowColEventHandler(this.FgDeltaRange_RowValidating);
            this.fg_DeltaRange.KeyDown += new KeyEventHandler(this.FgDeltaRange_KeyDown);
            this.fg_DeltaRange.KeyUp += new KeyEventHandler(this.FgDeltaRange_KeyUp);
            // 
            // btn_Finish
            // 
            this.btn_Finish.Location = new System.Drawing.Point(41, 415);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Size = new System.Drawing.Size(75, 23);
            this.btn_Finish.TabIndex = 1;
            this.btn_Finish.Text = "Finish";
            this.btn_Finish.UseVisualStyleBackColor = true;
            this.btn_Finish.Click += new EventHandler(this.Btn_Finish_Click);
            // 
            // btn_AddNew
            // 
            this.btn_AddNew.Location = new System.Drawing.Point(285, 415);
            this.btn_AddNew.Name = "btn_AddNew";
            this.btn_AddNew.Size = new System.Drawing.Size(143, 23);
            this.btn_AddNew.TabIndex = 2;
            this.btn_AddNew.Text = "Add New Delta Range";
            this.btn_AddNew.UseVisualStyleBackColor = true;
            this.btn_AddNew.Click += new EventHandler(this.Btn_AddNew_Click);
            // 
            // lbl_Instructions
            // 
            this.lbl_Instructions.AutoSize = true;
            this.lbl_Instructions.Location = new System.Drawing.Point(38, 44);
            this.lbl_Instructions.Name = "lbl_Instructions";
            this.lbl_Instructions.Size = new System.Drawing.Size(61, 13);
            this.lbl_Instructions.TabIndex = 3;
            this.lbl_Instructions.Text = "Instructions";
            this.lbl_Instructions.Visible = false;
            // 
            // lbl_Error
            // 
            this.lbl_Error.AutoSize = true;
            this.lbl_Error.Location = new System.Drawing.Point(122, 44);
            this.lbl_Error.Name = "lbl_Error";
            this.lbl_Error.Size = new System.Drawing.Size(29, 13);
            this.lbl_Error.TabIndex = 4;
            this.lbl_Error.Text = "Error";
            this.lbl_Error.Visible = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(157, 415);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new EventHandler(this.Btn_Cancel_Click);
            // 
            // gcb_Facility
            // 
            this.gcb_Facility.CodeWidth = 0;
            this.gcb_Facility.DisplayMember = "Text";
            this.gcb_Facility.DrawMode = DrawMode.OwnerDrawFixed;
            this.gcb_Facility.FormattingEnabled = true;
            this.gcb_Facility.ItemHeight = 14;
            this.gcb_Facility.Location = new System.Drawing.Point(124, 17);
            this.gcb_Facility.Name = "gcb_Facility";
            this.gcb_Facility.NameWidth = 0;
            this.gcb_Facility.SelectedRow = null;
            this.gcb_Facility.Size = new System.Drawing.Size(208, 20);
            this.gcb_Facility.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.gcb_Facility.TabIndex = 6;
            // 
            // lbl_Facility
            // 
            this.lbl_Facility.AutoSize = true;
            this.lbl_Facility.Location = new System.Drawing.Point(46, 20);
            this.lbl_Facility.Name = "lbl_Facility";
            this.lbl_Facility.Size = new System.Drawing.Size(72, 13);
            this.lbl_Facility.TabIndex = 7;
            this.lbl_Facility.Text = "Select Facility";
            // 
            // dDeltaRanges
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_Facility);
            this.Controls.Add(this.gcb_Facility);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.lbl_Error);
            this.Controls.Add(this.lbl_Instructions);
            this.Controls.Add(this.btn_AddNew);
            this.Controls.Add(this.btn_Finish);
            this.Controls.Add(this.fg_DeltaRange);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "dDeltaRanges";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Title";
            this.Shown += new EventHandler(this.DDeltaRanges_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_DeltaRange)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
