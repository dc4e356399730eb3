/*
 * Lists race/species records from RaceHelper in a flex grid and edits one at a time in the
 * gb_editor group box. InitControl must run before anything else: it creates the two row styles
 * and the helper, then setupRace reads the table and binds it to the grid. Entering a grid row
 * highlights it, stores its index in lastSelected and fills the editor, while Add New empties the
 * editor and sets newrace. Save and Delete each build a RACE record, give it to saveRace and then
 * reload the whole grid. The initialize flag keeps EnterCell quiet while the grid is rebound, and
 * mDirty decides whether isDirty asks before leaving.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonLib;
using xLabShared;
using xLab.Enums;

namespace xLab
{
    public partial class cRace : UserControl, IControlInit
    {
        private xLogger logger = xLogger.Instance;
        private GlobalData globalData = GlobalData.Instance;
        private DataTable dtRace;
        private RaceHelper rh;
        /// <summary>
        /// Created once in InitControl; a row is shown with csSelected only while it is
        /// lastSelected, and is set back to csNotSelected when the selection moves or is cleared.
        /// </summary>
        private CellStyle csSelected, csNotSelected;
        /// <summary>
        /// True from Add New until a save succeeds or another row is entered; while it is true,
        /// Save creates a record instead of modifying the one at lastSelected.
        /// </summary>
        private bool newrace = false;
        /// <summary>
        /// Set only by _TextChanged, and cleared after InitControl, a row selection, Add New, Save
        /// and Clear.
        /// </summary>
        private bool mDirty = false;
        private bool initialize;
        /// <summary>
        /// Grid row index of the highlighted record, or -1 when none; Delete needs it, and so does
        /// Save unless newrace is set.
        /// </summary>
        private int lastSelected = -1;
        
        public cRace()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            MenuColors.SetScreenToolStrip(menuStrip1);

            BackColor = Color.Transparent;
            csSelected = fg_Race.Styles.Add("Selected");
            csSelected.BackColor = Color.Blue;
            csSelected.ForeColor = Color.White;
            csSelected.Font = new Font(Font, FontStyle.Bold);
            csNotSelected = fg_Race.Styles.Add("NotSelected");
            csNotSelected.BackColor = Color.White;
            csNotSelected.ForeColor = Color.Black;
            csNotSelected.Font = new Font(Font, FontStyle.Bold);

            rh = new RaceHelper();
            setupRace();
            gb_editor.Visible = false;
            mDirty = false;
        }

        /// <summary>
        /// Returns true when the caller should stay on this screen: Cancel gives true, No gives
        /// false, and Yes saves first and then gives false, as does any other dialog result.
        /// </summary>
        public bool isDirty()
        {
            if (!mDirty)
                return false;

            MsgBoxExit msgbox = new MsgBoxExit();
            msgbox.ShowDialog();
            switch (msgbox.DialogResult)
            {
                case DialogResult.Cancel: return true;
                case DialogResult.No:     return false;
                case DialogResult.Yes:
                    {
                        // Save_Click applies its own guard here, so nothing is written if there is
                        // no new record and no selected row.
                        Save_Click(this, EventArgs.Empty);
                        break;
                    }
            }
            return false;
        }

        private void setupRace()
        {
            // Rebinding the grid can fire EnterCell; the flag stops that from refilling the editor
            // or moving the highlight.
            initialize = true;
            // The program's race lists (Order Entry, the Web Portal's copy) follow the table.
            xLab.Common.RaceSpeciesModel.ReadPersistent();
            // The grid is rebound only when readRaces reports success; otherwise it keeps showing
            // the earlier table.
            if (rh.readRaces(out dtRace))
            {
                setupfg();
            }
            initialize = false;
        }

        private void setupfg()
        {
            fg_Race.AutoResize = true;
            fg_Race.DataSource = dtRace;
            // The key column stays in the bound table, so Delete and Save can still read sr_idx
            // from a row.
            fg_Race.Cols["sr_idx"].Visible = false;     // hide the main PK 
            fg_Race.AllowEditing = false;
            fg_Race.EnterCell += new EventHandler(fg_Race_EnterCell);            
        }
       
        private void fg_Race_EnterCell(object sender, EventArgs e)
        {            
            // Row numbers below 1 are the grid's fixed header row or no row at all, so neither can
            // be edited.
            if (fg_Race.Row < 1 || initialize) 
                return;

            if (lastSelected != -1)
            {
                fg_Race.Rows[lastSelected].Style = csNotSelected;
            }

            lastSelected = fg_Race.Row;
            fg_Race.Rows[lastSelected].Style = csSelected;
            populateEditor(fg_Race.Row);
            // Choosing an existing row cancels any new record in progress and discards unsaved
            // edits.
            newrace = false;
            mDirty = false;
        }

        private void populateEditor(int nRow)
        {
            tb_Code.Text = fg_Race.Rows[nRow]["Code"].ToString();
            tb_Description.Text = fg_Race.Rows[nRow]["Description"].ToString();
            gb_editor.Text = String.Format("Editing {0}", tb_Description.Text);
            gb_editor.Visible = true;
            tb_Code.Focus();
        }

        /// <summary>
        /// Covers rows deleted in the grid itself (AllowDelete is on); cancelling the event keeps a
        /// referenced record.
        /// </summary>
        private void fg_Race_BeforeDeleteRow(object sender, RowColEventArgs e)
        {
            lbl_Feedback.Visible = false;
            if (rh.isUsed(Convert.ToInt32(fg_Race.Rows[e.Row]["sr_idx"])))
            {
                lbl_Feedback.Text = "You cannot delete this Race/Species as it is currently referenced";
                lbl_Feedback.Visible = true;
                e.Cancel = true;
                return;
            }
        }

        private void _TextChanged(object sender, EventArgs e)
        {
            mDirty = true;
        }

        private void Delete_Click(object sender, EventArgs e)
        {
            lbl_Feedback.Visible = false;
            if (lastSelected == -1)
                return;
            // Same usage check as the grid delete, so a record in use is never sent for deletion.
            if (rh.isUsed(Convert.ToInt32(fg_Race.Rows[lastSelected]["sr_idx"])))
            {
                lbl_Feedback.Text = "You cannot delete this Race/Species as it is currently referenced by a Patient or Range";
                lbl_Feedback.Visible = true;
                return;
            }
            
            // A delete needs only the key and the eDelete status; code and description are not
            // set.
            RACE r = new RACE();
            r.sr_idx.Set( fg_Race.Rows[lastSelected]["sr_idx"]);
            r.status = eStatus.eDelete;
            if (!rh.saveRace(r))
            {
                lbl_Feedback.Text = String.Format("Error deletiing {0}", tb_Description.Text);
                lbl_Feedback.Visible = true;
            }
            // The selection is reset even when the delete fails, because setupRace rebuilds the
            // grid rows.
            lastSelected = -1;
            gb_editor.Visible = false;
            setupRace();
        }

        private void AddNew_Click(object sender, EventArgs e)
        {
            newrace = true;
            // Removes the highlight so that no grid row looks selected while a new record is being
            // typed.
            if (lastSelected != -1)
            {
                fg_Race.Rows[lastSelected].Style = csNotSelected;
                lastSelected = -1;
            }
            tb_Code.Text = string.Empty;
            tb_Description.Text = string.Empty;
            gb_editor.Text = "Creating New Race/Species";
            gb_editor.Visible = true;
            tb_Code.Focus();
            mDirty = false;
        }

        /// <summary>
        /// For a new record, any code that already exists is rejected. When editing, the row's own
        /// code is accepted. Example: editing a row with code "W" and typing "B" when "B" exists
        /// puts "W" back, shows the message and keeps focus in the box.
        /// </summary>
        private void tb_Code_Validating(object sender, CancelEventArgs e)
        {
            lbl_Feedback.Visible = false;
            if(newrace)
            {
                if (rh.codeExists(tb_Code.Text))
                {
                    lbl_Feedback.Text = String.Format("Entered Code: {0} is already in use, Enter a different Code", tb_Code.Text);
                    lbl_Feedback.Visible = true;
                    e.Cancel = true;
                    return;
                }
            }
            else if (lastSelected != -1)
            {
                if ((tb_Code.Text != fg_Race.Rows[lastSelected]["Code"].ToString()) && (rh.codeExists(tb_Code.Text)))
                {
                    lbl_Feedback.Text = String.Format("Entered Code: {0} is already in use, Enter a different Code", tb_Code.Text);
                    tb_Code.Text = fg_Race.Rows[lastSelected]["Code"].ToString();
                    lbl_Feedback.Visible = true;

                    e.Cancel = true;
                }
            }
        }

        private void Save_Click(object sender, EventArgs e)
        {
            lbl_Feedback.Visible = false;
            if (!newrace && lastSelected == -1)
                return;
            RACE a = new RACE();
            a.sr_code.Set( tb_Code.Text);
            a.sr_desc.Set( tb_Description.Text);
            // Every record saved from this screen gets RaceType.EveryThing.
            a.sr_type = RaceType.EveryThing;
            // A new record keeps RACE's default status and key, and only code, description and
            // type are set.
            if (!newrace)
            {                
                a.status = eStatus.eModify;
                a.sr_idx.Set( fg_Race.Rows[lastSelected]["sr_idx"]);
            }
            // On failure newrace stays as it was, so the next Save tries the same create again.
            if (!rh.saveRace(a))
            {
                lbl_Feedback.Text = String.Format("Error saving or updating {0}", tb_Description.Text);
                lbl_Feedback.Visible = true;
            }
            else
            {
                newrace = false;
            }
            // The grid is reloaded and mDirty cleared whether or not the save succeeded.
            setupRace();
            mDirty = false;
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help page sits under the program data path, and Process.Start opens it with the
            // shell's handler for .html files.
            string helpfile = String.Format("{0}\\Help\\Utilities\\Race.html", globalData.programDataPath);
            try
            {
                System.Diagnostics.Process.Start(helpfile);
            }
            catch (System.ComponentModel.Win32Exception noBrowser)
            {
                // Of the Win32 errors, only this error code shows a message; other Win32 errors
                // are ignored here.
                if (noBrowser.ErrorCode == -2147467259)
                    MessageBox.Show(noBrowser.Message);
            }
            catch (System.Exception other)
            {
                MessageBox.Show(other.Message);
            }
        }

        private void hL7FileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dImportRace dlg = new dImportRace();
            // The grid is reloaded only when the import dialog reports success.
            dlg.FileType = "LabPak";
            dlg.ShowDialog();
            if (dlg.success)
            {
                setupRace();
            }
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (lastSelected != -1)
            {
                fg_Race.Rows[lastSelected].Style = csNotSelected;
            }
            lastSelected = -1;
            gb_editor.Visible = false;
            mDirty = false;
        }
    }
}
