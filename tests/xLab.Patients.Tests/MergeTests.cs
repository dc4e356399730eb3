/*
 * Tests the Merge Patients screen: picking a source and a destination patient, merging them, and
 * the checks around that. Open reopens and clears the screen, and Pick types an MRN into one of
 * the two finders and ticks its first row. Clicks that end in a modal message are posted.
 * WaitForCaption finds that message by caption, and it is closed before the database is read.
 */
using System;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using CommonControls;
using xLab;
using Xunit;

[Collection("xLab")]
public class MergeTests
{
    private readonly XLabSession s;

    public MergeTests(XLabSession s_)
    {
        s = s_;
    }

    /// <summary>Types the MRN into the finder and checks the patient found.</summary>
    private void Pick(cMergePatients merge_, string finder_, string mrn_)
    {
        s.Run(() =>
        {
            var find = Ui.Field<xFindPatient>(merge_, finder_);
            Ui.Type(Ui.Field<TextBox>(find, "tb_MRN"), mrn_);
            // Row 1 is the first data row, where the typed MRN leaves the matching patient.
            Ui.Click(Ui.Field<C1FlexGrid>(find, "fg_Patients"), 1, 1);
        });
    }

    private cMergePatients Open()
    {
        s.OpenMenu("Merge Patients");
        var merge = (cMergePatients)s.Screen;
        // Clear empties both finders, so each test picks from nothing.
        s.Run(() => Ui.Field<ToolStripMenuItem>(merge, "clearF2ToolStripMenuItem").PerformClick());
        return merge;
    }

    [Fact]
    public void MergesTwoPatients()
    {
        PatientsData.Sample(s, "MG100", "Marsh", "Dee", "MGA1");
        PatientsData.Sample(s, "MG200", "Marsh", "Dee", "MGB1");
        cMergePatients merge = Open();
        Pick(merge, "xFindPatientSource", "MG100");
        Pick(merge, "xFindPatientDestination", "MG200");
        // The merge group shows only once both sides are picked.
        Assert.True(s.Run(() => Ui.Field<GroupBox>(merge, "gb_Merge").Visible));

        s.Post(() => Ui.Field<Button>(merge, "btn_Merge").PerformClick());
        // The success message has an empty caption.
        Form done = PatientsData.WaitForCaption(s, "");
        s.Run(() => done.Close());

        // The source patient row is gone. Its visit VMGA1 now belongs to MG200, which holds both
        // visits.
        Assert.Equal(0L, Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM patient WHERE pt_mrn = 'MG100'")));
        Assert.Equal("MG200", s.Scalar("SELECT v_ptmrn FROM visit WHERE v_id = 'VMGA1'"));
        Assert.Equal(2L, Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM visit WHERE v_ptmrn = 'MG200'")));
    }

    [Fact]
    public void RefusesToMergeAPatientWithItself()
    {
        PatientsData.Sample(s, "MG300", "Mead", "Eli", "MGC1");
        cMergePatients merge = Open();
        Pick(merge, "xFindPatientSource", "MG300");
        // Posted because picking the source again as the destination raises a modal Warning.
        s.Post(() => Pick(merge, "xFindPatientDestination", "MG300"));
        Form warning = PatientsData.WaitForCaption(s, "Warning");
        s.Run(() => warning.Close());

        // The merge group stays hidden and the destination finder stays shown for another pick.
        // The patient row is kept.
        Assert.False(s.Run(() => Ui.Field<GroupBox>(merge, "gb_Merge").Visible));
        Assert.True(s.Run(() => Ui.Field<xFindPatient>(merge, "xFindPatientDestination").Visible));
        Assert.Equal(1L, Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM patient WHERE pt_mrn = 'MG300'")));
    }

    [Fact]
    public void KeepsTheSourcesEmrNumberWhenTheDestinationHasNoneAndAsksWhenBothHaveOne()
    {
        PatientsData.Sample(s, "MG400", "Moss", "Ida", "MGD1");
        PatientsData.Sample(s, "MG500", "Moss", "Ida", "MGE1");
        PatientsData.Sample(s, "MG600", "Moss", "Ida", "MGF1");
        // MG400 becomes EMR-MG400 and MG600 becomes EMR-MG600; MG500 has no EMR number.
        s.Scalar("UPDATE patient SET pt_placermrn = CONCAT('EMR-', pt_mrn) WHERE pt_mrn IN ('MG400', 'MG600')");
        cMergePatients merge = Open();
        Pick(merge, "xFindPatientSource", "MG400");
        Pick(merge, "xFindPatientDestination", "MG500");
        s.Post(() => Ui.Field<Button>(merge, "btn_Merge").PerformClick());
        Form done = PatientsData.WaitForCaption(s, "");
        s.Run(() => done.Close());
        // With no number on the destination, the merge copies EMR-MG400 from the source without
        // asking.
        Assert.Equal("EMR-MG400", s.Scalar("SELECT pt_placermrn FROM patient WHERE pt_mrn = 'MG500'"));

        // Both have one now (MG500 and MG600): the user picks the source's.
        Pick(merge, "xFindPatientSource", "MG600");
        Pick(merge, "xFindPatientDestination", "MG500");
        s.Post(() => Ui.Field<Button>(merge, "btn_Merge").PerformClick());
        // Both sides now have a number, so the merge asks through a Merge Warning with a radio
        // button for each choice.
        Form choice = PatientsData.WaitForCaption(s, "Merge Warning");
        s.Run(() =>
        {
            ((RadioButton)PatientsData.Find(choice, c => c is RadioButton && c.Text == "Source EMR Number EMR-MG600")).Checked = true;
            ((Button)PatientsData.Find(choice, c => c is Button && c.Text == "OK")).PerformClick();
        });
        // After OK the usual success message follows.
        done = PatientsData.WaitForCaption(s, "");
        s.Run(() => done.Close());
        Assert.Equal("EMR-MG600", s.Scalar("SELECT pt_placermrn FROM patient WHERE pt_mrn = 'MG500'"));
        // MG500 now holds its own visit plus the visits of MG400 and MG600: three in all.
        Assert.Equal(3L, Convert.ToInt64(s.Scalar("SELECT COUNT(*) FROM visit WHERE v_ptmrn = 'MG500'")));
    }
}
