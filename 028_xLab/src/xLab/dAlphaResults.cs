/*
 * Lets the user edit, instrument by instrument, the coded (alpha) results attached to one
 * ResultsDto. When the dialog is shown, fg_Devices is filled with a "Default Ranges" row (dev_id
 * -3) and the instruments from DeviceModel. Clicking a device row builds that device's range list
 * from m_Results.alphaResultList, or reuses the list cached in m_FlexGridList, and PopulateAlphaFg
 * renders it in fg_Alpha. Grid edits, combo picks and the create-new group box change the
 * AlphaResultView objects in that list directly and move their Status forward. Finish persists the
 * default-range list through TestModel and merges every cached list back into m_Results before
 * closing.
 */
using C1.Win.C1FlexGrid;
using MsgBoxOneOfMany;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLab.Types;
using xLabShared;
using xWidgets;


namespace xLab
{
    public partial class dAlphaResults : Form
    {
        /// <summary>
        /// Styles are created in dAlphaResults_Shown. csSelected and csNotSelected live on
        /// fg_Devices and mark the current device row; csDeleted lives on fg_Alpha.
        /// </summary>
        private CellStyle csSelected;
        private CellStyle csNotSelected;
        private CellStyle csDeleted;

        /// <summary>
        /// Source of temporary negative ids for items that are not yet in the database.
        /// fg_Devices_MouseUp reseeds it as row * -100, so device row 3 starts at -300. It then
        /// only counts down: -300 is handed out and the counter becomes -301.
        /// </summary>
        private int addedRangeId = 0;

        /// <summary>
        /// Set while the form or fg_Alpha is being filled by code. CellChanged and RowValidating
        /// return early while it is set, so loading rows does not change any item's Status or
        /// remove rows.
        /// </summary>
        private bool m_initialize = false;
        /// <summary>
        /// Facility filter passed to the device, combo and result-flag lookups. It stays null for
        /// super users, which is passed through unchanged as the facility argument.
        /// </summary>
        private int? m_FacilityToUse = null;

        ResultsDto m_Results { get; set; }
        DeviceDto m_Device { get; set; }
        /// <summary>
        /// Ranges of the selected device. This is the same list instance stored in m_FlexGridList,
        /// so adding or removing items here also changes the cached entry that Finish writes back.
        /// </summary>
        private List<AlphaResultView> currentRanges = null;
        /// <summary>
        /// Pairs a device with its working range list, so clicking that device again shows the
        /// edited list instead of rebuilding it from m_Results.
        /// </summary>
        private class FlexGridItem
        {
            public DeviceDto Device { get; set; }
            public List<AlphaResultView> CurrentRanges { get; set; }
        }
        private List<FlexGridItem> m_FlexGridList = new List<FlexGridItem>();
        /// <summary>
        /// fg_Devices row of the selected device, or -1 before any click. Row 0 is the header, so a
        /// real selection is always 1 or more.
        /// </summary>
        private int currentDeviceRow = -1;
        public dAlphaResults(ResultsDto results_)
        {
            InitializeComponent();
            m_Results = results_;
        }
        /// <summary>
        /// Maps fg_Alpha column indexes, as strings, to the names fg_Alpha_MouseEnterCell switches
        /// on. Any other column falls through to "NA".
        /// </summary>
        private xParamDictionary cells = new xParamDictionary
        {
            {"1",  "code"},
            {"2",  "desc"},
            {"3",  "range"}
        };
        private void dAlphaResults_Shown(object sender, EventArgs e)
        {
            m_initialize = true;
            fg_Alpha.Visible = false;
            // A super user gets a null facility and sees instruments from every facility. Everyone
            // else is limited to QSCommonEnv.Facility.
            if (UserModel.IsSuperUser(QSCommonEnv.mUID))
            {
                m_FacilityToUse = null;
            }
            else
            {
                m_FacilityToUse = QSCommonEnv.Facility;
            }

            Text = $"Instrument Specific Alpha Results for: {m_Results.rs_name}";
            // define style for selected rows
            csSelected = fg_Devices.Styles.Add("Selected");
            csSelected.BackColor = System.Drawing.Color.Blue;
            csSelected.ForeColor = System.Drawing.Color.White;
            csSelected.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);

