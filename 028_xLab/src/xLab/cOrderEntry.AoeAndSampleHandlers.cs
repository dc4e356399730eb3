/*
 * Builds the reference lab's order-entry questions and handles tab changes, sample collection
 * state, accession checks, comment lookup, medication edits and field highlighting in the
 * order-entry control. The handlers share the form's current patient, visit and sample (m_Patient,
 * m_Visit, m_Sample) along with thisState, which holds the lookup intention. The flags initialize,
 * sampleInitialize and ckboxskip make change handlers return early while controls are being filled
 * or a checkbox is being set by code. Ticking or clearing the Collected box calls
 * UpdateSampleStatus, which moves status codes between "O" and "C" across cups, tests, results,
 * orders and the sample. Records that were Represented become Modified, so a later save writes
 * them.
 */
using System;
using System.Linq;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using CommonControls;
using CommonLib;
using prineTia.Framework;
using DevComponents.DotNetBar.Controls;
using eStatus = xLab.Enums.eStatus;
using xLab.Enums;
using xLab.Common;
using xLabShared;
using xWidgets;
using Utilities = CommonLib.Utilities;

namespace xLab
{
    public partial class cOrderEntry : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Rebuilds flp_Top with one label and one input for each question of the current reference
        /// lab. Free text and numeric questions get a TextBox, and combo box questions get a
        /// ComboBox. Each input is named by the question's aoe_idx, and its panel is named "flp"
        /// plus aoe_idx, so answers can be found again by name. When the lab has questions,
        /// m_Sample must be set, because every handled question looks up m_Sample.SampleAoe.
        /// </summary>
        private void PopulateAOE()
        {
            // With no reference lab the method returns before the clear, so any question controls
            // already in flp_Top stay on screen.
            if (m_ReferenceLab == null)
                return;

            // Clearing first stops question rows from piling up when the method runs again for
            // another sample or lab.
            this.flp_Top.Controls.Clear();

            foreach (var itm in m_ReferenceLab.Aoe)
            {
                // Question types other than the three handled below reach the default case and get
                // no control.
                switch (itm.type)
                {
                    case eRefLabAoeType.Free_Text:

                        var flp_FT = new FlowLayoutPanel();
                        // For example, aoe_idx 7 gives a panel named "flp7" and a TextBox named
                        // "7".
                        flp_FT.Name = "flp" + itm.aoe_idx.ToString();

                        var lbl_FT = new Label();
                        lbl_FT.Text = itm.question;
                        // Both branches make the label bold, so colour is the only thing that
                        // marks a question as required: red when required, black when not.
                        if (itm.required == true)
                        {
                            lbl_FT.ForeColor = Color.Red;
                            lbl_FT.Font = new Font(lbl_FT.Font, System.Drawing.FontStyle.Bold);
                        }
                        else
                        {
                            lbl_FT.ForeColor = Color.Black;
                            lbl_FT.Font = new Font(lbl_FT.Font, System.Drawing.FontStyle.Bold);
                        }

                        var org_FT = new TextBox();
                        org_FT.Name = itm.aoe_idx.ToString();
                        org_FT.MaxLength = 40;

                        flp_FT.Controls.Add(lbl_FT);
                        flp_FT.Controls.Add(org_FT);

                        flp_Top.Controls.Add(flp_FT);

                        //now link this question up to the sample if it is there
                        var FT_SampleAoe = m_Sample.SampleAoe.Find(a => a.reflabaoe_id == itm.aoe_idx);
                        // An answer already stored on the sample takes priority over the
                        // question's default. The answer is marked Modified so the save writes it
                        // back even if the user leaves it unchanged.
                        if (FT_SampleAoe != null)
                        {
                            org_FT.Text = FT_SampleAoe.value;
                            FT_SampleAoe.Status = eStatus.Modified;
                        }
                        else
                        {
                            // A default that is empty or only whitespace is ignored, and the box
                            // stays blank.
                            if (string.IsNullOrWhiteSpace(itm.defaultvalue)==false)
                            {
                                org_FT.Text = itm.defaultvalue;
                            }
                        }

                        break;
                    case eRefLabAoeType.Combo_Box:

                        FlowLayoutPanel flp_C = new FlowLayoutPanel();
                        flp_C.Name = "flp" + itm.aoe_idx.ToString();

                        var lbl_C = new Label();
                        lbl_C.Text = itm.question;
                        if (itm.required == true)
                        {
                            lbl_C.ForeColor = Color.Red;
                            lbl_C.Font = new Font(lbl_C.Font, System.Drawing.FontStyle.Bold);
                        }
                        else
                        {
                            lbl_C.ForeColor = Color.Black;
                            lbl_C.Font = new Font(lbl_C.Font, System.Drawing.FontStyle.Bold);
                        }

                        flp_C.Controls.Add(lbl_C);

                        var org_C = new ComboBox();
                        org_C.Name = itm.aoe_idx.ToString();

                        // A placeholder with the key "Select" and an empty value sits at index 0,
                        // so an unanswered question shows "Select" and yields an empty value.
                        var sel = new RefLabCbDto();
                        sel.key = "Select";
                        sel.value = string.Empty; 
                        org_C.Items.Add(sel);

                        foreach (var cb in itm.Cb)
                        {                            
                            org_C.Items.Add(cb);
                        }

                        // The list shows each item's key and reports its value as the selected
                        // value.
                        org_C.DisplayMember = "key";
                        org_C.ValueMember = "value";
                        org_C.SelectedIndex = 0;

                        flp_C.Controls.Add(org_C);

                        flp_Top.Controls.Add(flp_C);

                        //now link this question up to the sample if it is there

                        var C_SampleAoe = m_Sample.SampleAoe.Find(a => a.reflabaoe_id == itm.aoe_idx);
                        // Combo box questions do not use defaultvalue; without a stored answer
                        // they stay on the "Select" placeholder.
                        if (C_SampleAoe != null)
                        {
                            // The stored answer is compared with each item's key, which is the
                            // displayed text, not with its value.
                            org_C.SelectedIndex = org_C.Items.IndexOf<RefLabCbDto>( baa => baa.key == C_SampleAoe.value);
                            C_SampleAoe.Status = eStatus.Modified;
                        }

                        break;
                    // Numeric questions get the same plain 40-character TextBox as free text, and
                    // nothing here checks that the input is a number.
                    case eRefLabAoeType.Numeric:
                        FlowLayoutPanel flp_N = new FlowLayoutPanel();
                        flp_N.Name = "flp" + itm.aoe_idx.ToString();

                        var lbl_N = new Label();
                        lbl_N.Text = itm.question;
                        if (itm.required == true)
                        {
                            lbl_N.ForeColor = Color.Red;
                            lbl_N.Font = new Font(lbl_N.Font, System.Drawing.FontStyle.Bold);
                        }
                        else
                        {
                            lbl_N.ForeColor = Color.Black;
                            lbl_N.Font = new Font(lbl_N.Font, System.Drawing.FontStyle.Bold);
                        }

                        flp_N.Controls.Add(lbl_N);

                        var org_N = new TextBox();
                        org_N.Name = itm.aoe_idx.ToString();
                        org_N.MaxLength = 40;

                        flp_N.Controls.Add(org_N);

                        flp_Top.Controls.Add(flp_N);

                        //now link this question up to the sample if it is there
                        var N_SampleAoe = m_Sample.SampleAoe.Find(a => a.reflabaoe_id == itm.aoe_idx);
                        if (N_SampleAoe != null)
                        {
                            org_N.Text = N_SampleAoe.value;
                            N_SampleAoe.Status = eStatus.Modified;
                        }
                        else
                        {
                            if (string.IsNullOrWhiteSpace(itm.defaultvalue)==false)
                            {
                                org_N.Text = itm.defaultvalue;
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        private void tb_DG1_P1_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void fg_icd_EnterCell(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Guards tab changes. Leaving the demographics tab first checks the patient group against
        /// the facility's PATIENT required-field defaults and cancels the change if that check
        /// fails. If there is no sample yet, the user must confirm adding one or the change is
        /// cancelled. Moving to the insurance or sample tab may then ask for a visit or accession,
        /// or create them, depending on thisState.
        /// </summary>
        private void tabContol_OrderEntry_Selecting(object sender, TabControlCancelEventArgs e)
        {
            if (m_CurrentTab == this.tabPage_Demographics && e.TabPage != this.tabPage_Demographics )
            {
                if (!validateRequired(this.gb_Patient, xLab.Common.DefaultsModel.FromGroup("PATIENT", xLab.Common.QSCommonEnv.Facility.Value, false)) )
                {
                    e.Cancel = true;
                    lbl_ErrorFeedback.Text = "Please check for Errors";
                    lbl_ErrorFeedback.ForeColor = Color.DarkRed;
                    lbl_ErrorFeedback.Visible = true;
                    return;
                }
                if (this.m_Sample == null)
                {
                    DialogResult yon = MessageBox.Show("Do you really want to add a new sample to this patient?",
                                                        "Warning", MessageBoxButtons.YesNo);
                    if (yon == DialogResult.Yes)
                    {
                        // With initialize set to true, the sex, collected-date and species
                        // handlers return at once, so filling controls during addSample does not
                        // raise their change flags.
                        initialize = true;
                        this.addSample();
                        initialize = false;
                    }
                    else
                    {                        
                        e.Cancel = true;
                        return;
                    }
                }
            }
            // In EditDemographics the user must pick a visit or the change is cancelled. A new
            // patient gets a visit created the first time the tab is reached. NewSample and any
            // other intention leave the visit alone.
            if (e.TabPage == this.tabPage_Insurance)
            {
                switch (thisState)
                {
                    case PSLookupIntention.EditDemographics:
                        if (!this.selectVisit("Select Visit"))
                        {
                            e.Cancel = true;
                            break;
                        }
                        m_CurrentTab = this.tabPage_Insurance;
                        break;
                    case PSLookupIntention.NewPatient:
                        if (this.m_Visit == null)
                        {
                            this.m_Visit = VisitModel.AddNewVisit(this.m_Patient);
                            initializeVisitControls();
							setVisitClass();
                        }
                        m_CurrentTab = this.tabPage_Insurance;
                        break;
                    case PSLookupIntention.NewSample:
                        break;
                    default:
                        break;
                }
            }
            // In EditDemographics a visit and then an accession must both be chosen, and backing
            // out of either cancels the change. NewPatient creates any missing visit and sample
            // and sets newSample, which turns on the accession uniqueness check and skips the
            // database checks when Collected is cleared. NewVisit creates only the sample, using
            // the visit already held in m_Visit.
            if (e.TabPage == this.tab_Sample)
            {
                switch (thisState)
                {
                    case PSLookupIntention.EditDemographics:
                        if (!this.selectVisit("Select Visit"))
                        {
                            e.Cancel = true;
                            break;
                        }
                        if (!this.selectSample("Select Accession"))
                        {
                            e.Cancel = true;
                            break;
                        }
                        m_CurrentTab = this.tab_Sample;
                        break;
                    case PSLookupIntention.NewPatient:
                        if (this.m_Visit == null)
                        {
                            this.m_Visit = VisitModel.AddNewVisit(this.m_Patient);
                            initializeVisitControls();
							setVisitClass();
                        }
                        if (this.m_Sample == null)
                        {
                            this.m_Sample = SampleModel.AddNewSample(this.m_Visit);
                            initializeSampleControls();
							setSampleClass();
                        }
                        newSample = true;
                        m_CurrentTab = this.tab_Sample;
                        break;
                    case PSLookupIntention.NewVisit:
                        if (this.m_Sample == null)
                        {
                            this.m_Sample = SampleModel.AddNewSample(this.m_Visit);
                            initializeSampleControls();
							setSampleClass();
                        }
                        m_CurrentTab = this.tab_Sample;
                        break;
                    default:
                        break;
                }
            }
            // Records the tab being moved to, unless the change was cancelled.
            if (!e.Cancel)
                m_CurrentTab = e.TabPage;
        }

        /// <summary>
        /// The selected text of cb_NumLabels sets how many times doLabels runs: "Auto" once, "2
        /// Sets" twice, "3 Sets" three times. Any other text prints nothing.
        /// </summary>
        private void btn_LabelPrint_Click(object sender, EventArgs e)
        {
            switch (this.cb_NumLabels.SelectedItem.ToString())
            {
                case "Auto":
                    this.doLabels();
                    break;
                case "2 Sets":
                    this.doLabels();
                    this.doLabels();
                    break;
                case "3 Sets":
                    this.doLabels();
                    this.doLabels();
                    this.doLabels();
                    break;
                default:
                    break;
            }
        }

        private void helpF1ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help page path is built under programDataPath, and Process.Start opens it with
            // the shell's program for that file type.
            string topicPath = String.Format(@"{0}\Help\Patients\CompOE.html", xLab.Common.QSCommonEnv.programDataPath);
            try
            {
                System.Diagnostics.Process.Start(topicPath);
            }
            catch (System.ComponentModel.Win32Exception we)
            {
                // Only a Win32Exception with this error code is reported. Any other Win32Exception
                // ends the handler without a message, while other exception types show their
                // message.
                if (we.ErrorCode == -2147467259)
                {
                    MessageBox.Show(we.Message);
                }
            }
            catch ( Exception ex)
            {
                MessageBox.Show(ex.Message);
            }

        }

        private void rtb_SampleComments_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// While the pointer is over the comment box, the sample group grows to 320 pixels and the
        /// box to 653 by 300. Both are brought to the front so they draw over the neighbouring
        /// controls.
        /// </summary>
        private void rtb_SampleComments_MouseEnter(object sender, EventArgs e)
        {
            this.gb_Sample.Height = 320;
            this.rtb_SampleComments.Size = new System.Drawing.Size(653,300);
            this.gb_Sample.BringToFront();
            this.rtb_SampleComments.BringToFront();
        }

        private void rtb_SampleComments_MouseLeave(object sender, EventArgs e)
        {
            // These are the collapsed sizes, undoing the enlargement made when the pointer
            // entered.
            this.gb_Sample.Height = 183;
            this.rtb_SampleComments.Size = new System.Drawing.Size(653, 26);
        }

        /// <summary>
        /// F3 opens the comment lookup, limited to the RL, PA and ALL comment types, and adds the
        /// chosen text to the sample comments.
        /// </summary>
        private void rtb_SampleComments_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.F3)
            {
                xLabShared.ABList<CommType> types = new xLabShared.ABList<CommType>();
                types.Add(CommType.RL);
                types.Add(CommType.PA);
                types.Add(CommType.ALL);
                dCommentLookup dcl = new dCommentLookup(types, "Select Patient Comments", this.rtb_comments);
                dcl.BringToFront();
                dcl.ShowDialog();
                if (dcl.returnValue != null)
                {
                    // With concat set, the text is joined directly: "abc" plus "def" gives
                    // "abcdef". Otherwise the new text goes on its own line, unless the box was
                    // empty, in which case it simply replaces the empty text.
                    if (dcl.concat == true)
                    {
                        this.rtb_SampleComments.Text = String.Format("{0}{1}", this.rtb_SampleComments.Text, dcl.returnValue);
                    }
                    else
                    {
                        if (this.rtb_SampleComments.Text == String.Empty)
                        {
                            this.rtb_SampleComments.Text = dcl.returnValue;
                        }
                        else
                        {
                            this.rtb_SampleComments.Text = String.Format("{0}{1}{2}", this.rtb_SampleComments.Text, Environment.NewLine, dcl.returnValue);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the Collected box is ticked but the date, time or collector is
        /// missing. All four error markers are cleared first so a fixed field loses its old marker.
        /// When the box is not ticked, nothing is checked and the result is false.
        /// </summary>
        private bool HasErrorCollected(SampleDto sample)
        {
            String errorMsg = String.Empty;
            bool retval = false;
            err.SetError(this.dtb_Collected, "");
            err.SetError(this.ttb_Collected, "");
            err.SetError(this.cbexg_CollectedBy, "");
            err.SetError(this.ckb_Collected, "");
            if (this.ckb_Collected.Checked == true)
            {
                if (!this.dtb_Collected.IsValid())
                {
                    err.SetError(this.dtb_Collected, "You must have a Collected Date");
                    retval = true;
                }
                if (!this.ttb_Collected.IsValid())
                {
                    err.SetError(this.ttb_Collected, "You must have a Collected Time");
                    retval = true;
                }
                // Here an index of -1 means no collector was chosen, so the entry at index 0
                // counts as a valid choice.
                if (this.cbexg_CollectedBy.SelectedIndex == -1)
                {
                    err.SetError(this.cbexg_CollectedBy, "You must have a Collected By");
                    retval = true;
                }
            }
            return retval;
        }

        /// <summary>
        /// Ticking Collected requires a valid date, time and collector, then moves open "O" records
        /// to collected "C". Clearing it is refused for a saved sample that has worklist cups or
        /// results with status S or V; otherwise "C" records move back to "O". Setting Checked in
        /// code fires this handler again, and ckboxskip is what stops that nested call in the
        /// ticked branch.
        /// </summary>
        private void ckb_Collected_CheckedChanged(object sender, EventArgs e)
        {
            String errorMsg = string.Empty;
            if (ckboxskip)
                return;

            if (sampleInitialize)
                return;

            if (ckb_Collected.Checked == true)
            {
                // ckboxskip is raised before the box may be unticked below, so that the nested
                // call returns at once instead of running this handler again.
                ckboxskip = true;
                if (!this.dtb_Collected.IsValid())
                {
                    errorMsg = "You cannot mark this sample as collected until you have entered a collection Date and Time";
                }
                if (!this.ttb_Collected.IsValid())
                {
                    errorMsg = "You cannot mark this sample as collected until you have entered a collection Date and Time";
                }
                // In this handler an index below 1 counts as no collector, so the entry at index 0
                // is refused here even though HasErrorCollected accepts it.
                if (this.cbexg_CollectedBy.SelectedIndex < 1)
                {
                    // When the date or time is also missing, the messages are joined, giving
                    // "...collection Date and Time and Collected by".
                    if (errorMsg == string.Empty)
                        errorMsg = "You cannot mark this sample as collected until you have entered a Collected By";
                    else
                        errorMsg = String.Format("{0} and Collected by", errorMsg);
                }
                if (errorMsg != string.Empty)
                {
                    MessageBox.Show(errorMsg, "Warning");
                    ckb_Collected.Checked = false;
                    ckboxskip = false;
                    return;
                }
                // Once the box is validly ticked, fPrintLabels is set if any order on the sample
                // is still New, so labels for it can be printed.
                UpdateSampleStatus("O", "C");

                foreach( OrderDto ord in this.m_Sample.SampleOrders)
                {
                    if (ord.Status == eStatus.New)
                    {
                        this.fPrintLabels = true;
                        break;
                    }
                }
                ckboxskip = false;
            }
            else
            {
                // A sample created in this session skips both database checks, since it has
                // nothing saved that could be on a worklist or hold results.
                if (this.newSample == false)
                {
                    if (this.ph.genericCountQuery("Select Count(*) From Cups where cup_sid = " + m_Sample.s_id) > 0)
                    {
                        errorMsg = "You cannot mark this sample as Not Collected.  There are currently Cups on a Worklist for this Sample";
                        MessageBox.Show(errorMsg, "Warning");
                        ckb_Collected.Checked = true;
                        ckboxskip = false;
                        return;
                    }
                    if (this.ph.genericCountQuery("Select Count(*) from results Where r_sid = " + m_Sample.s_id + " AND r_status IN ('S','V')") > 0)
                    {
                        errorMsg = "You cannot mark this sample as Not Collected.  There are results with values already in.";
                        MessageBox.Show(errorMsg, "Warning");
                        ckb_Collected.Checked = true;
                        ckboxskip = false;
                        return;
                    }
                }
                // Clearing the flag comes before the status change. In the ticked branch the
                // handler does not set s_collected itself.
                this.m_Sample.s_collected = false;
                UpdateSampleStatus("C", "O");
            }
        }

        /// <summary>
        /// Changes every status equal to fromStatus into toStatus, and marks each changed record
        /// that was Represented as Modified so it is saved. Records that are New or Deleted keep
        /// that state. A cup's tests and results are looked at only when the cup itself matched.
        /// Orders and the sample are checked whether or not any cup matched. For example, with cups
        /// at "O", "O" and "V", the call ("O","C") changes the first two cups and their children,
        /// and the "V" cup is left untouched.
        /// </summary>
        private void UpdateSampleStatus(String fromStatus, String toStatus )
        {
            foreach (CupDto cup in this.m_Sample.cuplist)
            {
                if (cup.cup_status == fromStatus)
                {
                    cup.cup_status = toStatus;
                    if (cup.Status == eStatus.Represented)
                    {
                        cup.Status = eStatus.Modified;
                    }

                    foreach (CtestsDto dctest in cup.ctlist)
                    {
                        if (dctest.ct_status == fromStatus)
                        {
                            dctest.ct_status = toStatus;
                            if (dctest.Status == eStatus.Represented)
                            {
                                dctest.Status = eStatus.Modified;
                            }
                        }
                    }
                    foreach (CresultsDto dres in cup.crlist)
                    {
                        // The test is on cr_rstatus, but both cr_status and cr_rstatus receive the
                        // new value.
                        if (dres.cr_rstatus == fromStatus)
                        {
                            dres.cr_status = toStatus;
                            dres.cr_rstatus = toStatus;
                            if (dres.Status == eStatus.Represented)
                            {
                                dres.Status = eStatus.Modified;
                            }
                        }
                        if (dres.resultdata.r_status == fromStatus)
                        {
                            dres.resultdata.r_status = toStatus;
                            if (dres.resultdata.Status == eStatus.Represented)
                            {
                                dres.resultdata.Status = eStatus.Modified;
                            }
                        }
                    }
                    // The sample-wide result list is walked once for each matching cup. After the
                    // first pass no result still holds fromStatus, so the later passes change
                    // nothing.
                    foreach (DResultDto res in this.m_Sample.resultList)
                    {
                        if (res.r_status == fromStatus)
                        {
                            res.r_status = toStatus;
                            if (res.Status == eStatus.Represented)
                            {
                                res.Status = eStatus.Modified;
                            }
                        }
                    }
                }
            }
            foreach (OrderDto ord in this.m_Sample.SampleOrders)
            {
                if (ord.o_status == fromStatus)
                {
                    ord.o_status = toStatus;
                    if (ord.Status == eStatus.Represented)
                    {
                        ord.Status = eStatus.Modified;
                    }
                }
            }
            foreach (xLab.Types.OrderDtoType ord in this.m_Sample.orders)
            {
                if (ord.o_status == fromStatus)
                {
                    ord.o_status = toStatus;
                    if (ord.Status == eStatus.Represented)
                    {
                        ord.Status = eStatus.Modified;
                    }
                }
            }
            if (this.m_Sample.s_status == fromStatus)
            {
                this.m_Sample.s_status = toStatus;
                if (this.m_Sample.Status == eStatus.Represented)
                {
                    this.m_Sample.Status = eStatus.Modified;
                }
            }
        }
        /// <summary>
        /// Copies the sample's collected flag to every container, and both the flag and the
        /// collection date and time to every cup. Containers receive only the flag.
        /// </summary>
        private void setDContainerCollect(SampleDto thisSample)
        {
            foreach (SampleContainerDto sc in thisSample.containerList)
            {
                sc.cont_collected = thisSample.s_collected;
            }
            foreach (CupDto cup in thisSample.cuplist)
            {
                cup.cup_collected = thisSample.s_collected;
                cup.cup_dtcollected = thisSample.s_dtcollected;
            }
        }

        /// <summary>
        /// Opens the import dialog set to the LabPak file type and reports a failure only when the
        /// dialog's success flag is not true.
        /// </summary>
        private void labPakDemographicsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dImportPatients dip = new dImportPatients();
            dip.FileType = "LabPak";
            dip.ShowDialog();
            if (dip.success == true)
            {
                return;
            }
            else
            {
                MessageBox.Show("There was a problem importing Patient Demographics");
            }
        }

        /// <summary>
        /// Opens the patient and sample lookup. If the last focused field was MRN, first name or
        /// last name, the search is prefilled from those fields. After the dialog, FromLookup and
        /// processIntention load whatever was chosen.
        /// </summary>
        private void LookUp_Click(object sender, EventArgs e)
        {
            if (this.lastControl != this.tb_MRN && this.lastControl != this.tb_Fname && this.lastControl != this.tb_Lname)
            {
                this.psl = new dPatientSampleLookup(String.Empty, String.Empty, String.Empty, xFindPatientType.every);
                this.psl.ShowDialog();
                if (this.psl != null)
                    FromLookup(psl);
                this.processIntention(psl);
            }
            else
            {
                this.psl = null;
                // An MRN takes priority unless it is empty or shows the "<AUTO>" placeholder.
                if (this.tb_MRN.Text != "<AUTO>" && this.tb_MRN.Text != String.Empty)
                {
                    this.psl = new dPatientSampleLookup(this.tb_MRN.Text, String.Empty, String.Empty, xFindPatientType.every);
                }
                else
                {
                    // With no usable MRN, the name search is "Last,First", for example "Smith" and
                    // "Ann" give "Smith,Ann". A first name with no last name falls through to a
                    // blank search.
                    if (this.psl == null && this.tb_Lname.Text != String.Empty)
                    {
                        String fullName = this.tb_Lname.Text;
                        if (this.tb_Fname.Text != String.Empty)
                        {
                            fullName = fullName + ',' + this.tb_Fname.Text;
                        }
                        this.psl = new dPatientSampleLookup(String.Empty, fullName, String.Empty, xFindPatientType.every);
                    }
                    else
                    {
                        if (this.psl == null)
                        {
                            this.psl = new dPatientSampleLookup(String.Empty, String.Empty, String.Empty, xFindPatientType.every);
                        }
                    }
                }
                this.psl.ShowDialog();
                if (this.psl != null)
                    FromLookup(psl);
                this.processIntention(psl);
            }
        }

        /// <summary>
        /// Clears the field's error marker and applies the selected-field colours, given as HTML
        /// colour strings. Physician and location combo boxes get the colours through their
        /// focus-highlight properties, and every other control gets them through BackColor and
        /// ForeColor. The type is compared exactly, so a subclass of these combo boxes takes the
        /// generic branch.
        /// </summary>
        private void fieldEnter(object sender, EventArgs e)
        {
            Control fld = (Control)sender;
            err.SetError(fld, "");
            if (fld.GetType() == typeof(xWidgets.PhysicianComboBoxEx))
            {
                ((PhysicianComboBoxEx)fld).FocusHighlightEnabled = true;
                ((PhysicianComboBoxEx)fld).FocusHighlightColor = ColorTranslator.FromHtml(this.selectedFieldBackColor);
                ((PhysicianComboBoxEx)fld).ForeColor = ColorTranslator.FromHtml(this.selectedFieldForeColor);
            }
            else
            {
                if (fld.GetType() == typeof(xWidgets.LocationComboBoxEx))
                {
                    ((LocationComboBoxEx)fld).FocusHighlightEnabled = true;
                    ((LocationComboBoxEx)fld).FocusHighlightColor = ColorTranslator.FromHtml(this.selectedFieldBackColor);
                    ((LocationComboBoxEx)fld).ForeColor = ColorTranslator.FromHtml(this.selectedFieldForeColor);
                }
                else
                {
                    fld.BackColor = ColorTranslator.FromHtml(this.selectedFieldBackColor);
                    fld.ForeColor = ColorTranslator.FromHtml(this.selectedFieldForeColor);
                }
            }
        }

        /// <summary>
        /// Every control goes back to black text on white whatever its type. The combo boxes'
        /// FocusHighlightEnabled setting is not turned off here.
        /// </summary>
        private void fieldLeave(object sender, EventArgs e)
        {
            Control fld = (Control)sender;
            fld.ForeColor = System.Drawing.Color.Black;
            fld.BackColor = System.Drawing.Color.White;
        }

        private void tb_gLastName_Enter(object sender, EventArgs e)
        {
            // The group title shows the copy shortcut hint only while the guarantor last name box
            // has focus; leaving it restores the plain title.
            this.gb_Guarantor.Text = "Guarantor Information (CTRL-C to copy from Patient)";
        }

        private void tb_gLastName_Leave(object sender, EventArgs e)
        {
            this.gb_Guarantor.Text = "Guarantor Information";
        }

        private void purgeSamplesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dPurge d = new dPurge();
            d.ShowDialog();
        }

        /// <summary>
        /// Setting e.Cancel keeps focus in the accession box until the value passes. For a new
        /// sample, any accession that already exists is refused and cleared. Unless the box shows
        /// "&lt;AUTO&gt;" in any letter case, disallowed characters are refused and the text is
        /// kept for correction. The number is then checked against unmatched samples, or else
        /// against other samples, leaving out the current sample's own s_id.
        /// </summary>
        private void tb_LabNo_Validating(object sender, CancelEventArgs e)
        {
            if (newSample == true)
            {
                if (SampleModel.AccnoExists(tb_LabNo.Text) == true)
                {
                    MessageBox.Show(tb_LabNo.Text + " Already exists, please enter an Accession not already in existance", "Warning");
                    e.Cancel = true;
                    this.tb_LabNo.Text = string.Empty;
                }
            }
            if (tb_LabNo.Text.ToUpper() != "<AUTO>")
            {
                if (Sanitize(this.tb_LabNo.Text) == true)
                {
                    MessageBox.Show(tb_LabNo.Text + " Contains characters that are not allowed", "Warning");
                    e.Cancel = true;
                }
                if (m_IsUnmatched == true)
                {
                    if (SampleModel.AccnoExists(tb_LabNo.Text, null, "U") == true)
                    {
                        MessageBox.Show(tb_LabNo.Text + " Already exists, please enter an Accession not already in existance", "Warning");
                        e.Cancel = true;
                        this.tb_LabNo.Text = string.Empty;
                        return;
                    }
                }
                else
                {
                    // Passing the current s_id lets a sample keep its own accession number without
                    // being reported as a duplicate. This branch needs m_Sample to be set.
                    if (SampleModel.AccnoExists(this.tb_LabNo.Text, this.m_Sample.s_id, null) == true)
                    {
                        MessageBox.Show(tb_LabNo.Text + " You cannot change to this Lab N0. It Already exists for another patient."
                                                    , "Warning");
                        e.Cancel = true;
                        this.tb_LabNo.Text = string.Empty;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the text contains a disallowed character, so true means the text is
        /// rejected. For example "AB#12" gives true, while "AB12" and an empty string give false.
        /// </summary>
        private bool Sanitize(string txt_)
        {
            return txt_.IndexOfAny(new char[] { '<', '>', '#', '%', '$', '@', '^', '|', '/', '\\' }) != -1;
        }

        private void mcb_Sex_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (initialize == true)
                return;
            if ( this.thisState == PSLookupIntention.NewPatient)
                return;

            // The flag is only ever raised here: choosing the stored sex again does not clear it.
            if (this.mcb_Sex.SelectedValue != null && this.m_Patient.pt_sex != this.mcb_Sex.SelectedValue.ToString())
            {
                this.sexChanged = true;
            }
        }

        /// <summary>
        /// Outside initialization and the new-patient, new-sample and edit-demographics states,
        /// compares the date and time boxes, parsed with the configured format, against the
        /// sample's stored collection time. Unlike the sex and species flags, collectedChanged goes
        /// back to false when the two match again.
        /// </summary>
        private void mtb_CollectedDate_TextChanged(object sender, EventArgs e)
        {
            if (initialize == true)
                return;
            if (this.thisState == PSLookupIntention.NewPatient ||
                this.thisState == PSLookupIntention.NewSample ||
                this.thisState == PSLookupIntention.EditDemographics ||
                this.thisState == PSLookupIntention.EditDemographicsWithVisit )
            {
                return;
            }
            String colDate = this.dtb_Collected.Text + " " + this.ttb_Collected.Text;
            DateTime? thisdate = colDate.ToDateTime(xLab.Common.QSCommonEnv.DateTimeFormat);
            if (thisdate != this.m_Sample.s_dtcollected)
            {
                this.collectedChanged = true;
            }
            else
            {
                this.collectedChanged = false;
            }
        }

        private void mcb_Species_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.initialize)
                return;
            if (this.thisState == PSLookupIntention.NewPatient)
                return;

            // The patient's stored species is compared with the sr_idx column of the row selected
            // in cbx_Species. The flag is raised on any difference and is never cleared here.
            int? speciesValue = this.m_Patient.pt_species;
            if (speciesValue != prineTia.Framework.DataRowExtensions.ToInt(this.cbx_Species.SelectedRow, "sr_idx"))
            {
                this.speciesChanged = true;
            }
        }

        private void gbSampleChanged(object sender, EventArgs e)
        {
        }

        private void btn_meds_icd_Click(object sender, EventArgs e)
        {
            // The button text records which panel is showing, so the check works only while the
            // text exactly matches "Show Medications".
            if (this.btn_meds_icd.Text == "Show Medications")
            {
                this.gb_icdTest.Visible = false;
                this.gb_Meds.Visible = true;
                this.btn_meds_icd.Text = "Show ICDs";
            }
            else
            {
                this.gb_Meds.Visible = false;
                this.gb_icdTest.Visible = true;
                this.btn_meds_icd.Text = "Show Medications";
            }
        }

        /// <summary>
        /// The selector starts from the sample's current medications and id. After it closes, the
        /// list is replaced by SelectedDrugs whatever way the dialog was closed, and then the
        /// display is refreshed.
        /// </summary>
        private void btn_AddMedication_Click(object sender, EventArgs e)
        {
            MedicationSelector ms = new MedicationSelector(this, this.m_Sample.SampleMedications, this.m_Sample.s_id);
            ms.ShowDialog();
            this.m_Sample.SampleMedications = ms.SelectedDrugs;
            updateLbMedications();
        }

        private void btn_ResinstateMedication_Click(object sender, EventArgs e)
        {
            // The sample medication is found by matching its sd_mid to the pmed_idx of the
            // selected grid row.
            SampleMedicationsDto sdd = this.m_Sample.SampleMedications.Find(
                                                            sd => sd.sd_mid == (int?)this.fg_Meds.Rows[this.selectedMedRow]["pmed_idx"]);
            if (sdd != null)
            {
                // A medication with no sd_idx goes back to New so the save inserts it. One with an
                // sd_idx goes back to Represented, so it is neither deleted nor rewritten.
                if (!sdd.sd_idx.HasValue)
                {
                    sdd.Status = eStatus.New;
                }
                else
                {
                    sdd.Status = eStatus.Represented;
                }
                this.fg_Meds.SetCellStyle(this.selectedMedRow, this.fg_Meds.Cols.IndexOf("medication"), this.csMedSelected);
            }
            // The buttons are switched even when no matching medication was found.
            this.btn_ResinstateMedication.Enabled = false;
            this.btn_RemoveMedication.Enabled = true;

        }

        private void btn_RemoveMedication_Click(object sender, EventArgs e)
        {
            // The medication stays in the list marked Deleted, so the save can remove it and the
            // Reinstate button can restore it.
            SampleMedicationsDto sdd = this.m_Sample.SampleMedications.Find(sd => sd.sd_mid == (int?)this.fg_Meds.Rows[this.selectedMedRow]["pmed_idx"] );
            if (sdd != null)
            {
                sdd.Status = eStatus.Deleted;
                this.fg_Meds.SetCellStyle(this.selectedMedRow, this.fg_Meds.Cols.IndexOf("medication"), this.csMedDeleted);
            }
            this.btn_RemoveMedication.Enabled = false;
        }
    }
}
