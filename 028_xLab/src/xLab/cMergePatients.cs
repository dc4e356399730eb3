/*
 * A three-step screen that merges one patient into another. The user finds the source patient by
 * MRN, then the destination, then confirms. The two finder controls and the merge group box share
 * one spot on the screen, and only the one that fits the current step is visible. That sequencing
 * makes sure sourcePatient is set before the destination is chosen and that both are set before
 * Merge can be clicked. A merge settles the placer MRN, moves every source visit to the
 * destination, deletes the source patient row and then resets the screen through
 * initMergePatients.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

using xLabShared;
using MsgBoxOneOfMany;
using CommonControls;
using CommonLib;

using System.Reflection.Emit;
using MySql.Data.MySqlClient;
using xLab.Enums;

namespace xLab
{
    public partial class cMergePatients : UserControl, IControlInit
    {
        /// <summary>
        /// Set by the selection handlers from PatientHelper.getPatient and cleared to null by
        /// initMergePatients.
        /// </summary>
        Patient sourcePatient;
        Patient destinationPatient;

        public cMergePatients()
        {
            InitializeComponent();
        }

        public void InitControl()
        {
            xLabShared.MenuColors.SetScreenToolStrip(menuStrip1);
            this.BackColor = Color.Transparent;
            initMergePatients();
        }

        /// <summary>
        /// Always reports no unsaved changes.
        /// </summary>
        public bool isDirty() { return false; }

       
        /// <summary>
        /// Returns the screen to its first step. Removing each SelectionMade handler before adding
        /// it again keeps a single subscription, however often this runs. The finders and the group
        /// box share one size and location, so visibility alone decides which step is shown.
        /// </summary>
        private void initMergePatients()
        {
            sourcePatient = null;
            xFindPatientSource.SelectionMade -= new EventHandler(xFindPatientSource_SelectionMade);
            xFindPatientSource.Size = new Size(890, 326);
            xFindPatientSource.Location = new Point(41, 119);
            xFindPatientSource.SelectionMade += new EventHandler(xFindPatientSource_SelectionMade);
            xFindPatientSource.setFindType(xFindPatientType.ptMRN);
            xFindPatientSource.Clear();
            xFindPatientSource.BackColor = Color.Transparent;
            xFindPatientSource.Visible = true;
            lbl_SelectSource.Location = new Point(38, 83);
            lbl_SelectSource.Visible = true;
            
            destinationPatient = null;
            xFindPatientDestination.SelectionMade -= new EventHandler(xFindPatientDestination_SelectionMade);
            xFindPatientDestination.Size = new Size(890, 326);
            xFindPatientDestination.Location = new Point(41, 119);
            xFindPatientDestination.SelectionMade += new EventHandler(xFindPatientDestination_SelectionMade);
            xFindPatientDestination.setFindType(xFindPatientType.ptMRN);
            xFindPatientDestination.Clear();
            xFindPatientDestination.BackColor = Color.Transparent;
            xFindPatientDestination.Visible = false;

            lbl_SelectDestination.Location = new Point(38, 83);
            lbl_SelectDestination.Visible = false;


            gb_Merge.Location = new Point(41, 119);
            gb_Merge.Visible = false;
            tb_destinationPatient.Text = string.Empty;
            tb_sourcePatient.Text = string.Empty;
        }

        
        private void xFindPatientSource_SelectionMade(object sender, EventArgs e)
        {
            // TrimEnd with an empty char array trims trailing whitespace. A blank MRN means no
            // usable selection, so the screen stays on this step.
            string mrn = xFindPatientSource.selectedMRN.TrimEnd(new char[] { });
            if (mrn == string.Empty) { return; }
            xFindPatientSource.Visible = false;
            PatientHelper pHelp = new PatientHelper();
            sourcePatient = pHelp.getPatient(mrn);
            tb_sourcePatient.Text = makePatientInfo(sourcePatient);
            lbl_SelectSource.Visible = false;
            lbl_SelectDestination.Visible = true;
            xFindPatientDestination.Visible = true;
        }

        private void xFindPatientDestination_SelectionMade(object sender, EventArgs e)
        {
            string mrn = xFindPatientDestination.selectedMRN.TrimEnd(new char[] { });
            if (mrn == string.Empty) { return; }
            // Relies on sourcePatient already being loaded. The destination finder only becomes
            // visible after a source is chosen.
            if (mrn == sourcePatient.pt_mrn.Get())
            {
                MessageBox.Show("Destination cannot be the same as the Source", "Warning");
                xFindPatientDestination.Clear();
                return;
            }
            xFindPatientDestination.Visible = false;
            PatientHelper pHelp = new PatientHelper();
            destinationPatient = pHelp.getPatient(mrn);
            tb_destinationPatient.Text = makePatientInfo(destinationPatient);
            lbl_SelectDestination.Visible = false;
            gb_Merge.Visible = true;
        }


        /// <summary>
        /// Builds one line such as "MRN: &lt;mrn&gt; Name: &lt;last&gt;,&lt;first&gt; &lt;mi&gt;
        /// DOB: &lt;date&gt; Sex: &lt;sex&gt;", with the DOB converted from its database form for
        /// display.
        /// </summary>
        private string makePatientInfo(Patient patient)
        {
            DateTimeHandler dtHelp = new DateTimeHandler();
            return "MRN: " + patient.pt_mrn.Get() + " Name: " + patient.pt_lname.Get() + "," + patient.pt_fname.Get() + " " + patient.pt_mi.Get()
                + " DOB: " + dtHelp.convertdbDate2str(patient.pt_dob.Get()) + " Sex: " + patient.pt_sex.Get();
        }

        private void btn_Merge_Click(object sender, EventArgs e)
        {
            
            Cursor.Current = Cursors.WaitCursor;
            PatientHelper patHelper = new PatientHelper();

            // Placer MRN rules: if only the source has one, it is copied to the destination and
            // saved. If both have one, the user must pick. If only the destination has one, it is
            // kept as is.
            if (!string.IsNullOrEmpty(destinationPatient.pt_placermrn.Get()) || !string.IsNullOrEmpty(sourcePatient.pt_placermrn.Get()))
            {
                if (string.IsNullOrEmpty(destinationPatient.pt_placermrn.Get()))
                {
                    destinationPatient.pt_placermrn.Set(sourcePatient.pt_placermrn.Get());
                    destinationPatient.status = eStatus.Altered;
                    patHelper.savePatient(destinationPatient);
                }
                else if (!string.IsNullOrEmpty(sourcePatient.pt_placermrn.Get()))
                {
                    List<string> choices = new List<string>() { "Source EMR Number " + sourcePatient.pt_placermrn.Get(),
                        "Destination EMR Number " + destinationPatient.pt_placermrn.Get() };
                    List<string> placerNumbers = new List<string>() { sourcePatient.pt_placermrn.Get(),
                        destinationPatient.pt_placermrn.Get() };

                    MsgBoxOneOfMany.MsgBoxOneOfMany msgBox = new MsgBoxOneOfMany.MsgBoxOneOfMany("Source and Destination have different EMR Placer Numbers \nChoose one or Cancel", "Merge Warning", MessageBoxIcon.Warning, choices);
                    msgBox.SetButtons(new string[] { "OK", "Cancel" },
                                  new DialogResult[] { DialogResult.OK, DialogResult.Cancel });


                    DialogResult result = msgBox.ShowDialog();
                    if (result == DialogResult.Cancel) { return; }
                    // selected is 1-based against choices. For example, 2 maps to
                    // placerNumbers[1], the destination's number. Below 1 means nothing was
                    // picked, and the merge stops before any visit moves.
                    if (msgBox.selected < 1) { return; }
                    destinationPatient.pt_placermrn.Set(placerNumbers[msgBox.selected - 1]);
                    destinationPatient.status = eStatus.Altered;
                    patHelper.savePatient(destinationPatient);
                }
            }

            // Each visit is re-pointed to the destination MRN, marked Altered and saved one at a
            // time. It is also added to the in-memory destination list.
            foreach (Visit visit in sourcePatient.visits)
            {
                visit.v_ptmrn.Set(destinationPatient.pt_mrn.Get());
                visit.status = eStatus.Altered;

                destinationPatient.visits.Add(visit);
                patHelper.saveVisit(visit);
            }

            // The source row is deleted only after its visits are saved under the new MRN. A null
            // MRN becomes an empty string before escaping.
            string query = string.Format("Delete From patient Where pt_mrn = '{0}'", MySqlHelper.EscapeString(sourcePatient.pt_mrn.Get() ?? string.Empty));
            patHelper.genericNonQuery(query);

            Cursor.Current = Cursors.Default;
            // The summary is built from the in-memory objects, which still hold the source data
            // after the row is deleted.
            MessageBox.Show(makePatientInfo(sourcePatient) + " Successfully merged with " + makePatientInfo(destinationPatient));
            initMergePatients();
        }

        /// <summary>
        /// Drops both selections without saving anything.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            initMergePatients();
        }

        private void clearF2ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            initMergePatients();
        }

    }
}
