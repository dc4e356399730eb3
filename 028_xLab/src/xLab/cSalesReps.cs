/*
 * Lets a user list, edit and create sales reps and choose which locations each rep covers.
 * InitControl builds the grid from the active reps, and a click on a row loads that rep into the
 * edit group box and its locations into the add/remove control. Edits are copied between the
 * controls and the rep object by matching each control's Tag to an indexer key on the rep. On
 * save, the fields are copied back, location changes are reconciled against the starting list, and
 * the rep is persisted. The grid is then rebuilt and the list view returns. InitControl must run
 * before the grid is used, since it creates the row styles and binds the data.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;
using xLabShared;
using xWidgets;

namespace xLab
{
    public partial class cSalesReps : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Grid row styles created in InitControl; csNotSelected is put back on the previously
        /// clicked row when another row is clicked.
        /// </summary>
        C1.Win.C1FlexGrid.CellStyle csSelected;
        C1.Win.C1FlexGrid.CellStyle csNotSelected;
        /// <summary>
        /// Grid row index of the last clicked data row, read by SetupSalesRep to find the rep id
        /// and by SaveLocations to pick the existing location list.
        /// </summary>
        private int lastRowSelected;
        /// <summary>
        /// Holds only the current "reps" table, which SetupSalesRepFg replaces on every rebuild.
        /// </summary>
        private DataSet m_dsReps = new DataSet();
        DataViewManager dvm;
        /// <summary>
        /// Rep being edited or created; its Status (New, Synched, Dirty) decides how SaveLocations
        /// and SalesRepModel treat it.
        /// </summary>
        private SalesRepDto m_CurrentSalesRep;

        public cSalesReps()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(this.menuStrip1);

            BackColor = System.Drawing.Color.Transparent;

            csSelected = fg_SalesRep.Styles.Add("Selected");
            csSelected.BackColor = System.Drawing.Color.Blue;
            csSelected.ForeColor = System.Drawing.Color.White;
            csSelected.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);

            csNotSelected = fg_SalesRep.Styles.Add("NotSelected");
            csNotSelected.BackColor = System.Drawing.Color.White;
            csNotSelected.ForeColor = System.Drawing.Color.Black;
            csNotSelected.Font = new System.Drawing.Font(Font, System.Drawing.FontStyle.Bold);

            gb_SalesRep.Visible = false;
            // These bounds replace the designer layout, so both group boxes end up at about the
            // same spot and only one is shown at a time.
            gb_SalesRep.Location = new System.Drawing.Point(18, 69);
            gb_SalesRep.Size = new System.Drawing.Size(977, 216);

            gb_SalesRepList.Visible = true;
            gb_SalesRepList.Location = new System.Drawing.Point(32, 71);
            gb_SalesRepList.Size = new System.Drawing.Size(573, 595);

            gb_Locations.Visible = false;

            SetupSalesRepFg();
        }

        public bool isDirty ()
        {
            return false;
        }

        /// <summary>
        /// Called from InitControl and again after every save, so the list always reflects the
        /// active reps as stored.
        /// </summary>
        private void SetupSalesRepFg()
        {
            // Unhooking first and rehooking at the end keeps exactly one MouseUp handler attached
            // however many times the grid is rebuilt.
            fg_SalesRep.MouseUp -= Fg_SalesRep_MouseUp;

            string[] strNames = { "idx", "firstname", "middle", "lastname", "city" };
            string[] strCaptions = { "idx", "First", "Middle", "Last", "City" };

            var sr = SalesRepModel.Active().ToDataTable("reps");

            var dt = sr.SelectedColumns(strNames, strCaptions, new string[0], new string[0]);

            // Clearing first means the dataset never holds two tables, so the "reps" binding below
            // sees only the fresh data.
            if (m_dsReps.Tables.Count != 0)
            {
                m_dsReps.Tables.Clear();
            }
            m_dsReps.Tables.Add(dt);

            dvm = new DataViewManager(m_dsReps);
            fg_SalesRep.SetDataBinding(dvm, "reps");
            // The idx column carries the rep id for SetupSalesRep but stays hidden from the user.
            fg_SalesRep.Cols["idx"].Visible = false;
            fg_SalesRep.AutoSizeCols();

            fg_SalesRep.MouseUp += Fg_SalesRep_MouseUp;
        }

        private void Fg_SalesRep_MouseUp(object sender, MouseEventArgs e)
        {
            int currentRow = fg_SalesRep.MouseRow;

            // Clicks on fixed header rows (or any negative row index) are ignored, so no rep is
            // loaded.
            if (currentRow < fg_SalesRep.Rows.Fixed)
                return;

            // The upper bound guards against a row index left over from before a rebuild that
            // shrank the grid.
            if (lastRowSelected != -1 && lastRowSelected < fg_SalesRep.Rows.Count)
            {
                fg_SalesRep.Rows[lastRowSelected].Style = csNotSelected;
            }

            lastRowSelected = currentRow;

            // SetupSalesRep must run first because setLocationItems below reads the Locations of
            // the rep it loads.
            SetupSalesRep(lastRowSelected);

            initLocationItems();

            setLocationItems(m_CurrentSalesRep.Locations);

                gb_SalesRepList.Visible = false;
                gb_SalesRep.Visible = true;
                gb_Locations.Visible = true;
                btn_SaveUpdate.Text = "Update";
                btn_SaveUpdate.Visible = true;
        }

        private void initLocationItems()
        {
            // Refills the source list with every location of the current facility; a null location
            // name is shown as an empty string.
            ar_Locations.initializeControl("Locations", "For this Sales Rep", "");
            ar_Locations.Clear();
            ar_Locations.EnableAll(true);
            var locs = LocationModel.ReadLocations(QSCommonEnv.Facility);
            foreach (LocationDto itm in locs)
            {
                ar_Locations.AddToSource(itm.LocationName ?? "", itm);
            }
        }

        /// <summary>
        /// Each assigned location goes into both the current and destination lists, so
        /// SaveLocations can diff the user's destination edits against this starting snapshot; a
        /// null list leaves the destination empty.
        /// </summary>
        private void setLocationItems(List<LocationDto> list)
        {
            ar_Locations.ClearDestination();
            if (list == null)  return;

            foreach (LocationDto itm in list)
            {
                ar_Locations.AddToCurrent(itm.LocationName ?? "", itm);
                ar_Locations.AddToDestination(itm.LocationName ?? "", itm);
            }
        }


        private void UpdateSalesRep()
        {
            // Types are compared exactly, so each control matches only the branch for its own
            // concrete type and labels and buttons are skipped.
            foreach (Control ctl in gb_SalesRep.Controls)
            {
                if (ctl.GetType() == typeof(TextBox))
                {
                    TextBox tb = (TextBox)ctl;
                    if (tb.Tag == null)
                        continue;
                    m_CurrentSalesRep[tb.Tag.ToString()] = tb.Text;
                }
                else if (ctl.GetType() == typeof(PhoneTextBoxEx))
                {
                    PhoneTextBoxEx ptb = (PhoneTextBoxEx)ctl;
                    if (ptb.Tag == null)
                        continue;
                    m_CurrentSalesRep[ptb.Tag.ToString()] = ptb.Text;
                }
                else if (ctl.GetType() == typeof(CheckBox))
                {
                    CheckBox cb = (CheckBox)ctl;
                    // The checkbox reads "Inactive" but is tagged "active", so the stored value is
                    // the inverse: a checked box saves active = false.
                    m_CurrentSalesRep[cb.Tag.ToString()] = !cb.Checked;
                }
            }
        }

        private void SetupSalesRep(int fgRow)
        {
            // Loads the rep by the hidden idx of the clicked row and copies its values into every
            // tagged control.
            var repProperties = typeof(SalesRepDto).GetProperties().Select(f => f.Name).ToList();
            int id = fg_SalesRep.Rows[lastRowSelected]["idx"].OtoInt();
            m_CurrentSalesRep = SalesRepModel.FromId(id);

            foreach (Control ctl in gb_SalesRep.Controls)
            {
                if (ctl.GetType() == typeof(TextBox))
                {
                    TextBox tb = (TextBox)ctl;
                    if (tb.Tag == null)
                        continue;
                    tb.Text = m_CurrentSalesRep[tb.Tag.ToString()].OtoString();
                }
                else if (ctl.GetType() == typeof(PhoneTextBoxEx))
                {
                    PhoneTextBoxEx ptb = (PhoneTextBoxEx)ctl;
                    if (ptb.Tag == null)
                        continue;
                    ptb.Text = m_CurrentSalesRep[ptb.Tag.ToString()].OtoString();
                }
                else if (ctl.GetType() == typeof(CheckBox))
                {
                    CheckBox cb = (CheckBox)ctl;
                    cb.Checked = !m_CurrentSalesRep[cb.Tag.ToString()].OtoBool();
                }
            }

            // The code of an existing rep is locked; only btn_NewRep_Click enables it again.
            tb_code.Enabled = false;
            tb_Lname.Focus();

        }

        /// <summary>
        /// Blanks every text and phone field, removes their error marks and unchecks the checkbox,
        /// which means active; tb_code's enabled state and m_CurrentSalesRep are left as they are.
        /// </summary>
        private void ClearRep()
        {
            foreach (Control ctl in gb_SalesRep.Controls)
            {
                if (ctl.GetType() == typeof(TextBox))
                {
                    TextBox tb = (TextBox)ctl;

                    tb.Text = string.Empty;
                    err.SetError(tb, "");
                }
                else if (ctl.GetType() == typeof(PhoneTextBoxEx))
                {
                    PhoneTextBoxEx ptb = (PhoneTextBoxEx)ctl;
                    ptb.Text = string.Empty;
                    err.SetError(ptb, "");
                }
                else if (ctl.GetType() == typeof(CheckBox))
                {
                    ((CheckBox)ctl).Checked = false;
                }
            }
        }

        #region Actions
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            gb_SalesRep.Visible = false;
            gb_Locations.Visible = false;
            ClearRep();
            initLocationItems();
            gb_SalesRepList.Visible = true;
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike Cancel, this leaves the locations group box and its lists as they are.
            gb_SalesRep.Visible = false;
            ClearRep();
            gb_SalesRepList.Visible = true;
        }


        private void btn_NewRep_Click(object sender, EventArgs e)
        {
            gb_SalesRepList.Visible = false;
            ClearRep();
            initLocationItems();
            gb_SalesRep.Visible = true;
            gb_Locations.Visible = true;
            btn_SaveUpdate.Text = "Save";
            btn_SaveUpdate.Visible = true;
            // Status New marks a rep that SalesRepModel has not stored yet; the code box is opened
            // because codes can only be set when creating a rep.
            m_CurrentSalesRep = new SalesRepDto { Status = eStatus.New };
            tb_code.Enabled = true;
            tb_code.Focus();
        }

        private void SaveLocations()
        {
            xLabShared.PatientHelper ph = new xLabShared.PatientHelper();

            var dest = ar_Locations.GetDestination().Cast<LocationDto>().ToList();
            var current = ar_Locations.GetCurrent().Cast<LocationDto>().ToList();

            // Example: current {A, B} and destination {B, C} give toremove {A} and toAdd {C}; B is
            // untouched.
            var toremove = current.Except(dest).ToList();
            var toAdd = dest.Except(current).ToList();


            var newItems = new List<LocationDto>();

            if (lastRowSelected > -1)  //not a new rep so indacate if any items are to be removed
            {
                newItems = m_CurrentSalesRep.Locations;
            }

            // Every removal is checked against the samples of this rep's patients before any
            // status is changed. If one location is still used, nothing is marked for removal.
            foreach (LocationDto itm in toremove)
            {
                RepToLocDto r2l = m_CurrentSalesRep.rep2loc.Find(p => p.locId == itm.LocationId);
                string sql = string.Format("Select Count(*) from samples Join visit On v_id = s_visit Join patient On pt_mrn = v_ptmrn Where s_orderlocation = {0} And pt_salesrep = {1}", r2l.locId, m_CurrentSalesRep.idx);
                if (ph.genericCountQuery(sql) > 0)
                {
                    MessageBox.Show(m_CurrentSalesRep.lastname + " is assigned to one or more samples that use " + itm.LocationName + ".You cannot remove this location from this Sales Rep.");
                    // Returning here also skips all additions below, while SaveUpdate still goes
                    // on to call InsertOrUpdate.
                    return;
                }
            }

            foreach (LocationDto itm in toremove)
            {
                RepToLocDto r2l = m_CurrentSalesRep.rep2loc.Find(p => p.locId == itm.LocationId);

                if (r2l != null)
                {
                    // Removed links and locations are only flagged, not deleted from the lists, so
                    // the model can act on the flags when saving.
                    r2l.Status = eStatus.Remove;
                    itm.Status = eStatus.Remove;
                }

                // A synched rep becomes Dirty on any location change; a New rep stays New.
                if (m_CurrentSalesRep.Status == eStatus.Synched)
                {
                    m_CurrentSalesRep.Status = eStatus.Dirty;
                }
            }

            foreach (LocationDto itm in toAdd)
            {
                RepToLocDto r2l = new RepToLocDto
                {
                    locId = itm.loc_id,
                    repId = m_CurrentSalesRep.idx
                };
                m_CurrentSalesRep.rep2loc.Add(r2l);                      //addd it to the physicians current list of locations
                m_CurrentSalesRep.Locations.Add(itm);

                itm.Status = eStatus.New;
                if (m_CurrentSalesRep.Status == eStatus.Synched)
                {
                    m_CurrentSalesRep.Status = eStatus.Dirty;
                }
            }
            btn_SaveUpdate.Enabled = true;
        }

        /// <summary>
        /// Both branches copy the fields from the controls, reconcile locations, then persist, in
        /// that order, so the stored rep includes both the edited fields and the location flags.
        /// </summary>
        private void SaveUpdate()
        {
            Cursor.Current = Cursors.WaitCursor;

            if (m_CurrentSalesRep.Status == eStatus.New)                        //new sales rep not in the cache
            {
                UpdateSalesRep();
                SaveLocations();
                SalesRepModel.InsertOrUpdate(m_CurrentSalesRep);

            }
            else    // The sales rep already exists in cache
            {
                UpdateSalesRep();
                SaveLocations();
                SalesRepModel.InsertOrUpdate(m_CurrentSalesRep);
            }
            Cursor.Current = Cursors.Default;
        }

        private void btn_SaveUpdate_Click(object sender, EventArgs e)
        {
            // Running the code check here also covers saves started from the F10 menu item, where
            // focus may never leave tb_code to raise Leave.
            if (tb_code.Enabled) tb_code_Leave(tb_code, EventArgs.Empty);
            // Only a new rep (code box enabled) can be blocked; an existing rep's code is never
            // rechecked.
            if (tb_code.Enabled && !string.IsNullOrEmpty(err.GetError(tb_code))) return;
            SaveUpdate();
            ClearRep();
            SetupSalesRepFg();
            gb_SalesRepList.Visible = true;
            gb_Locations.Visible = false;
            gb_SalesRep.Visible = false;
        }

        private void tb_code_Leave(object sender, EventArgs e)
        {
            //make sure the code has not been used by another sales rep
            err.SetError(tb_code, "");
            // A blank code clears the error and passes the check.
            if (String.IsNullOrWhiteSpace(tb_code.Text))
                return;

            // Any rep found with the same code, active or not as SalesRepModel decides, marks the
            // code as taken.
            var sr = SalesRepModel.FromCode(tb_code.Text);
            if (sr != null)
            {
                err.SetError(tb_code, "The code you entered has been previously used.  Try another code");
                return;
            }
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // F10 triggers this item and runs the same validation and save path as the button.
            btn_SaveUpdate_Click(sender, e);
        }
        #endregion
    }
}
