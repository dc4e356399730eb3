/*
 * Lets the user edit the reference ranges of one result, either per instrument or as defaults. The
 * Shown handler lists a "Default Ranges" row followed by the facility's instruments. Clicking a
 * row loads that device's ranges into the editable ranges grid. Each device's working list is
 * cached in m_FlexGridList, so edits survive switching between devices. Grid edits are written
 * straight into the range DTOs, and row validation enforces Critical Lo < Low < Hi < Critical Hi.
 * "Update Result" merges the cached lists into m_Results.referenceRangeList, and "Update Default"
 * passes the default list to TestModel.InsertOrUpdateDefaults.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLab.Types;
using xLabShared;
using CommonLib;
using xWidgets;

namespace xLab
{
    /// <summary>
    /// The caller passes a ResultsDto and shows the form. Every change this form makes lands in
    /// that object's referenceRangeList, or in the default list handed to TestModel.
    /// </summary>
    public class dReferenceRange : Form
    {
        /// <summary>
        /// Pairs a device with the range list edited for it. One entry is kept per device row
        /// clicked, so returning to a device reuses the same list object, including new rows not
        /// yet merged.
        /// </summary>
        private class FlexGridItem
        {
            public DeviceDto Device { get; set; }
            public List<ReferenceRangesDto> CurrentRanges { get; set; }
        }

        /// <summary>
        /// DeviceDto of the highlighted device row. It is null until a row is clicked, which
        /// btn_AddNewRange_Click checks before adding.
        /// </summary>
        private DeviceDto m_Device { get; set; }
        private CellStyle csSelected = null;
        private CellStyle csNotSelected = null;
        private CellStyle csDeleted = null;
        /// <summary>
        /// Source of negative ids for new ranges. It is pre-decremented on each add, so for device
        /// row 2 it starts at -200 and the first new range gets -201.
        /// </summary>
        private int addedRangeId = 0;
        /// <summary>
        /// True while the code itself fills or extends fg_Ranges, so CellChanged and RowValidating
        /// ignore those programmatic changes.
        /// </summary>
        private bool m_initialize = false;
        /// <summary>
        /// The list shown in fg_Ranges. It is the same object stored in the device's FlexGridItem,
        /// so adding or removing here also changes the cache.
        /// </summary>
        private List<ReferenceRangesDto> currentRanges = null;
        private ResultsDto m_Results { get; set; }
        /// <summary>
        /// Ranges of this result whose refrng_dev is -3. This list is separate from
        /// m_Results.referenceRangeList.
        /// </summary>
        private List<ReferenceRangesDto> m_DefaultRanges;
        private List<FlexGridItem> m_FlexGridList = new List<FlexGridItem>();
        /// <summary>
        /// Maps a fg_Ranges column index, as a string, to the column name set in PopulateRangeFg.
        /// SetColPrompt relies on this, so both must change together if columns are reordered.
        /// </summary>
        private xParamDictionary cells = new xParamDictionary { {"1", "agelow" }, {"2", "agehi" }, {"3", "sex" }, {"4", "species" }, {"5", "CL" },{ "6", "L" },{ "7", "H" },{ "8", "CH" } };
        /// <summary>
        /// Number format derived from rs_dp. For example, rs_dp = 2 yields "#,###.00" and rs_dp = 0
        /// leaves "#,###".
        /// </summary>
        private string format = string.Empty;
        /// <summary>
        /// Row index of the highlighted device, or -1 when none is highlighted. It is used to reset
        /// the old row's style and to seed addedRangeId.
        /// </summary>
        private int currentDeviceRow = -1;

        private System.ComponentModel.IContainer components = null;
        private C1FlexGrid fg_Ranges;
        private C1FlexGrid fg_Devices;
        private Label lbl_Title;
        private Label label2;
        private Button btn_Finish;
        private Button btn_AddNewRange;
        private Label lbl_Error;
        private Label lbl_Instructions;
        private Button btn_Cancel;
        private Button btn_CopyDefault;
        private Button btn_UpdateDefault;

        /// <summary>
        /// Only stores the results object. Grids and styles are built later in the Shown handler,
        /// after the designer controls exist.
        /// </summary>
        public dReferenceRange(ResultsDto results_)
        {
            InitializeComponent();
            m_Results = results_;
        }

        /// <summary>
        /// Builds the styles and the device grid, then loads the default ranges. m_initialize is
        /// held true for the whole setup.
        /// </summary>
        private void dReferenceRange_Shown(object sender, EventArgs e)
        {
            m_initialize = true;

            // The ranges grid stays hidden until a device row is clicked.
            fg_Ranges.Visible = false;
            Text = "Instrument Specific Reference Ranges for: " + m_Results.rs_name;
            format = "#,###";
            // Appends one "0" per decimal place after a point, so the format shows exactly rs_dp
            // decimals.
            if (m_Results.rs_dp > 0)
            {
                format += ".";
                for (int cdp = 0; cdp < m_Results.rs_dp; cdp++)
                {
                    format += "0";
                }
            }

            // Define a Style
            csSelected = fg_Devices.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(Font, FontStyle.Bold);

            // Applied to the previously highlighted row when another row is clicked.
            csNotSelected = fg_Devices.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(Font, FontStyle.Bold);

            // Registered on fg_Ranges rather than fg_Devices, so it can only be applied to range
            // rows.
            csDeleted = fg_Ranges.Styles.Add("Deleted");
            csDeleted.ForeColor = Color.Gray;
            csDeleted.Font = new Font(Font, FontStyle.Strikeout);

            var devices = DeviceModel.ReadInstruments(QSCommonEnv.Facility);

            // Leaves only the header row. Column 0 holds the DeviceDto that the MouseUp handler
            // casts back, and the designer hides that column.
            fg_Devices.Rows.Count = 1;
            fg_Devices.Cols.Count = 3;
            fg_Devices.Cols[0].Name = "object";
            fg_Devices.Cols[1].Name = "facility";
            fg_Devices.Cols[2].Name = "name";

            fg_Devices.Rows[0]["facility"] = "Facility";
            fg_Devices.Rows[0]["name"] = "Instrument";

            fg_Devices.Rows.Add();
            // A pseudo-device with dev_id -3 represents the default ranges. The same -3 test is
            // used in MouseUp, Finish, CopyDefault and UpdateDefault.
            fg_Devices.Rows[fg_Devices.Rows.Count - 1]["object"] = new DeviceDto() { dev_id = -3 };
            fg_Devices.Rows[fg_Devices.Rows.Count - 1]["facility"] = "Default Ranges";
            fg_Devices.Rows[fg_Devices.Rows.Count - 1]["name"] = "Default";

            foreach (DeviceDto dev in devices)
            {
                fg_Devices.Rows.Add();
                fg_Devices.Rows[fg_Devices.Rows.Count - 1]["object"] = dev;
                // Looks up each device's facility record to show its name.
                fg_Devices.Rows[fg_Devices.Rows.Count - 1]["facility"] = FacilityModel.FromId(dev.dev_facility).fname;
                fg_Devices.Rows[fg_Devices.Rows.Count - 1]["name"] = dev.dev_name;
            }

            fg_Devices.AutoSizeCols();

            lbl_Instructions.Visible = false;
            m_DefaultRanges = ReferenceRangeModel.FromRsid(m_Results.rs_id);
            // Keeps only the rows whose refrng_dev is -3. MouseUp hands this exact list object to
            // the default row, so edits there change m_DefaultRanges.
            m_DefaultRanges = m_DefaultRanges.FindAll(r => r.refrng_dev == -3);
            m_initialize = false;
        }

        /// <summary>
        /// Switches the ranges grid to the clicked device. MouseRow below 1 means the header or no
        /// row, and the click is ignored.
        /// </summary>
        private void fg_Devices_MouseUp(object sender, MouseEventArgs e)
        {
            int mouseRow = fg_Devices.MouseRow;
            if (mouseRow < 1)
            {
                return;
            }
            if (currentDeviceRow != -1)
            {
                fg_Devices.Rows[currentDeviceRow].Style = csNotSelected;
            }
            currentDeviceRow = mouseRow;
            fg_Devices.Rows[currentDeviceRow].Style = csSelected;
            m_Device = (DeviceDto)fg_Devices.Rows[mouseRow]["object"];
            // Matches cached entries by DeviceDto reference. This works because each grid row
            // keeps the same object between clicks.
            FlexGridItem item = m_FlexGridList.Find(fg => fg.Device == m_Device);
            if (item == null)
            {
                // First visit to this device. Defaults use m_DefaultRanges itself, while an
                // instrument gets a FindAll list holding the same DTO instances as
                // referenceRangeList.
                if (((DeviceDto)fg_Devices.Rows[currentDeviceRow]["object"]).dev_id == -3)
                {
                    currentRanges = m_DefaultRanges;
                    btn_CopyDefault.Visible = false;
                }
                else
                {
                    currentRanges = m_Results.referenceRangeList.FindAll(r => r.refrng_dev == ((DeviceDto)fg_Devices.Rows[currentDeviceRow]["object"]).dev_id);
                    btn_CopyDefault.Visible = true;
                }
                // Set a -id for new reference ranges.
                addedRangeId = currentDeviceRow * 100 * -1;
                // If the list already holds negative ids, counting resumes from the lowest one.
                // For example, row 3 with existing -301 and -302 starts the counter at -302, so
                // the next new range gets -303.
                List<ReferenceRangesDto> deleteRanges = currentRanges.FindAll(d => d.refrng_id < 0).ToList();
                deleteRanges = deleteRanges.OrderBy(d => d.refrng_id).ToList();
                if (deleteRanges.Count > 0)
                {
                    addedRangeId = (int)deleteRanges[0].refrng_id;
                }
                PopulateRangeFg();
            }
            else
            {
                // Revisiting a device reuses its cached list. addedRangeId keeps whatever value it
                // had from the last add.
                currentRanges = item.CurrentRanges;
                if (((DeviceDto)fg_Devices.Rows[currentDeviceRow]["object"]).dev_id == -3)
                {
                    btn_CopyDefault.Visible = false;
                }
                else
                {
                    btn_CopyDefault.Visible = true;
                }
                PopulateRangeFg();
            }
            lbl_Instructions.Visible = false;
            fg_Ranges.Visible = true;
        }

        /// <summary>
        /// Rebuilds fg_Ranges from currentRanges and records that list as m_Device's cache entry.
        /// Callers must set both m_Device and currentRanges first.
        /// </summary>
        private void PopulateRangeFg()
        {
            m_initialize = true;
            fg_Ranges.Rows.Count = 1;
            fg_Ranges.Cols.Count = 10;

            fg_Ranges.Cols[0].Name = "object";
            fg_Ranges.Cols[1].Name = "agelow";
            // KeyUpEdit casts fg_Ranges.Editor to these same editor types, so changing an editor
            // here requires matching changes there.
            fg_Ranges.Cols[1].Editor = new ageTextBox.ageTextBox();
            fg_Ranges.Cols[2].Name = "agehi";
            fg_Ranges.Cols[2].Editor = new ageTextBox.ageTextBox();
            fg_Ranges.Cols[3].Name = "sex";
            fg_Ranges.Cols[3].Editor = new SexTextBox();
            fg_Ranges.Cols[4].Name = "species";
            fg_Ranges.Cols[5].Name = "CL";
            fg_Ranges.Cols[5].Editor = new DecimalTextBoxEx();
            fg_Ranges.Cols[6].Name = "L";
            fg_Ranges.Cols[6].Editor = new DecimalTextBoxEx();
            fg_Ranges.Cols[7].Name = "H";
            fg_Ranges.Cols[7].Editor = new DecimalTextBoxEx();
            fg_Ranges.Cols[8].Name = "CH";
            fg_Ranges.Cols[8].Editor = new DecimalTextBoxEx();
            fg_Ranges.Cols[9].Name = "status";
            // Status is carried in a hidden column. Object, status and species are all hidden,
            // leaving age, sex and the four limits visible.
            fg_Ranges.Cols[9].DataType = typeof(eStatus);
            fg_Ranges.Cols[0].Visible = false;
            fg_Ranges.Cols[9].Visible = false;
            fg_Ranges.Cols[4].Visible = false;

            fg_Ranges.Rows[0]["agelow"] = "Age Lo";
            fg_Ranges.Rows[0]["agehi"] = "Age Hi";
            fg_Ranges.Rows[0]["sex"] = "Sex";
            fg_Ranges.Rows[0]["species"] = "Species";
            fg_Ranges.Rows[0]["CL"] = "Critical Lo";
            fg_Ranges.Rows[0]["L"] = "Low";
            fg_Ranges.Rows[0]["H"] = "Hi";
            fg_Ranges.Rows[0]["CH"] = "Critical Hi";
            fg_Ranges.Cols[0].Visible = false;
            fg_Ranges.Cols[9].Visible = false;
            fg_Ranges.Cols[4].Visible = false;
            // Keeps the editor open while moving between cells, and allows every edit mode except
            // EditOnRequest.
            fg_Ranges.PreserveEditMode = true;
            fg_Ranges.EditOptions = EditFlags.All & ~EditFlags.EditOnRequest;

            foreach (ReferenceRangesDto refrng in currentRanges)
            {
                fg_Ranges.Rows.Add();
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["object"] = refrng;
                // ToAge(false) turns the stored age into its display text. FromAge reverses this
                // when edits are written back.
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["agelow"] = refrng.refrng_agelow.ToAge(false);
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["agehi"] = refrng.refrng_agehigh.ToAge(false);
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["sex"] = refrng.refrng_sex;
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["species"] = refrng.refrng_species;
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["CL"] = refrng.refrng_criticallow;
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["L"] = refrng.refrng_low;
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["H"] = refrng.refrng_high;
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["CH"] = refrng.refrng_criticalhigh;
                fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["status"] = refrng.Status;
            }
            fg_Ranges.AutoSizeCols();
            // Updates an existing entry instead of adding a second one. This matters after
            // CopyDefault replaces currentRanges with a new list.
            var item = m_FlexGridList.Find(fg => fg.Device == m_Device);
            if (item == null)
            {
                m_FlexGridList.Add(new FlexGridItem { Device = m_Device, CurrentRanges = currentRanges });
            }
            else
            {
                item.CurrentRanges = currentRanges;
            }
            // Places the cursor on the Age Lo cell of the last row, so editing starts on the
            // newest range.
            if (fg_Ranges.Rows.Count > 1)
            {
                fg_Ranges.Select(fg_Ranges.Rows.Count - 1, fg_Ranges.Cols.IndexOf("agelow"));
                fg_Ranges.Focus();
            }
            m_initialize = false;
        }

        /// <summary>
        /// Copies the row's age, limit and sex cells into dto_ and returns that same instance.
        /// Species is not copied.
        /// </summary>
        private ReferenceRangesDto UpdateFromFg(ReferenceRangesDto dto_, int row_)
        {
            dto_.refrng_agelow = fg_Ranges.Rows[row_]["agelow"].OtoString().FromAge();
            dto_.refrng_agehigh = fg_Ranges.Rows[row_]["agehi"].OtoString().FromAge();
            dto_.refrng_criticallow = fg_Ranges.Rows[row_]["CL"].OtoDecimal();
            dto_.refrng_low = fg_Ranges.Rows[row_]["L"].OtoDecimal();
            dto_.refrng_high = fg_Ranges.Rows[row_]["H"].OtoDecimal();
            dto_.refrng_criticalhigh = fg_Ranges.Rows[row_]["CH"].OtoDecimal();
            dto_.refrng_sex = fg_Ranges.Rows[row_]["sex"].OtoString();
            return dto_;
        }

        /// <summary>
        /// Merges every cached device list into m_Results.referenceRangeList, then closes the form.
        /// Updated and Inserted rows are handled only when refrng_agelow is set, and Deleted and
        /// UnableToDelete rows are left untouched here.
        /// </summary>
        private void btn_Finish_Click(object sender, EventArgs e)
        {
            fg_Ranges.Visible = false;
            foreach (FlexGridItem item in m_FlexGridList)
            {
                foreach (ReferenceRangesDto drnew in item.CurrentRanges)
                {
                    switch (drnew.Status)
                    {
                        case eStatus.Updated:
                            if (drnew.refrng_agelow != null)
                            {
                                // Matches by id alone. An Updated row whose id is absent from
                                // referenceRangeList is dropped.
                                ReferenceRangesDto OrgDto = m_Results.referenceRangeList.Find(dr => dr.refrng_id == drnew.refrng_id);
                                if (OrgDto != null)
                                {
                                    OrgDto.refrng_agelow = drnew.refrng_agelow;
                                    OrgDto.refrng_agehigh = drnew.refrng_agehigh;
                                    OrgDto.refrng_criticallow = drnew.refrng_criticallow;
                                    OrgDto.refrng_low = drnew.refrng_low;
                                    OrgDto.refrng_high = drnew.refrng_high;
                                    OrgDto.refrng_criticalhigh = drnew.refrng_criticalhigh;
                                    OrgDto.refrng_sex = drnew.refrng_sex;
                                    // An original still marked UnableToDelete is promoted to
                                    // Updated so its copied values count as a change.
                                    if (OrgDto.Status == eStatus.UnableToDelete)
                                    {
                                        OrgDto.Status = eStatus.Updated;
                                    }
                                }
                            }
                            break;
                        case eStatus.Inserted:
                            // Stamps the new range with the device it was edited under, so it
                            // joins the right instrument or the -3 defaults.
                            drnew.refrng_dev = item.Device.dev_id;
                            if (drnew.refrng_agelow != null)
                            {
                                // Ranges that CopyDefault already added to referenceRangeList are
                                // found here and are not added twice.
                                ReferenceRangesDto OrgDto = m_Results.referenceRangeList.Find(r => r.refrng_dev == drnew.refrng_dev && r.refrng_id == drnew.refrng_id);
                                if (OrgDto == null)
                                    m_Results.referenceRangeList.Add(drnew);
                            }
                            break;
                        case eStatus.Deleted:
                            break;
                        case eStatus.UnableToDelete:
                            break;
                        default:
                            break;
                    }
                }
            }
            Close();
        }

        /// <summary>
        /// Appends a blank Inserted range to the selected device's list and grid. It does nothing
        /// before a device row is clicked.
        /// </summary>
        private void btn_AddNewRange_Click(object sender, EventArgs e)
        {
            lbl_Error.Visible = false;
            lbl_Instructions.Visible = false;
            if (m_Device == null || currentRanges == null)
            {
                return;
            }
            // With addedRangeId at -200, this range gets id -201, and the next add gets -202.
            var dr = new ReferenceRangesDto { refrng_rsid = m_Results.rs_id, refrng_dev = m_Device.dev_id, refrng_id = --addedRangeId, Status = eStatus.Inserted };

            currentRanges.Add(dr);
            // Suppresses CellChanged and RowValidating while the blank row is filled.
            m_initialize = true;
            fg_Ranges.Rows.Add();
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["object"] = dr;
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["agelow"] = dr.refrng_agelow.ToAge(false);
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["agehi"] = dr.refrng_agehigh.ToAge(false);
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["sex"] = dr.refrng_sex;
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["species"] = dr.refrng_species;
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["CL"] = dr.refrng_criticallow;
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["L"] = dr.refrng_low;
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["H"] = dr.refrng_high;
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["CH"] = dr.refrng_criticalhigh;
            fg_Ranges.Rows[fg_Ranges.Rows.Count - 1]["status"] = eStatus.Inserted;
            fg_Ranges.Select(fg_Ranges.Rows.Count - 1, fg_Ranges.Cols.IndexOf("agelow"));
            fg_Ranges.Focus();
            m_initialize = false;
        }

        /// <summary>
        /// Closes without merging Updated or Inserted rows. Edits already written into DTOs shared
        /// with referenceRangeList, and changes made by CopyDefault, are not undone.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fires on user edits only, because of the m_initialize guard. It promotes UnableToDelete
        /// to Updated and clears the error label.
        /// </summary>
        private void fg_Ranges_CellChanged(object sender, RowColEventArgs e)
        {
            if (m_initialize) return;
            ReferenceRangesDto rr = (ReferenceRangesDto)fg_Ranges.Rows[e.Row]["object"];
            if (rr.Status == eStatus.UnableToDelete)
            {
                rr.Status = eStatus.Updated;
            }
            lbl_Error.Visible = false;
        }

        /// <summary>
        /// Shows the prompt for the column the cursor enters.
        /// </summary>
        private void fg_Ranges_EnterCell(object sender, EventArgs e)
        {
            SetColPrompt(fg_Ranges.Col);
        }

        /// <summary>
        /// Maps the column index through cells to a name; for example, column 5 maps to "CL".
        /// Unmapped columns resolve to "NA", which hides the label and returns early.
        /// </summary>
        public void SetColPrompt(int col_)
        {
            switch (cells.ParamString(col_.ToString(), "NA"))
            {
                case "agelow":
                case "agehi":
                    lbl_Instructions.Text = "Age is entered in the form of number followed by one of the following modifiers" + Environment.NewLine + "'Y'ears, 'M'onths, 'D'ays, 'H'ours.  If no modifier is entered the Default is 'Y'ears " + Environment.NewLine + "If Age is left blank then the range applies to Patients whose DOB was not specified.";
                    break;
                case "CL":
                    lbl_Instructions.Text = "If Critical Low is entered, Result values that are <= to the entered Critical Low" + Environment.NewLine + "will be flagged as Critical Low.";
                    break;
                case "L":
                    lbl_Instructions.Text = "If Low is entered, Result values that are <= the entered Low value" + Environment.NewLine + "AND if Critical Low is entered, > the entered Critical Low are flagged as Low";
                    break;
                case "H":
                    lbl_Instructions.Text = "If High is entered, Result Values that are >= the entered High value" + Environment.NewLine + "AND if Critical High is entered, < the entered Critical High are flagged as High";
                    break;
                case "CH":
                    lbl_Instructions.Text = "If Critical High is entered, Result values that are >= the entered Critical High" + Environment.NewLine + "will be flagged as Critical High.";
                    break;
                case "sex":
                    lbl_Instructions.Text = "Sex is entered as 'F'emale, 'M'ale, or 'U'nspecified" + Environment.NewLine + "If left blank, Sex defaults to 'U'nspecified";
                    break;
                default:
                    lbl_Instructions.Visible = false;
                    return;
            }
            lbl_Instructions.Visible = true;
        }

        /// <summary>
        /// Runs when the cursor leaves a row. It first ends any active edit so the checks read
        /// committed cell values.
        /// </summary>
        private void fg_Ranges_RowValidating(object sender, RowColEventArgs e)
        {
            if (m_initialize)
            {
                return;
            }
            lbl_Instructions.Visible = false;
            if (fg_Ranges.Editor != null)
            {
                fg_Ranges.FinishEditing();
            }
            // Sex is not among the tested cells. A row with all six age and limit cells empty is
            // treated as unused and discarded.
            if (fg_Ranges.Rows[e.Row]["CL"].OtoString() == null &&
                fg_Ranges.Rows[e.Row]["L"].OtoString() == null &&
                fg_Ranges.Rows[e.Row]["H"].OtoString() == null &&
                fg_Ranges.Rows[e.Row]["CH"].OtoString() == null &&
                fg_Ranges.Rows[e.Row]["agelow"].OtoString() == null &&
                fg_Ranges.Rows[e.Row]["agehi"].OtoString() == null)
            {
                // Removes the row from the cached list, which for defaults is m_DefaultRanges. It
                // is not removed from referenceRangeList.
                currentRanges.Remove((ReferenceRangesDto)fg_Ranges.Rows[e.Row]["object"]);
                fg_Ranges.Rows.Remove(e.Row);
                return;
            }
            // Each check compares only neighbouring limits, and only when both are present. For
            // example, L = 5 with CL = 5 fails, while CL = 10 with only H = 5 passes because L is
            // empty.
            if (fg_Ranges.Rows[e.Row]["L"].OtoDecimal() != null &&
                fg_Ranges.Rows[e.Row]["CL"].OtoDecimal() != null)
            {
                if (fg_Ranges.Rows[e.Row]["L"].OtoDecimal() <= fg_Ranges.Rows[e.Row]["CL"].OtoDecimal())
                {
                    lbl_Instructions.Visible = false;
                    lbl_Error.Visible = true;
                    lbl_Error.Text = "Low Range must be greater then Critical Low";
                    // Cancelling keeps the cursor on this row until the limits are corrected.
                    e.Cancel = true;
                    return;
                }
            }
            if (fg_Ranges.Rows[e.Row]["H"].OtoDecimal() != null &&
                fg_Ranges.Rows[e.Row]["L"].OtoDecimal() != null)
            {
                if (fg_Ranges.Rows[e.Row]["H"].OtoDecimal() <= fg_Ranges.Rows[e.Row]["L"].OtoDecimal())
                {
                    lbl_Instructions.Visible = false;
                    lbl_Error.Visible = true;
                    lbl_Error.Text = "High Range must be greater then Low Range";
                    e.Cancel = true;
                    return;
                }
            }
            if (fg_Ranges.Rows[e.Row]["CH"].OtoDecimal() != null &&
                fg_Ranges.Rows[e.Row]["H"].OtoDecimal() != null)
            {
                if (fg_Ranges.Rows[e.Row]["CH"].OtoDecimal() <= fg_Ranges.Rows[e.Row]["H"].OtoDecimal())
                {
                    lbl_Instructions.Visible = false;
                    lbl_Error.Visible = true;
                    lbl_Error.Text = "Critical High Range must be greater then High Range";
                    e.Cancel = true;
                    return;
                }
            }
        }

        /// <summary>
        /// A blank sex entry is replaced with "U" before it is committed, so AfterEdit stores "U"
        /// rather than an empty value.
        /// </summary>
        private void fg_Ranges_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
            ReferenceRangesDto dr = (ReferenceRangesDto)fg_Ranges.Rows[e.Row]["object"];
            if (fg_Ranges.Cols[e.Col].Name == "sex" && string.IsNullOrWhiteSpace(fg_Ranges.Editor.Text))
            {
                fg_Ranges.Editor.Text = "U";
            }
        }

        /// <summary>
        /// Writes the edited cell into the matching DTO field, parsing ages with FromAge and limits
        /// with OtoDecimal. Only UnableToDelete changes status, to Updated; Inserted rows stay
        /// Inserted.
        /// </summary>
        private void fg_Ranges_AfterEdit(object sender, RowColEventArgs e)
        {
            ReferenceRangesDto dr = (ReferenceRangesDto)fg_Ranges.Rows[e.Row]["object"];
            switch (fg_Ranges.Cols[e.Col].Name)
            {
                case "agelow":
                    dr.refrng_agelow = fg_Ranges.Rows[e.Row][e.Col].OtoString().FromAge();
                    if (dr.Status == eStatus.UnableToDelete)
                    {
                        dr.Status = eStatus.Updated;
                    }
                    break;
                case "agehi":
                    dr.refrng_agehigh = fg_Ranges.Rows[e.Row][e.Col].OtoString().FromAge();
                    if (dr.Status == eStatus.UnableToDelete)
                    {
                        dr.Status = eStatus.Updated;
                    }
                    break;
                case "sex":
                    dr.refrng_sex = fg_Ranges.Rows[e.Row][e.Col].OtoString();
                    if (dr.Status == eStatus.UnableToDelete)
                    {
                        dr.Status = eStatus.Updated;
                    }
                    break;
                case "CL":
                    dr.refrng_criticallow = fg_Ranges.Rows[e.Row][e.Col].OtoDecimal();
                    if (dr.Status == eStatus.UnableToDelete)
                    {
                        dr.Status = eStatus.Updated;
                    }
                    break;
                case "L":
                    dr.refrng_low = fg_Ranges.Rows[e.Row][e.Col].OtoDecimal();
                    if (dr.Status == eStatus.UnableToDelete)
                    {
                        dr.Status = eStatus.Updated;
                    }
                    break;
                case "H":
                    dr.refrng_high = fg_Ranges.Rows[e.Row][e.Col].OtoDecimal();
                    if (dr.Status == eStatus.UnableToDelete)
                    {
                        dr.Status = eStatus.Updated;
                    }
                    break;
                case "CH":
                    dr.refrng_criticalhigh = fg_Ranges.Rows[e.Row][e.Col].OtoDecimal();
                    if (dr.Status == eStatus.UnableToDelete)
                    {
                        dr.Status = eStatus.Updated;
                    }
                    break;
            }
        }

        private void fg_Ranges_KeyDownEdit(object sender, KeyEditEventArgs e)
        {
        }

        /// <summary>
        /// Reacts to Tab and to Keys.LButton | Keys.Back | Keys.Shift, which equals Shift+Tab. The
        /// caret and selection data let TabMoveToCol decide whether to move between the Age Lo and
        /// Critical Hi columns.
        /// </summary>
        private void fg_Ranges_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            if (e.KeyData != Keys.Tab && e.KeyData != ((Keys.LButton | Keys.Back) | Keys.Shift))
                return;
            string s = fg_Ranges.Cols[e.Col].Name;
            switch (s)
            {
                case "agelow":
                case "agehi":
                    {
                        // The cast requires the ageTextBox editor set in PopulateRangeFg; the
                        // other cases likewise require their own editors.
                        ageTextBox.ageTextBox tb = (ageTextBox.ageTextBox)fg_Ranges.Editor;
                        FlexGridColMoveImpl.TabMoveToCol(fg_Ranges, e, tb.SelectionLength, tb.SelectionStart, tb.Text.Length, fg_Ranges.Cols.IndexOf("agelow"), fg_Ranges.Cols.IndexOf("CH"), true);
                        break;
                    }
                case "sex":
                    {
                        SexTextBox tb = (SexTextBox)fg_Ranges.Editor;
                        FlexGridColMoveImpl.TabMoveToCol(fg_Ranges, e, tb.SelectionLength, tb.SelectionStart, tb.Text.Length, fg_Ranges.Cols.IndexOf("agelow"), fg_Ranges.Cols.IndexOf("CH"), true);
                        break;
                    }
                case "CL":
                case "L":
                case "H":
                case "CH":
                    {
                        DecimalTextBoxEx tb = (DecimalTextBoxEx)fg_Ranges.Editor;
                        FlexGridColMoveImpl.TabMoveToCol(fg_Ranges, e, tb.SelectionLength, tb.SelectionStart, tb.Text.Length, fg_Ranges.Cols.IndexOf("agelow"), fg_Ranges.Cols.IndexOf("CH"), true);
                        break;
                    }
            }
        }

        /// <summary>
        /// Handles Tab and Shift+Tab when no editor is open, moving within the same Age Lo to
        /// Critical Hi span.
        /// </summary>
        private void fg_Ranges_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Tab || e.KeyData == ((Keys.LButton | Keys.Back) | Keys.Shift))
            {
                FlexGridColMoveImpl.MoveToColTab(fg_Ranges, e, fg_Ranges.Row, fg_Ranges.Col, fg_Ranges.Cols.IndexOf("agelow"), fg_Ranges.Cols.IndexOf("CH"), true);
            }
        }

        /// <summary>
        /// Replaces the selected instrument's ranges with clones of the defaults. The button is
        /// shown only for instrument rows, so m_Device is set when this runs.
        /// </summary>
        private void btn_CopyDefault_Click(object sender, EventArgs e)
        {
            // Cloning keeps the instrument's rows from sharing objects with m_DefaultRanges.
            currentRanges = ReferenceRangeModel.Clone(m_DefaultRanges);
            for (int i = 0; i < m_Results.referenceRangeList.Count; i++)
            {
                // Ranges of other instruments are left as they are.
                if (m_Results.referenceRangeList[i].refrng_dev != m_Device.dev_id && m_Results.referenceRangeList[i].refrng_dev != -3)
                {
                    continue;
                }
                // Drops every not-yet-saved range of this device or of the defaults.
                if (m_Results.referenceRangeList[i].Status == eStatus.Inserted)
                {
                    m_Results.referenceRangeList.RemoveAt(i);
                    // Stepping back re-checks the index that RemoveAt shifted a new entry into.
                    i--;
                    continue;
                }
                if (m_Results.referenceRangeList[i].refrng_dev == -3)
                {
                    // Default rows are kept but re-marked Default. This device's entries are
                    // marked Deleted.
                    m_Results.referenceRangeList[i].Status = eStatus.Default;
                }
                else
                {
                    m_Results.referenceRangeList[i].Status = eStatus.Deleted;
                }
            }
            // The clones are added to referenceRangeList now, not by Finish. Finish then finds
            // them by device and id and skips them.
            foreach (ReferenceRangesDto drnew in currentRanges)
            {
                drnew.Status = eStatus.Inserted;
                drnew.refrng_dev = m_Device.dev_id;
                m_Results.referenceRangeList.Add(drnew);
            }
            // Redraws the grid and stores the cloned list as this device's cache entry.
            PopulateRangeFg();
            btn_CopyDefault.Visible = false;
        }

        /// <summary>
        /// Acts only on the cached -3 entry, so it does nothing until the Default Ranges row has
        /// been clicked.
        /// </summary>
        private void btn_UpdateDefault_Click(object sender, EventArgs e)
        {
            foreach (FlexGridItem item in m_FlexGridList)
            {
                if (item.Device.dev_id == -3)
                {
                    foreach (ReferenceRangesDto drnew in item.CurrentRanges)
                    {
                        drnew.refrng_dev = item.Device.dev_id;
                        if (drnew.refrng_agelow != null)
                        {
                            // Adds a copy of each default range with a set age that is not already
                            // in referenceRangeList. The full list, including rows without an age,
                            // still goes to InsertOrUpdateDefaults.
                            ReferenceRangesDto OrgDto = m_Results.referenceRangeList.Find(r => r.refrng_dev == drnew.refrng_dev && r.refrng_id == drnew.refrng_id);
                            if (OrgDto == null)
                                m_Results.referenceRangeList.Add(drnew.Clone());
                        }
                    }
                    TestModel.InsertOrUpdateDefaults(item.CurrentRanges);
                }
            }
        }

        /// <summary>
        /// Disposes designer components along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout and event wiring. ControlBox is off, so the dialog has no title-bar
        /// close box and is closed through Cancel or Update Result.
        /// </summary>
        private void InitializeComponent()
        {
            fg_Ranges = new C1FlexGrid();
            fg_Devices = new C1FlexGrid();
            lbl_Title = new Label();
            label2 = new Label();
            btn_Finish = new Button();
            btn_AddNewRange = new Button();
            lbl_Error = new Label();
            lbl_Instructions = new Label();
            btn_Cancel = new Button();
            btn_CopyDefault = new Button();
            btn_UpdateDefault = new Button();
            ((System.ComponentModel.ISupportInitialize)fg_Ranges).BeginInit();
            ((System.ComponentModel.ISupportInitialize)fg_Devices).BeginInit();
            SuspendLayout();
            //
            // fg_Ranges
            //
            fg_Ranges.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            fg_Ranges.Location = new Point(359, 143);
            fg_Ranges.Name = "fg_Ranges";
            fg_Ranges.Rows.DefaultSize = 19;
            fg_Ranges.Size = new Size(529, 344);
            fg_Ranges.TabIndex = 0;
            fg_Ranges.EnterCell += new EventHandler(fg_Ranges_EnterCell);
            fg_Ranges.AfterEdit += new RowColEventHandler(fg_Ranges_AfterEdit);
            fg_Ranges.ValidateEdit += new ValidateEditEventHandler(fg_Ranges_ValidateEdit);
            fg_Ranges.KeyDownEdit += new KeyEditEventHandler(fg_Ranges_KeyDownEdit);
            fg_Ranges.KeyUpEdit += new KeyEditEventHandler(fg_Ranges_KeyUpEdit);
            fg_Ranges.CellChanged += new RowColEventHandler(fg_Ranges_CellChanged);
            fg_Ranges.RowValidating += new RowColEventHandler(fg_Ranges_RowValidating);
            fg_Ranges.KeyUp += new KeyEventHandler(fg_Ranges_KeyUp);
            //
            // fg_Devices
            //
            fg_Devices.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            fg_Devices.Location = new Point(12, 143);
            fg_Devices.Name = "fg_Devices";
            fg_Devices.Rows.DefaultSize = 19;
            fg_Devices.Size = new Size(341, 344);
            fg_Devices.TabIndex = 1;
            fg_Devices.MouseUp += new MouseEventHandler(fg_Devices_MouseUp);
            //
            // lbl_Title
            //
            lbl_Title.AutoSize = true;
            lbl_Title.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            lbl_Title.Location = new Point(12, 9);
            lbl_Title.Name = "lbl_Title";
            lbl_Title.Size = new Size(35, 15);
            lbl_Title.TabIndex = 2;
            lbl_Title.Text = "Title";
            lbl_Title.Visible = false;
            //
            // label2
            //
            label2.AutoSize = true;
            label2.Font = new Font("Verdana", 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            label2.Location = new Point(9, 101);
            label2.Name = "label2";
            label2.Size = new Size(339, 28);
            label2.TabIndex = 3;
            label2.Text = "Select Instrument or\r\n'Default Ranges' if range is not instrument specific";
            //
            // btn_Finish
            //
            btn_Finish.Location = new Point(122, 515);
            btn_Finish.Name = "btn_Finish";
            btn_Finish.Size = new Size(96, 23);
            btn_Finish.TabIndex = 4;
            btn_Finish.Text = "Update Result";
            btn_Finish.UseVisualStyleBackColor = true;
            btn_Finish.Click += new EventHandler(btn_Finish_Click);
            //
            // btn_AddNewRange
            //
            btn_AddNewRange.Location = new Point(543, 515);
            btn_AddNewRange.Name = "btn_AddNewRange";
            btn_AddNewRange.Size = new Size(106, 23);
            btn_AddNewRange.TabIndex = 6;
            btn_AddNewRange.Text = "Add New Range";
            btn_AddNewRange.UseVisualStyleBackColor = true;
            btn_AddNewRange.Click += new EventHandler(btn_AddNewRange_Click);
            //
            // lbl_Error
            //
            lbl_Error.AutoSize = true;
            lbl_Error.Font = new Font("Microsoft Sans Serif", 9f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            lbl_Error.ForeColor = Color.Crimson;
            lbl_Error.Location = new Point(278, 44);
            lbl_Error.Name = "lbl_Error";
            lbl_Error.Size = new Size(47, 15);
            lbl_Error.TabIndex = 7;
            lbl_Error.Text = "label1";
            lbl_Error.Visible = false;
            //
            // lbl_Instructions
            //
            lbl_Instructions.AutoSize = true;
            lbl_Instructions.Font = new Font("Verdana", 9f, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, (byte)0);
            lbl_Instructions.Location = new Point(278, 63);
            lbl_Instructions.Name = "lbl_Instructions";
            lbl_Instructions.Size = new Size(89, 14);
            lbl_Instructions.TabIndex = 10;
            lbl_Instructions.Text = "Instructions";
            lbl_Instructions.Visible = false;
            //
            // btn_Cancel
            //
            btn_Cancel.Location = new Point(12, 515);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new Size(75, 23);
            btn_Cancel.TabIndex = 11;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += new EventHandler(btn_Cancel_Click);
            //
            // btn_CopyDefault
            //
            btn_CopyDefault.Location = new Point(786, 515);
            btn_CopyDefault.Name = "btn_CopyDefault";
            btn_CopyDefault.Size = new Size(102, 23);
            btn_CopyDefault.TabIndex = 12;
            btn_CopyDefault.Text = "Copy Default";
            btn_CopyDefault.UseVisualStyleBackColor = true;
            btn_CopyDefault.Visible = false;
            btn_CopyDefault.Click += new EventHandler(btn_CopyDefault_Click);
            //
            // btn_UpdateDefault
            //
            btn_UpdateDefault.Location = new Point(281, 515);
            btn_UpdateDefault.Name = "btn_UpdateDefault";
            btn_UpdateDefault.Size = new Size(109, 23);
            btn_UpdateDefault.TabIndex = 13;
            btn_UpdateDefault.Text = "Update Default";
            btn_UpdateDefault.UseVisualStyleBackColor = true;
            btn_UpdateDefault.Click += new EventHandler(btn_UpdateDefault_Click);
            //
            // dReferenceRange
            //
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(900, 550);
            ControlBox = false;
            Controls.Add(btn_UpdateDefault);
            Controls.Add(btn_CopyDefault);
            Controls.Add(btn_Cancel);
            Controls.Add(lbl_Instructions);
            Controls.Add(lbl_Error);
            Controls.Add(btn_AddNewRange);
            Controls.Add(btn_Finish);
            Controls.Add(label2);
            Controls.Add(lbl_Title);
            Controls.Add(fg_Devices);
            Controls.Add(fg_Ranges);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "dReferenceRange";
            StartPosition = FormStartPosition.CenterParent;
            Text = "Title";
            Shown += new EventHandler(dReferenceRange_Shown);
            ((System.ComponentModel.ISupportInitialize)fg_Ranges).EndInit();
            ((System.ComponentModel.ISupportInitialize)fg_Devices).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