            csNotSelected = fg_Devices.Styles.Add("NotSelected");
            csNotSelected.BackColor = System.Drawing.Color.White;
            csNotSelected.ForeColor = System.Drawing.Color.Black;
            csNotSelected.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);

            csDeleted = fg_Alpha.Styles.Add("Deleted");
            csDeleted.ForeColor = System.Drawing.Color.Gray;
            csDeleted.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Strikeout);

            List<DeviceDto> devices = DeviceModel.ReadInstruments(m_FacilityToUse);

            // Resets the grid to the header row alone before adding rows. Column "object" holds
            // the DeviceDto behind each row.
            fg_Devices.Rows.Count = 1;
            fg_Devices.Cols.Count = 3;
            fg_Devices.Cols[0].Name = "object";
            fg_Devices.Cols[1].Name = "facility";
            fg_Devices.Cols[2].Name = "name";

            fg_Devices.Rows[0]["facility"] = "Facility";
            fg_Devices.Rows[0]["name"] = "Instrument";

            // Pseudo-device row for ranges that are not tied to an instrument. btn_Finish_Click
            // recognises its dev_id of -3 and persists its list separately.
            fg_Devices.Rows.Add();
            fg_Devices.Rows[fg_Devices.Rows.Count - 1]["object"] = new DeviceDto { dev_id = -3 };
            fg_Devices.Rows[fg_Devices.Rows.Count - 1]["facility"] = "Default Ranges";
            fg_Devices.Rows[fg_Devices.Rows.Count - 1]["name"] = "Default";
            foreach (DeviceDto itm in devices)
            {
                fg_Devices.Rows.Add();
                fg_Devices.Rows[fg_Devices.Rows.Count - 1]["object"] = itm;
                // Facility name comes from FacilityModel.FromId for each instrument.
                fg_Devices.Rows[fg_Devices.Rows.Count - 1]["facility"] = FacilityModel.FromId(itm.dev_facility).fname;
                fg_Devices.Rows[fg_Devices.Rows.Count - 1]["name"] = itm.dev_name;
            }

            fg_Devices.AutoSizeCols();

            // The handler is detached while the options and the initial Select entry are set, so
            // filling the combo does not fire it. It is attached again afterwards.
            gcb_DeviceCopyFrom.SelectedIndexChanged -= Gcb_DeviceCopyFrom_SelectedIndexChanged;
            gcb_DeviceCopyFrom.SetComboEx(DeviceModel.MakeCbOptions(m_FacilityToUse, null, null, null, new List<DeviceDto> { DeviceDto.Select, DeviceDto.Default }, new List<kvDeviceType> { kvDeviceType.Instrument }), AutoCompleteMode.SuggestAppend);
            gcb_DeviceCopyFrom.Set(null, eBsAdditions.Select);
            gcb_DeviceCopyFrom.SelectedIndexChanged += new System.EventHandler(Gcb_DeviceCopyFrom_SelectedIndexChanged);

            // The options include the Select and New placeholders that
            // Gcb_AlphaResults_SelectedIndexChanged checks for by their negative values.
            gcb_AlphaResults.SetComboEx(AlphaStaticModel.MakeCbOptions(null, string.Empty, string.Empty, string.Empty, new List<AlphaStaticDto> { AlphaStaticDto.Select, AlphaStaticDto.New }), AutoCompleteMode.SuggestAppend);
            gcb_AlphaResults.Set(null, eBsAdditions.Select);
            gcb_AlphaResults.SelectedIndexChanged += new EventHandler(Gcb_AlphaResults_SelectedIndexChanged);
            // Stays hidden until a device row is clicked; fg_Devices_MouseUp makes it visible.
            gcb_AlphaResults.Visible = false;

            m_initialize = false;
        }
        private void Gcb_DeviceCopyFrom_SelectedIndexChanged(object sender, EventArgs e)
        {
            MessageBox.Show("Not Yet Implemented.", "Warning", MessageBoxButtons.OK);
        }
        /// <summary>
        /// Handles a pick in the add-result combo. -2 (Select) is ignored. -1 opens the create-new
        /// group box, but only once a device is selected. Any other pick adds that static code to
        /// currentRanges, unless an item with the same ars_id is already there.
        /// </summary>
        private void Gcb_AlphaResults_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (gcb_AlphaResults.GetSelected(eBsAdditions.Select) == -2)
            {
                return;
            }
            if (gcb_AlphaResults.GetSelected(eBsAdditions.Select) == -1)
            {
                // There is no device list to add to until a row has been clicked, so nothing
                // happens.
                if (currentDeviceRow < 1)
                {
                    return;
                }
                lbl_Error.Visible = false;
                lbl_Instructions.Visible = false;
                lbl_NewAlphaResult.Visible = false;
                tb_NewResultCode.Text = string.Empty;
                tb_NewResultDescription.Text = string.Empty;
                err.SetError(tb_NewResultCode, "");
                err.SetError(tb_NewResultDescription, "");
                gb_NewAlphaResult.Visible = true;
                tb_NewResultCode.Focus();
 
                return;
            }

            System.Data.DataRow itm = gcb_AlphaResults.SelectedRow;

            // Duplicates are detected by ars_id only. Picking a code that is already listed
            // changes nothing, and the combo keeps showing it.
            var b = currentRanges.Find(c => c.ars_id == itm.ToInt("ars_id"));
            if (b == null)
            {
                System.Data.DataRow selected = gcb_AlphaResults.SelectedRow;

                // The new item starts with the flag whose code is empty for the device's facility,
                // and with status ModifiedStep1, so Finish writes it back.
                var newItem = new AlphaResultView
                {
                    ars_id = selected.ToInt("ars_id"),
                    ResultId = m_Results.rs_id,
                    ars_code = itm.ToDbString("ars_code"),
                    ars_desc = itm.ToDbString("ars_desc"),
                    CrossRef = new AlphaCrossRefDto
                    {
                        x_arsid = selected.ToInt("ars_id"),
                        x_devid = m_Device.dev_id,
                        x_rsid = m_Results.rs_id,
                        x_flagid = ResultFlagModel.FromCodeToIdx(string.Empty, m_Device.dev_facility)
                    },
                    Status = eStatus.ModifiedStep1
                };
                currentRanges.Add(newItem);
                PopulateAlphaFg();

                // Puts the combo back on Select without running this handler again, then
                // reattaches it.
                gcb_AlphaResults.SelectedIndexChanged -= Gcb_AlphaResults_SelectedIndexChanged;
                gcb_AlphaResults.Set(null, eBsAdditions.Select);
                gcb_AlphaResults.SelectedIndexChanged += new EventHandler(Gcb_AlphaResults_SelectedIndexChanged);
            }
        }
        /// <summary>
        /// Selects a device row and loads its ranges. It highlights the row, takes its DeviceDto
        /// and either reuses the cached list or collects the matching entries from m_Results. It
        /// then shows the range grid and the add combo.
        /// </summary>
        private void fg_Devices_MouseUp(object sender, MouseEventArgs e)
        {
            int selected = fg_Devices.MouseRow;
            // The header row or a click outside the rows (MouseRow below 1) does nothing.
            if (selected < 1)
            {
                return;
            }
            if (currentDeviceRow != -1)
            {
                fg_Devices.Rows[currentDeviceRow].Style = csNotSelected;
            }
            currentDeviceRow = selected;

            fg_Devices.Rows[currentDeviceRow].Style = csSelected;

            m_Device = (DeviceDto)fg_Devices.Rows[selected]["object"];

            // The cache is looked up by the DeviceDto object held in the row. Clicking the same
            // row again returns the same object, so it finds the same list.
            var fginstance = m_FlexGridList.Find(fg => fg.Device == m_Device); // check if data has already been modfied
            currentRanges = new List<AlphaResultView>();
            if (fginstance == null)
            {
                List<AlphaResultView> ar = m_Results.alphaResultList;
                // Worked example: device row 2 seeds the counter to -200. The first New item found
                // gets -200, the next -201.
                addedRangeId = currentDeviceRow * 100 * -1;
                foreach (AlphaResultView item in ar)
                {
                    if (item.CrossRef.x_devid == m_Device.dev_id)
                    {
                        // Only items with status New get a temporary id. Matching items are added
                        // by reference, so later edits change the same objects that are in
                        // alphaResultList.
                        if (item.Status == eStatus.New)
                        {
                            item.ars_id = addedRangeId--;
                        }

                        currentRanges.Add(item);
                    }
                }
                // PopulateAlphaFg also adds this new list to m_FlexGridList, which is how the
                // cache gets filled.
                PopulateAlphaFg();
            }
            else
            {
                currentRanges = fginstance.CurrentRanges;
                PopulateAlphaFg();
            }
            gcb_AlphaResults.Visible = true;
            fg_Alpha.Visible = true;
        }


        /// <summary>
        /// Rebuilds fg_Alpha from currentRanges. It resets the rows, names the columns, gives each
        /// editable column a fresh editor, adds one row per item and registers the list in the
        /// cache if it is missing. m_initialize wraps the whole rebuild so no edit events act on
        /// it.
        /// </summary>
        private void PopulateAlphaFg()
        {
            m_initialize = true;
            fg_Alpha.Rows.Count = 1;
            fg_Alpha.Cols.Count = 5;
            fg_Alpha.Cols[0].Name = "object";
            fg_Alpha.Cols[1].Name = "code";
            // New editor instances are created on every rebuild. AfterEdit and KeyUpEdit cast
            // these editors back by column name.
            fg_Alpha.Cols[1].Editor = GetResultCodes();
            fg_Alpha.Cols[2].Name = "desc";
            fg_Alpha.Cols[2].Editor = GetCodeTb();
            fg_Alpha.Cols[3].Name = "range";
            fg_Alpha.Cols[3].Editor = GetRangeCb();
            fg_Alpha.Cols[4].Name = "status";
            fg_Alpha.Cols[0].Visible = false;
            fg_Alpha.Cols[4].Visible = false;
            fg_Alpha.Rows[0]["code"] = "Code";
            fg_Alpha.Rows[0]["desc"] = "Description";
            fg_Alpha.Rows[0]["range"] = "Range";
            fg_Alpha.Cols[1].Width = 100;
            fg_Alpha.Cols[1].AllowResizing = false;
            fg_Alpha.Cols[3].Width = 100;
            fg_Alpha.Cols[3].AllowResizing = false;
            fg_Alpha.KeyActionTab = KeyActionEnum.MoveAcross;
            foreach (AlphaResultView ars in currentRanges)
            {
                fg_Alpha.Rows.Add();
                fg_Alpha.Rows[fg_Alpha.Rows.Count - 1]["object"] = ars;
                fg_Alpha.Rows[fg_Alpha.Rows.Count - 1]["code"] = ars.ars_code;
                fg_Alpha.Rows[fg_Alpha.Rows.Count - 1]["desc"] = ars.ars_desc;
                // The range cell shows the flag description for the item's cross-ref flag id, not
                // the id itself.
                fg_Alpha.Rows[fg_Alpha.Rows.Count - 1]["range"] = SetRangeCode(ars.CrossRef.x_flagid, fg_Alpha.Cols.IndexOf("range"));
            }
            // Registering here means lists built in MouseUp, and lists changed by adds, are all in
            // m_FlexGridList by the time Finish runs.
            var fginstance = m_FlexGridList.Find(fg => fg.Device == m_Device);
            if (fginstance == null)
            {
                m_FlexGridList.Add(new FlexGridItem { Device = m_Device, CurrentRanges = currentRanges });
            }
            // After an add, the last row is the new item, so the cursor lands on its code cell.
            if (fg_Alpha.Rows.Count > 1)
            {
                // select the last row
                fg_Alpha.Select(fg_Alpha.Rows.Count - 1, fg_Alpha.Cols.IndexOf("code"));
                fg_Alpha.Focus();
            }
            m_initialize = false;
        }
        /// <summary>
        /// The code editor lists static codes with only the Select placeholder. fg_Alpha_AfterEdit
        /// treats an ars_id below 1 from this editor as a code that does not exist yet.
        /// </summary>
        private GenericComboBoxEx GetResultCodes()
        {
            GenericComboBoxEx cb = new GenericComboBoxEx();
            cb.SetComboEx(AlphaStaticModel.MakeCbOptions(null, string.Empty, string.Empty, string.Empty, new List<AlphaStaticDto> { AlphaStaticDto.Select }), AutoCompleteMode.SuggestAppend);
            cb.Set(null, eBsAdditions.Select);
            return cb;
        }
        /// <summary>
        /// Returns the description of the flag with the given id. If no flag has that id, it falls
        /// back to the description of the flag whose code is empty, and then to an empty string.
        /// The column argument is not used.
        /// </summary>
        private string SetRangeCode(int? id_, int col_)
        {
            ResultFlagDto itm = null;
            itm = ResultFlagModel.Persistent.Find(r => r.rfs_id == id_);
            if (itm != null)
            {
                return itm.rfs_description;
            }
            itm = ResultFlagModel.Persistent.Find(r => r.rfs_code == string.Empty);
            if (itm != null)
            {
                return itm.rfs_description;
            }
            return string.Empty;
        }
        /// <summary>
        /// Range editor offering the result flags for m_FacilityToUse.
        /// </summary>
        private GenericComboBoxEx GetRangeCb()
        {
            GenericComboBoxEx cb = new GenericComboBoxEx();
            cb.SetComboEx(ResultFlagModel.MakeCbOptions(m_FacilityToUse, "", "", "", (List<ResultFlagDto>)null), AutoCompleteMode.SuggestAppend);
            cb.Set(null, eBsAdditions.Select);
            return cb;
        }

        private TextBox GetCodeTb()
        {
            TextBox tb = new TextBox();
            tb.MaxLength = 50;
            tb.Text = string.Empty;
            return tb;
        }
        /// <summary>
        /// Writes back every list in m_FlexGridList. The default-range list is persisted through
        /// TestModel. Every list, default included, is merged into m_Results.alphaResultList:
        /// unknown items are added, and known ones get their code, description and cross-ref copied
        /// over.
        /// </summary>
        private void btn_Finish_Click(object sender, EventArgs e)
        {
            fg_Alpha.Visible = false;
            // Write back all alpha results
            foreach (var flexGridItem in m_FlexGridList)
            {
                // Only the dev_id -3 list is saved to the database here. Instrument lists reach
                // storage only through m_Results.
                if (flexGridItem.Device.dev_id == -3) // default range
                {
                    TestModel.InsertOrUpdateAlphaResults(flexGridItem.CurrentRanges);
                }
                foreach (var range in flexGridItem.CurrentRanges)
                {
                    // Matches on ars_id and device. An item with a temporary negative id has no
                    // match, so it is appended. Status is not copied on update.
                    var result = m_Results.alphaResultList.Find(dr => dr.ars_id == range.ars_id && dr.CrossRef.x_devid == range.CrossRef.x_devid);
                    if (result == null)
                    {
                        m_Results.alphaResultList.Add(range);
                    }
                    else
                    {
                        result.ars_code    = range.ars_code;
                        result.ars_desc    = range.ars_desc;
                        result.CrossRef    = range.CrossRef;
                    }
                }
            }
            Close();
        }
        /// <summary>
        /// Opens the create-new group box with cleared fields and error marks, once a device row
        /// has been selected.
        /// </summary>
        private void btn_AddNew_Click(object sender, EventArgs e)
        {
            if (currentDeviceRow < 1)
            {
                return;
            }
            lbl_Error.Visible = false;
            lbl_Instructions.Visible = false;
            lbl_NewAlphaResult.Visible = false;
            tb_NewResultCode.Text = string.Empty;
            tb_NewResultDescription.Text = string.Empty;
            err.SetError(tb_NewResultCode, "");
            err.SetError(tb_NewResultDescription, "");
            gb_NewAlphaResult.Visible = true;
            tb_NewResultCode.Focus();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// After loading, any cell change marks an unchanged item (NeedsProcessing) as
        /// ModifiedStep1. Other statuses are left as they are.
        /// </summary>
        private void fg_Alpha_CellChanged(object sender, RowColEventArgs e)
        {
            if (m_initialize)
            {
                return;
            }
            var current = (AlphaResultView)fg_Alpha.Rows[e.Row]["object"];
            if (current.Status == eStatus.NeedsProcessing)
            {
                current.Status = eStatus.ModifiedStep1;
            }
            lbl_Error.Visible = false;
        }

        /// <summary>
        /// Converts the column index to a name through the cells map to pick the help text. Column
        /// 0, the hidden column 4 and anything else hide the label.
        /// </summary>
        private void fg_Alpha_MouseEnterCell(object sender, RowColEventArgs e)
        {
            switch (cells.ParamString(e.Col.ToString(), "NA"))
            {
                case "code":
                    lbl_Instructions.Text = "You may enter a new Code, an existing Code" + Environment.NewLine + "or Press F3 to see a list of existing Codes.  A given Code can only be entered once for a Result.";
                    break;
                case "desc":
                    lbl_Instructions.Text = "If entering a new Code, enter it's disription here" + Environment.NewLine + "If using an Existing Code, the is automatically filled.";
                    break;
                case "range":
                    lbl_Instructions.Text = "Select one of the available result flags from the DropDown" + Environment.NewLine;
                    break;
                default:
                    lbl_Instructions.Visible = false;
                    return;
            }
            lbl_Instructions.Visible = true;
        }

        /// <summary>
        /// Runs when the cursor leaves an fg_Alpha row. A row with code, description and range all
        /// empty is removed from both currentRanges and the grid. A partly filled row keeps the
        /// cursor (e.Cancel) and shows an error. Example: a code with no description gives "You
        /// must enter a Description". Code plus description passes, whether or not a range is set.
        /// </summary>
        private void fg_Alpha_RowValidating(object sender, RowColEventArgs e)
        {
            if (m_initialize)
            {
                return;
            }
            lbl_Instructions.Visible = false;
            // Commits any open editor first, so the checks read the value just typed rather than
            // the old cell value.
            if (fg_Alpha.Editor != null)
            {
                fg_Alpha.FinishEditing();
            }
            if (fg_Alpha.Rows[e.Row]["code"].OtoString() == null && fg_Alpha.Rows[e.Row]["desc"].OtoString() == null && fg_Alpha.Rows[e.Row]["range"].OtoString() == null)
            {
                // remove the row
                currentRanges.Remove((AlphaResultView)fg_Alpha.Rows[e.Row]["object"]);
                fg_Alpha.Rows.Remove(e.Row);
            }
            else
            {
                // A range alone, with no code and no description, is rejected.
                if (fg_Alpha.Rows[e.Row]["code"].OtoString() == null && fg_Alpha.Rows[e.Row]["desc"].OtoString() == null && fg_Alpha.Rows[e.Row]["range"].OtoString() != null)
                {
                    lbl_Instructions.Visible = false;
                    lbl_Error.Visible = true;
                    lbl_Error.Text = "You must enter a Code and Description to Enter a Range";
                    e.Cancel = true;
                }
                else
                {
                    if (fg_Alpha.Rows[e.Row]["code"].OtoString() == null && fg_Alpha.Rows[e.Row]["desc"].OtoString() != null)
                    {
                        lbl_Instructions.Visible = false;
                        lbl_Error.Visible = true;
                        lbl_Error.Text = "You must enter a Code";
                        e.Cancel = true;
                    }
                    else
                    {
                        if (fg_Alpha.Rows[e.Row]["code"].OtoString() != null && fg_Alpha.Rows[e.Row]["desc"].OtoString() == null)
                        {
                            lbl_Instructions.Visible = false;
                            lbl_Error.Visible = true;
                            lbl_Error.Text = "You must enter a Description";
                            e.Cancel = true;
                        }
                    }
                }
            }
        }

        private void fg_Alpha_ValidateEdit(object sender, ValidateEditEventArgs e)
        {
        }

        /// <summary>
        /// Copies the edited cell into the row's AlphaResultView and moves its status forward.
        /// NeedsProcessing becomes ModifiedStep1 and Stale becomes New; other statuses stay. The
        /// range column applies the same rule to the cross-ref status as well.
        /// </summary>
        private void fg_Alpha_AfterEdit(object sender, RowColEventArgs e)
        {
            var current = (AlphaResultView)fg_Alpha.Rows[e.Row]["object"];
            string col = fg_Alpha.Cols[e.Col].Name;
            switch (col)
            {
                case "code":
                    GenericComboBoxEx cb = (GenericComboBoxEx)fg_Alpha.Cols[e.Col].Editor;
                    // An ars_id below 1 in the editor's selected row means the typed code does not
                    // exist. dNewAlphaResult is opened with the typed text so a description can be
                    // entered.
                    if (cb.SelectedRow.ToInt("ars_id") < 1)
                    {
                        dNewAlphaResult f = new dNewAlphaResult(fg_Alpha.Rows[e.Row][e.Col].OtoString());
                        f.ShowDialog();
                        if (f.Action == DialogResult.Cancel)
                        {
                            // Cancelling the new-code dialog puts the editor back on Select.
                            cb.SetDisplayMember(-2); // Select
                        }
                        else
                        {
                            current.ars_code = fg_Alpha.Rows[e.Row][e.Col].OtoString();
                            // Pre-decrement: if the counter is -301 this item gets -302, so it
                            // never reuses an id already handed out.
                            current.ars_id   = --addedRangeId;
                            current.ars_desc = f.Description;
                            current.Status   = eStatus.New;
                            fg_Alpha.Rows[e.Row]["desc"] = f.Description;
                            GenericComboBoxEx range = (GenericComboBoxEx)fg_Alpha.Cols["range"].Editor;
                            // After a new code is created, the range editor is cleared and the
                            // cursor moves to the range cell.
                            range.SelectedIndex = -1; // select
                            fg_Alpha.Select(e.Row, fg_Alpha.Cols.IndexOf("range"));
                        }
                    }
                    else
                    {
                        // Only a code different from the one the item already has replaces its id,
                        // code and description. Re-selecting the same code leaves the status
                        // untouched.
                        if (current.ars_code != cb.SelectedRow.ToDbString("ars_code")) // Entered/Selected Code
                        {
                            current.ars_code = cb.SelectedRow.ToDbString("ars_code");
                            current.ars_id = cb.SelectedRow.ToInt("ars_id");
                            current.ars_desc = cb.SelectedRow.ToDbString("ars_desc");
                            fg_Alpha.Rows[e.Row]["desc"] = current.ars_desc;
                            if (current.Status == eStatus.NeedsProcessing)
                            {
                                current.Status = eStatus.ModifiedStep1;
                            }
                            if (current.Status == eStatus.Stale)
                            {
                                current.Status = eStatus.New;
                            }
                        }
                    }
                    break;
                case "desc":
                    current.ars_desc = fg_Alpha.Rows[e.Row][e.Col].OtoString();
                    if (current.Status == eStatus.NeedsProcessing)
                    {
                        current.Status = eStatus.ModifiedStep1;
                    }
                    if (current.Status == eStatus.Stale)
                    {
                        current.Status = eStatus.New;
                    }
                    break;
                case "range":
                    GenericComboBoxEx grange = (GenericComboBoxEx)fg_Alpha.Cols[e.Col].Editor;
                    if (grange.SelectedRow != null)
                    {
                        // Only a different flag id changes the cross-ref. The device and ars ids
                        // are re-stamped at the same time, so a renamed code's new ars_id reaches
                        // the cross-ref.
                        if (current.CrossRef.x_flagid != grange.SelectedRow.ToInt("rfs_id"))
                        {
                            current.CrossRef.x_devid = m_Device.dev_id;
                            current.CrossRef.x_flagid = grange.SelectedRow.ToInt("rfs_id");
                            current.CrossRef.x_arsid = current.ars_id;
                            if (current.CrossRef.Status == eStatus.NeedsProcessing)
                            {
                                current.CrossRef.Status = eStatus.ModifiedStep1;
                            }
                            if (current.CrossRef.Status == eStatus.Stale)
                            {
                                current.CrossRef.Status = eStatus.New;
                            }
                            if (current.Status == eStatus.NeedsProcessing)
                            {
                                current.Status = eStatus.ModifiedStep1;
                            }
                            if (current.Status == eStatus.Stale)
                            {
                                current.Status = eStatus.New;
                            }
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Only Tab and Shift+Tab are handled. The editor's selection and text length are passed to
        /// FlexGridColMoveImpl.TabMoveToCol, with the code and range columns as bounds.
        /// </summary>
        private void fg_Alpha_KeyUpEdit(object sender, KeyEditEventArgs e)
        {
            if (e.KeyData != Keys.Tab && e.KeyData != (Keys.Tab | Keys.Shift))
            {
                return;
            }
            string col = fg_Alpha.Cols[e.Col].Name;
            switch (col)
            {
                case "code":
                    GenericComboBoxEx cb = (GenericComboBoxEx)fg_Alpha.Editor;
                    FlexGridColMoveImpl.TabMoveToCol(fg_Alpha, e, cb.SelectionLength, cb.SelectionStart, cb.Text.Length, fg_Alpha.Cols.IndexOf("code"), fg_Alpha.Cols.IndexOf("range"), true);
                    break;
                case "desc":
                    FlexGridColMoveImpl.TabMoveToCol(fg_Alpha, e, ((TextBox)fg_Alpha.Editor).SelectionLength, ((TextBox)fg_Alpha.Editor).SelectionStart, ((TextBox)fg_Alpha.Editor).Text.Length, fg_Alpha.Cols.IndexOf("code"), fg_Alpha.Cols.IndexOf("range"), true);
                    break;
                case "range":
                    GenericComboBoxEx range = (GenericComboBoxEx)fg_Alpha.Editor;
                    FlexGridColMoveImpl.TabMoveToCol(fg_Alpha, e, range.SelectionLength, range.SelectionStart, range.Text.Length, fg_Alpha.Cols.IndexOf("code"), fg_Alpha.Cols.IndexOf("range"), true);
                    break;
            }

        }

        private void fg_Alpha_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void dAlphaResults_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

        private void dAlphaResults_KeyUp(object sender, KeyEventArgs e)
        {
        }

        private void dAlphaResults_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
        }

        /// <summary>
        /// Hides the create group box and puts the add combo back on Select.
        /// </summary>
        private void btn_NewResultCancel_Click(object sender, EventArgs e)
        {
            gb_NewAlphaResult.Visible = false;
            gcb_AlphaResults.Set(null, eBsAdditions.Select);
        }

        /// <summary>
        /// Validates the new code and description, then inserts a static alpha result. It then adds
        /// a matching item for the selected device to currentRanges and redraws the grid. Each
        /// blank field gets its own error mark, so both can show at once.
        /// </summary>
        private void btn_NewResultSave_Click(object sender, EventArgs e)
        {
            bool error = false;
            if (string.IsNullOrWhiteSpace(tb_NewResultCode.Text))
            {
                error = true;
                err.SetError(tb_NewResultCode, "Code cannot be blank");
            }
            if (string.IsNullOrWhiteSpace(tb_NewResultDescription.Text))
            {
                error = true;
                err.SetError(tb_NewResultDescription, "Description cannot be blank");
            }
            if (!string.IsNullOrWhiteSpace(tb_NewResultCode.Text))
            {
                // Exact string match against codes already attached to this result, before the
                // wider AlphaResultsModel.Exists check.
                var x = m_Results.alphaResultList.Find(ar => ar.ars_code == tb_NewResultCode.Text);
                if (x != null)
                {
                    error = true;
                    err.SetError(tb_NewResultCode, "Entered Code Entered, choose a different code");
                }
                else
                {
                    x = AlphaResultsModel.FromAlphaCode(tb_NewResultCode.Text);
                    if (AlphaResultsModel.Exists(tb_NewResultCode.Text))
                    {
                        error = true;
                        err.SetError(tb_NewResultCode, "Entered Code already used, choose a different code");
                    }
                }
            }
            if (error)
            {
                return;
            }
            var ars = new AlphaStaticDto
            {
                ars_code = tb_NewResultCode.Text,
                ars_desc = tb_NewResultDescription.Text
            };
            // ars.ars_id is read after this call and used for both the item and its cross-ref.
            AlphaStaticModel.InsertOrUpdate(ars);

            // Unlike the combo path, no x_flagid is set here, so the range cell falls back through
            // SetRangeCode's default lookup.
            var ar = new AlphaResultView
            {
                ars_id      = ars.ars_id,
                ResultId    = m_Results.rs_id,
                ars_code    = tb_NewResultCode.Text,
                ars_desc    = tb_NewResultDescription.Text,
                CrossRef    = new AlphaCrossRefDto
                {
                    x_arsid     = ars.ars_id,
                    x_devid     = m_Device.dev_id,
                    x_rsid      = m_Results.rs_id
                },
                Status      = eStatus.ModifiedStep1
            };
            currentRanges.Add(ar);
            PopulateAlphaFg();
            gb_NewAlphaResult.Visible = false;
            gcb_AlphaResults.Set(null, eBsAdditions.Select);
        }
    }
}
