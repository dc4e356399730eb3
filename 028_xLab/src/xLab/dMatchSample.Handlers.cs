/*
 * Event handlers for the sample-matching form. F3 in the sample comments box opens a comment
 * picker and merges its choice into the text. The Collected checkbox sets or clears the sample's
 * collected flag only after checking what it needs, then copies that flag to the sample's
 * containers and cups. The lookup button loads a patient and visit, and focus changes recolour
 * fields using the current tab's defaults. The fields ckboxskip and sampleInitialize are shared
 * guards that stop the checkbox handler from acting while the form sets the box itself or is still
 * loading.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using System.Runtime.CompilerServices;

using C1.Win.C1Command;
using CommonControls;
using System.Drawing;



namespace xLab {
  public partial class dMatchSample : Form {
    // ============================================================================
    //                              Event Handlers
    // ============================================================================
    private void rtb_SampleComments_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e) {
      // F3 opens the picker with Patient, Sample and Container comment types.
      if (e.KeyCode == System.Windows.Forms.Keys.F3) {
        xLabShared.ABList<xLabShared.CommType> cTypes = new xLabShared.ABList<xLabShared.CommType>();
        cTypes.Add(xLabShared.CommType.Patient);
        cTypes.Add(xLabShared.CommType.Sample);
        cTypes.Add(xLabShared.CommType.Container);
        dCommentLookup cLookup = new dCommentLookup(cTypes, "Select Patient Comments", rtb_SampleComments);
        cLookup.BringToFront();
        cLookup.ShowDialog();
        // A null returnValue leaves the text as it was. With concat set, the choice is appended
        // with no separator. Otherwise it fills an empty box, or goes on a new line after the
        // existing text.
        if (cLookup.returnValue != null) {
          if (cLookup.concat) {
            rtb_SampleComments.Text = rtb_SampleComments.Text + cLookup.returnValue;
          }
          else if (rtb_SampleComments.Text == string.Empty) {
            rtb_SampleComments.Text = cLookup.returnValue;
          }
          else {
            rtb_SampleComments.Text = rtb_SampleComments.Text + System.Environment.NewLine + cLookup.returnValue;
          }
        }
      }
    }

    private void ckb_Collected_CheckedChanged(object sender, System.EventArgs e) {
      string missingfields = string.Empty;
      // The handler sets ckboxskip whenever it changes Checked itself, so the event raised by that
      // change returns here instead of validating again.
      if (ckboxskip || sampleInitialize) {
        return;
      }
      if (ckb_Collected.Checked) {
        // This is raised before validation so that unticking the box on failure, further down,
        // doesn't re-enter this handler.
        ckboxskip = true;
        
        // Excluding prompt and literal characters makes Text empty when nothing was typed into the
        // mask. The format is put back right after the check.
        mtb_CollectedDate.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
        if (mtb_CollectedDate.Text.Length == 0) {
          if (missingfields == string.Empty) {
            missingfields = "You cannot mark this sample as collected until you have entered";
          }
          // Missing items pile up after one shared lead-in. For example, a missing date and a
          // missing collector give "...until you have entered a Collected Date a Collected by".
          missingfields = string.Format("{0} a Collected Date", missingfields);
        }
        mtb_CollectedDate.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;

        mtb_CollectedTime.TextMaskFormat = System.Windows.Forms.MaskFormat.ExcludePromptAndLiterals;
        if (mtb_CollectedTime.Text.Length == 0) {
          if (missingfields == string.Empty) {
            missingfields = "You cannot mark this sample as collected until you have entered";
          }
          missingfields = string.Format("{0} a Collected Time", missingfields);
        }
        mtb_CollectedTime.TextMaskFormat = System.Windows.Forms.MaskFormat.IncludePromptAndLiterals;

        if (mcb_CollectedBy.SelectedIndex == -1) {
          if (missingfields == string.Empty) {
            missingfields = "You cannot mark this sample as collected until you have entered";
          }
          missingfields = string.Format("{0} a Collected by", missingfields);
        }

        // If anything is missing, the warning is shown and the box is unticked, so the sample
        // stays uncollected.
        if (missingfields != string.Empty) {
          System.Windows.Forms.MessageBox.Show(missingfields, "Warning");
          ckb_Collected.Checked = false;
          ckboxskip = false;
          return;
        }
        ckboxskip = false;

        // The sample is flagged only when date, time and collector are all present. The flag is
        // then pushed down to the sample's containers and cups.
        thisSample.s_collected.Set(true);
        setSampleClass();
        setDContainerCollect(thisSample);
      }
      else {
        // A sample can be uncollected only while its status is "C" or "O". In any other status the
        // box is forced back to ticked under ckboxskip.
        if (thisSample.s_status.Get() != "C" && thisSample.s_status.Get() != "O") {
          if (missingfields == string.Empty) {
            missingfields = "You cannot mark this sample as uncollected because there are results already in.";
          }
          System.Windows.Forms.MessageBox.Show(missingfields, "Warning");
          ckboxskip = true;
          ckb_Collected.Checked = true;
          ckboxskip = false;
          return;
        }
        thisSample.s_collected.Set(false);
        setSampleClass();
        setDContainerCollect(thisSample);
      }
    }
    // ----------------------------------------------------------------------------
    private void setDContainerCollect(xLabShared.Sample thisSample) {
      // Every container and cup takes the sample's collected flag. Only cups also receive the
      // sample's collected date and time.
      foreach (xLabShared.DContainer thisContainer in thisSample.containerList) {
        thisContainer.cont_collected.Set(thisSample.s_collected.Get());
      }
      foreach( xLabShared.Cup thisCup in thisSample.cuplist ) {
        thisCup.cup_collected.Set(thisSample.s_collected.Get());
        thisCup.cup_dtcollected.Set(thisSample.s_dtcollected.Get());
      }
    }

    // ----------------------------------------------------------------------------
    private void LookUp_Click(object sender, System.EventArgs e) {
      Control cntrl = lastControl;
      // The lookup runs only when the last focused control was the MRN, first name or last name
      // box.
      if (cntrl != tb_MRN && cntrl != tb_Fname && cntrl != tb_Lname) { return; }
      dPatientSampleLookup patientLookup = null;
      // The search key is chosen in order. First the MRN, unless it is "<AUTO>" or empty. Then
      // "Last,First", or just the last name when the first name is empty. Otherwise the search
      // starts blank.
      if (tb_MRN.Text != "<AUTO>" && tb_MRN.Text != string.Empty) {
        patientLookup = new dPatientSampleLookup(tb_MRN.Text, string.Empty, string.Empty, CommonControls.xFindPatientType.Patient);
      }
      else if (patientLookup == null && tb_Lname.Text != string.Empty) {
        string nameVal2 = tb_Lname.Text;
        if (tb_Fname.Text != string.Empty) {
          nameVal2 = nameVal2 + "," + tb_Fname.Text;
        }
        patientLookup = new dPatientSampleLookup(string.Empty, nameVal2, string.Empty, CommonControls.xFindPatientType.Patient);
      }
      else if (patientLookup == null) {
        patientLookup = new dPatientSampleLookup(string.Empty, string.Empty, string.Empty, CommonControls.xFindPatientType.Patient);
      }

      patientLookup.ShowDialog();

      // Each of these intentions ends the handler with the form unchanged. Any other result goes
      // on to load the selected patient and visit.
      switch (patientLookup.selected_Intention) {
        case PSLookupIntention.Add:
        case PSLookupIntention.MatchSample:
        case PSLookupIntention.EditVisit:
        case PSLookupIntention.NoMatch:
        case PSLookupIntention.Cancel:
          return;
      }

      // Existing locks are released before another patient is loaded.
      clearLocks();

      initializePatientControls();
      // If the patient can't be populated, the handler stops before touching the visit.
      if (populatePatient(patientLookup.selected_Mrn) == false) return;

      initializeVisitControls();
      thisVisit = ph.readVisit(patientLookup.selected_Visit, thisPatient);
      // When no visit is read back, a new one is added for the patient and the visit controls are
      // reset again before it is shown.
      if (thisVisit == null) {
        thisVisit = ph.addNewVisit(thisPatient);
        initializeVisitControls();
        setVisitClass();
        populateVisit(thisVisit);
      }
      else {
        populateVisit(thisVisit);
        setVisitClass();
      }
      // Marks the patient as an existing match rather than a new one.
      m_patient = patientMatchStatus.Existing;
    }

    private void fieldEnter(object sender, System.EventArgs e) {
      // Cast the sender object to an textbox, to get the Tag property and backcolor
      Control control = (Control)sender;
      // Colours come from HTML-style colour strings held on the form.
      control.BackColor = ColorTranslator.FromHtml(this.selectedFieldBackColor);
      control.ForeColor = ColorTranslator.FromHtml(this.selectedFieldForeColor);
    }
    
    private void fieldLeave(object sender, System.EventArgs e) {
      // Cast the sender object to an textbox, to get the Tag property and backcolor
      Control control = (Control)sender;
      control.ForeColor = Color.Black;
      control.BackColor = Color.White;

      System.Collections.Generic.List<xLabShared.Defaults.fields> defaultsList = new List<xLabShared.Defaults.fields>();
      // The defaults list depends on the current tab. Tabs other than the three handled return
      // null, so the field stays black on white.
      defaultsList = getDefaults();
      if (defaultsList != null) {
        // The control's Tag is the key used to find its entry in the defaults list.
        xLabShared.Defaults.fields field = findDefault(defaultsList, control.Tag.ToString());
        if (field != null) {
          // A field marked required keeps its required colours after focus leaves, instead of
          // plain black on white.
          if (field.required.Equals(true)) {
            control.BackColor = ColorTranslator.FromHtml(this.requiredFieldBackColor);
            control.ForeColor = ColorTranslator.FromHtml(this.requiredFieldForeColor);
          }
        }
      }
      this.Refresh();
    }

    private System.Collections.Generic.List<xLabShared.Defaults.fields> getDefaults() {
      // The demographics tab maps to patient defaults, the sample tab to sample defaults, and the
      // insurance tab to visit defaults.
      if (currentTab == tabPage_Demographics) {
        return defaults.patientDefaults;
      }
      if (currentTab == tab_Sample) {
        return defaults.sampleDefaults;
      }
      if (currentTab == tabPage_Insurance) {
        return defaults.visitDefaults;
      }
      return null;
    }

    // ----------------------------------------------------------------------------
    private void tb_gLastName_Enter(object sender, System.EventArgs e) {
      // This hint is shown only while the guarantor last name box has focus.
      gb_Guarantor.Text = "Guarantor Information (CTRL-C to copy from Patient)";
    }

    private void tb_gLastName_Leave(object sender, System.EventArgs e) {
      gb_Guarantor.Text = "Guarantor Information";
    }

    // ----------------------------------------------------------------------------
    private void dMatchSample_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
      // Closing releases the same locks that a patient lookup clears.
      clearLocks();
    }

    // ============================================================================
    //                             System generated
    // ============================================================================
    protected override void Dispose( bool disposing ) {
      // The designer components are disposed only on an explicit dispose, not during finalization.
      if( disposing ) {
        if (components != null) {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }
  } // EndPartialClass
} // EndNameSpace
