/*
 * Shows stored facilities in a grid beside a group box where one facility is created or edited at
 * a time. InitControl must run before anything else, because it creates the helper, the row styles
 * and the grid contents that every handler uses. A grid click or Add New first offers to save
 * pending edits, then loads or clears the group box. The Save/Update button's text picks between
 * inserting a new record and updating the cached one found by code. The gbFacilityChanged flag,
 * set by control change events, drives the unsaved-changes prompts in checkOnChange and isDirty.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data.SqlClient;
using CommonLib;
using prineTia.Framework;
using xLabShared;
using xLab.Enums;
using C1.Win.C1FlexGrid;

namespace xLab
{
    public partial class cFacilities : UserControl, IControlInit
    {
        #region Declartations

        /// <summary>
        /// Row styles that mark the facility being edited; each is created once in InitControl and
        /// swapped onto rows as the selection moves.
        /// </summary>
        private CellStyle csSelected;
        private CellStyle csNotSelected;

        /// <summary>
        /// In-memory copy of the facilities shown in the grid; edits and lookups by code go through
        /// this list rather than the grid cells.
        /// </summary>
        private ABList<FACILITIES> facilityList;
        private FacilityHelper fh;

        /// <summary>
        /// True once any field in the group box has changed since the last load, clear or save; it
        /// triggers the save prompts.
        /// </summary>
        private bool gbFacilityChanged;
        /// <summary>
        /// Grid row index currently styled as selected, or -1 when none is, as after Add New.
        /// </summary>
        private int lastRowSelected;

        private GlobalData globalData = GlobalData.Instance;
        #endregion
        #region Constructor and intial setup of form
        public cFacilities()
        {
            InitializeComponent();
            this.Readable();
        }

        /// <summary>
        /// Setting SelectedIndex to -1 below can raise SelectedIndexChanged, which sets the change
        /// flag, so the flag is reset right after the combo is filled.
        /// </summary>
        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;

            fh = new FacilityHelper();

            cb_FacilityType.Items.Clear();
            // The combo index later maps straight back to the enum by cast, so this fill order
            // must line up with the enum's numeric values: for values 0, 1, 2, index 1 is the
            // member whose value is 1.
            foreach (var item in Enum.GetValues(typeof(FacilityTypes)))
            {
                cb_FacilityType.Items.Add(item.ToString());
            }
            cb_FacilityType.SelectedIndex = -1;
            gbFacilityChanged = false;

            // create the styles for the fg_Facilities
            csSelected = fg_Facilities.Styles.Add("Selected");
            csSelected.BackColor = System.Drawing.Color.Blue;
            csSelected.ForeColor = System.Drawing.Color.White;
            csSelected.Font = new Font(this.Font, FontStyle.Bold);

            csNotSelected = fg_Facilities.Styles.Add("NotSelected");
            csNotSelected.BackColor = System.Drawing.Color.White;
            csNotSelected.ForeColor = System.Drawing.Color.Black;
            csNotSelected.Font = new Font(this.Font, FontStyle.Bold);

            lastRowSelected = -1;

            fillFacilityfg();
            gb_Facility.Visible = false;
        }

        /// <summary>
        /// Returns true only when the user picks Cancel in the exit dialog; Yes saves first and
        /// then returns false, and every other result returns false. With no pending changes, no
        /// dialog is shown.
        /// </summary>
        public bool isDirty()
        {
            if (gbFacilityChanged == false) return false;

            MsgBoxExit msgBoxExit = new MsgBoxExit();
            msgBoxExit.ShowDialog();
            switch (msgBoxExit.DialogResult)
            {
                case DialogResult.Abort:
                    break;
                case DialogResult.Cancel:
                    return true;
                case DialogResult.Ignore:
                    break;
                case DialogResult.No:
                    return false;
                case DialogResult.None:
                    break;
                case DialogResult.OK:
                    break;
                case DialogResult.Retry:
                    break;
                case DialogResult.Yes:
                    btn_Save_Update_Click(this, EventArgs.Empty);
                    break;
                default:
                    break;
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the grid from storage: it keeps only the header row, uses four columns with
        /// column 0 hidden by the designer layout, and adds one row per facility in list order. The
        /// named columns let other methods read cells by "Code", "Name" and "Type".
        /// </summary>
        private void fillFacilityfg()
        {
            fg_Facilities.Rows.Count = 1;
            fg_Facilities.Cols.Count = 4;

            fg_Facilities.Cols[1].Name = "Code";
            fg_Facilities.Cols[2].Name = "Name";
            fg_Facilities.Cols[3].Name = "Type";

            fg_Facilities.Rows[0][1] = "Code";
            fg_Facilities.Rows[0][2] = "Facility Name";
            fg_Facilities.Rows[0][3] = "Type";

            fg_Facilities.ExtendLastCol = true;

            facilityList = fh.readFacilitiesAll();

            foreach (var thisFacility in facilityList)
            {
                fg_Facilities.Rows.Add();
                fg_Facilities.Rows[fg_Facilities.Rows.Count - 1]["Code"] = thisFacility.fcode.Get();
                fg_Facilities.Rows[fg_Facilities.Rows.Count - 1]["Name"] = thisFacility.fname.Get();
                fg_Facilities.Rows[fg_Facilities.Rows.Count - 1]["Type"] = thisFacility.ftype.ToString();
            }

            fg_Facilities.AutoSizeCols();
        }


        #endregion
        #region Buttons and controls

        /// <summary>
        /// checkOnChange must run before the fields are cleared, because saving reads the values
        /// still in the text boxes.
        /// </summary>
        private void btn_AddNew_Click(object sender, EventArgs e)
        {
            // check to see if there are changed on the current selection first
            checkOnChange();

            // if a different row was selected - set the style back to not selected
            if (lastRowSelected != -1)
                fg_Facilities.Rows[lastRowSelected].Style = csNotSelected;
            lastRowSelected = -1;

            //initialize/clear the fields in gb_Facility
            gbFacilityClear();


            gb_Facility.Text = "Creating new Facility";
            btn_Save_Update.Text = "Save";
            // The button stays disabled until the change handlers see a code, a name and a type
            // together.
            btn_Save_Update.Enabled = false;

            lbl_gbFeedback.Visible = false;
            tb_code.Enabled = true;
            tb_code.Focus();
            gb_Facility.Visible = true;
        }

        /// <summary>
        /// Works for direct clicks, the F10 menu item and the save prompts. The Enabled guard turns
        /// all of these into no-ops until a code, name and type have been entered.
        /// </summary>
        private void btn_Save_Update_Click(object sender, EventArgs e)
        {
            if (!btn_Save_Update.Enabled) return;
            switch (btn_Save_Update.Text)
            {
                // A new record gets a new grid row and a place in the cached list. The button then
                // switches to Update and the code is locked, so the next save finds this same
                // record by its code.
                case "Save":
                    FACILITIES thisFacility = new FACILITIES();
                    setFacilityClass(thisFacility);

                    fh.saveFacility(thisFacility);
                    fg_Facilities.Rows.Add();
                    fg_Facilities.Rows[fg_Facilities.Rows.Count - 1]["Code"] = thisFacility.fcode.Get();
                    fg_Facilities.Rows[fg_Facilities.Rows.Count - 1]["Name"] = thisFacility.fname.Get();
                    fg_Facilities.Rows[fg_Facilities.Rows.Count - 1]["Type"] = thisFacility.ftype.ToString();

                    facilityList.Add(thisFacility);
                    fg_Facilities.Refresh();

                    lbl_gbFeedback.Text = "Facility Saved!";
                    btn_Save_Update.Text = "Update";
                    tb_code.Enabled = false;
                    lbl_gbFeedback.ForeColor = Color.DarkGreen;
                    gbFacilityChanged = false;
                    lbl_gbFeedback.Visible = true;
                    break;

                // Finds the cached facility by the locked code, copies the fields onto it and
                // marks it for update before saving.
                case "Update":
                    thisFacility = facilityList.Find(f => f.fcode.Get() == tb_code.Text);
                    setFacilityClass(thisFacility);
                    thisFacility.status = eStatus.UPDATE;

                    fh.saveFacility(thisFacility);
                    lbl_gbFeedback.Text = "Comment Updated!";
                    lbl_gbFeedback.ForeColor = Color.DarkGreen;
                    gbFacilityChanged = false;
                    lbl_gbFeedback.Visible = true;
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// MouseRow and MouseCol are -1 outside the cells; row 0 is the header and column 0 is
        /// hidden. The checks therefore accept only data rows 1 to Count-1 and visible columns.
        /// </summary>
        private void fg_Facilities_MouseUp(object sender, MouseEventArgs e)
        {
            int mouseRowIndex = fg_Facilities.MouseRow;
            int mouseColumnIndex = fg_Facilities.MouseCol;

            // dont do anything if the user clicked someplace that is not a cell of data
            if (mouseRowIndex < 1 || mouseRowIndex > fg_Facilities.Rows.Count - 1 || mouseColumnIndex < 1) return;

            // check to see if there are changed on the current selection first
            checkOnChange();

            // if a different row was selected - set the style back to not selected
            if (lastRowSelected != -1)
                fg_Facilities.Rows[lastRowSelected].Style = csNotSelected;
            lastRowSelected = mouseRowIndex;

            Row thisRow = fg_Facilities.Rows[mouseRowIndex];
            thisRow.Style = csSelected;
            gb_Facility.Text = string.Format("Editing {0}", fg_Facilities.Rows[mouseRowIndex]["Name"].ToString());
            populateGBFacility(thisRow);

            tb_code.Enabled = false;
            tb_name.Focus();
            gb_Facility.Visible = true;
            // Loading the fields raises TextChanged events that set the flag, so it is cleared
            // once everything is loaded.
            gbFacilityChanged = false;
        }

        /// <summary>
        /// Matches the grid row to the cached facility by its Code cell and copies every field into
        /// the group box. Each text assignment fires the change handlers, which is why the button
        /// is disabled and the flag cleared at the end.
        /// </summary>
        private void populateGBFacility(Row fgRow)
        {
            tb_code.Text = fgRow["Code"].ToString();
            FACILITIES thisFacility = facilityList.Find(f => f.fcode.Get() == fgRow["Code"].ToString());
            tb_code.Text = thisFacility.fcode.Get();
            tb_name.Text = thisFacility.fname.Get();
            tb_addr1.Text = thisFacility.faddr1.Get();
            tb_addr2.Text = thisFacility.faddr2.Get();
            tb_City.Text = thisFacility.fcity.Get();
            tb_State.Text = thisFacility.fstate.Get();
            tb_Zip.Text = thisFacility.fzip.Get();
            tb_Phone.Text = thisFacility.fphone.Get();
            tb_Fax.Text = thisFacility.ffax.Get();
            tb_Email.Text = thisFacility.femail.Get();
            tb_MedDir.Text = thisFacility.fmedicaldir.Get();
            tb_LabDir.Text = thisFacility.flabdirector.Get();
            // Reverses the cast in setFacilityClass, so it relies on the same index-to-enum-value
            // alignment as the combo fill.
            cb_FacilityType.SelectedIndex = Convert.ToInt32(thisFacility.ftype);
            tb_DirTitle.Text = thisFacility.fdirectortitle.Get();
            tb_DirLastName.Text = thisFacility.fdirlastname.Get();
            tb_DirFirstNme.Text = thisFacility.fdirfirstname.Get();
            tb_DirInitial.Text = thisFacility.fdirinitial.Get();
            tb_Mne.Text = thisFacility.fmnemonic.Get();
            tb_CLIA.Text = thisFacility.fclianumber.Get();
            lbl_gbFeedback.Visible = false;

            btn_Save_Update.Text = "Update";
            btn_Save_Update.Enabled = false;
            gbFacilityChanged = false;
        }

        /// <summary>
        /// Setting e.Cancel keeps focus in the code box while the entered code matches a stored
        /// facility.
        /// </summary>
        private void tb_Code_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // check to see if this Code has already been used
            lbl_gbFeedback.Visible = false;
            FACILITIES thisFacility = fh.readFacility(tb_code.Text);
            if (thisFacility != null)
            {
                lbl_gbFeedback.Text = "The Code you entered already exists, try another";
                lbl_gbFeedback.ForeColor = Color.Red;
                lbl_gbFeedback.Font = new Font(lbl_gbFeedback.Font, FontStyle.Bold);
                lbl_gbFeedback.Visible = true;
                e.Cancel = true;
            }

            // This enabling condition is repeated in the change handlers below.
            if (tb_code.Text != string.Empty && tb_name.Text != string.Empty && cb_FacilityType.SelectedIndex != -1)
            {
                btn_Save_Update.Enabled = true;
            }
        }

        private void cb_Type_SelectedIndexChanged(object sender, EventArgs e)
        {
            gbFacilityChanged = true;
            if (tb_code.Text != string.Empty && tb_name.Text != string.Empty && cb_FacilityType.SelectedIndex != -1)
            {
                btn_Save_Update.Enabled = true;
            }
        }

        private void tb_Code_TextChanged(object sender, EventArgs e)
        {
            gbFacilityChanged = true;
        }

        /// <summary>
        /// Shared by the address, contact and director text boxes. The director name, title,
        /// mnemonic and CLIA boxes have no handler, so editing only those does not enable saving.
        /// </summary>
        private void any_TextChanges(object sender, EventArgs e)
        {
            gbFacilityChanged = true;
            if (tb_code.Text != string.Empty && tb_name.Text != string.Empty && cb_FacilityType.SelectedIndex != -1)
            {
                btn_Save_Update.Enabled = true;
            }
        }
        /// <summary>
        /// Answering Yes saves through the button handler, so nothing is saved if the button is
        /// still disabled.
        /// </summary>
        private void checkOnChange()
        {
            if (gbFacilityChanged == false) return;
            if (MessageBox.Show("Your Changes have not been saved,Save them now?", "Warning", MessageBoxButtons.YesNo) == DialogResult.Yes)
                btn_Save_Update_Click(this, EventArgs.Empty);
        }

        #endregion
        #region Worker Helpers
        /// <summary>
        /// The exact type test skips subclasses of TextBox and ComboBox. Clearing raises change
        /// events, so the flag is reset afterwards.
        /// </summary>
        private void gbFacilityClear()
        {
            foreach (Control c in gb_Facility.Controls)
            {
                if (c.GetType() == typeof(TextBox)) c.Text = string.Empty;
                if (c.GetType() == typeof(ComboBox))
                {
                    ComboBox cb = (ComboBox)c;
                    cb.SelectedIndex = -1;
                    cb.Refresh();
                }
            }
            gbFacilityChanged = false;
        }

        /// <summary>
        /// Copies every field from the group box onto the given record. The obs flag is always set
        /// to false, and the type comes from the combo index, which the enable checks require to be
        /// set.
        /// </summary>
        private void setFacilityClass(FACILITIES thisFacility)
        {
            thisFacility.fcode.Set(tb_code.Text);
            thisFacility.fname.Set(tb_name.Text);
            thisFacility.faddr1.Set(tb_addr1.Text);
            thisFacility.faddr2.Set(tb_addr2.Text);
            thisFacility.fcity.Set(tb_City.Text);
            thisFacility.fstate.Set(tb_State.Text);
            thisFacility.fzip.Set(tb_Zip.Text);
            thisFacility.fphone.Set(tb_Phone.Text);
            thisFacility.ffax.Set(tb_Fax.Text);
            thisFacility.femail.Set(tb_Email.Text);
            thisFacility.fmedicaldir.Set(tb_MedDir.Text);
            thisFacility.flabdirector.Set(tb_LabDir.Text);
            thisFacility.fobs.Set(false);
            thisFacility.fmnemonic.Set(tb_Mne.Text);
            thisFacility.fdirectortitle.Set(tb_DirTitle.Text);
            thisFacility.fdirlastname.Set(tb_DirLastName.Text);
            thisFacility.fdirfirstname.Set(tb_DirFirstNme.Text);
            thisFacility.fdirinitial.Set(tb_DirInitial.Text);
            thisFacility.fclianumber.Set(tb_CLIA.Text);
            thisFacility.ftype = (FacilityTypes)cb_FacilityType.SelectedIndex;

        }

        #endregion
        #region Help Functions
        /// <summary>
        /// Opens the help page through the shell association for its file type. Only a
        /// Win32Exception with that one error code shows a message; other Win32Exceptions are
        /// ignored, and any other exception shows its message.
        /// </summary>
        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string helpPage = string.Format("{0}\\Help\\Utilities\\Facilities.html", globalData.programDataPath);
            try
            {
                System.Diagnostics.Process.Start(helpPage);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (System.Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }





        /// <summary>
        /// F10 forwards to the save handler, which checks the button's Enabled state and text.
        /// </summary>
        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            btn_Save_Update_Click(sender, e);
        }

        #endregion

    }
}
