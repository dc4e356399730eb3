/*
 * Handles UI events on the order-entry control: medication grid selection, loading a sample from
 * the EMR ID box, date validation, the HL7 import menu item, ICD selection, sample rejection, lab
 * test filtering, and switching between the medication and ICD panels. The handlers share the
 * current patient, visit and sample in m_Patient, m_Visit and m_Sample. Most edits only set status
 * flags on the sample's child lists, which saveAll later writes. Rejection either edits the reason
 * on an existing reject order or builds a new one, flags the sample's children, and attaches a
 * rendered report before saving and clearing the screen.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.Eventing.Reader;
using System.Dynamic;
using System.Linq;
using System.Runtime.ConstrainedExecution;
using System.Runtime.Remoting.Metadata.W3cXsd2001;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml.Linq;
using MySqlClient;
using xLab.Common;
using xWidgets;
using Cursor = System.Windows.Forms.Cursor;
using Cursors = System.Windows.Forms.Cursors;
using ExtensionMethods = CommonControls.ExtensionMethods;
using MessageBox = System.Windows.Forms.MessageBox;
using Path = System.IO.Path;
using prineTia.Framework;
using xLab.Xml;
using C1.Win.C1FlexGrid;
using CommonLib;
using PSLookupIntention = xLabShared.PSLookupIntention;

namespace xLab
{
    public partial class cOrderEntry : UserControl, IControlInit
    {
        #region Grid related stuff

        /// <summary>
        /// Tracks the selected medication row in selectedMedRow (-1 when none) and styles its
        /// medication cell; a row styled "Deleted" keeps that style and offers reinstating instead
        /// of removal.
        /// </summary>
        private void fg_Meds_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int colidx = fg_Meds.MouseCol;
            int rowidx = fg_Meds.MouseRow;

            // Row 0 is the header, so a MouseRow below 1 or past the last row hit no data row and
            // is ignored.
            if (rowidx < 1 || rowidx > fg_Meds.Rows.Count - 1)
                return;

            if (colidx == fg_Meds.Cols.IndexOf("medication"))
            {
                // Restores the previously selected row to the unselected style, but never
                // overwrites a Deleted style, which marks the row for removal.
                if (selectedMedRow != -1 && fg_Meds.GetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication")).Name != "Deleted")
                    fg_Meds.SetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication"), csMedNotSelected);

                selectedMedRow = rowidx;

                // A deleted row becomes selected without highlighting, and only reinstating is
                // enabled. Example: clicking row 3 whose medication cell is Deleted sets
                // selectedMedRow to 3, enables reinstate and disables remove.
                if (fg_Meds.GetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication")).Name == "Deleted")
                {
                    btn_ResinstateMedication.Enabled = true;
                    btn_RemoveMedication.Enabled = false;
                    return;
                }
                else
                    fg_Meds.SetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication"), csMedSelected);

                btn_RemoveMedication.Enabled = true;
                btn_ResinstateMedication.Enabled = false;
            }
            else
            {
                // Clicking any other column clears the highlight and disables both buttons, but
                // selectedMedRow keeps its old value.
                if (selectedMedRow != -1 && fg_Meds.GetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication")).Name != "Deleted")
                    fg_Meds.SetCellStyle(selectedMedRow, fg_Meds.Cols.IndexOf("medication"), csMedNotSelected);

                btn_RemoveMedication.Enabled = false;
                btn_ResinstateMedication.Enabled = false;
            }
        }

        #endregion Grid related stuff

        #region EMR MRN Controls

        /// <summary>
        /// When the box is left holding text, tb_Emrmrn is resolved to a placer id, and that
        /// patient's first visit and first sample are loaded for editing through processIntention.
        /// </summary>
        private void tb_xPortalId_Leave(object sender, EventArgs e)
        {
            if (String.IsNullOrEmpty(tb_Emrmrn.Text))
                return;

             dPatientSampleLookup thisDialog = new dPatientSampleLookup();
            int placerid = xLab.Common.SampleModel.PlacerExists(tb_Emrmrn.Text) ;
            // A PlacerExists result below 1 means no match: the label reports it, and the box is
            // cleared and refocused so the user can retype.
            if (placerid < 1)
            {

                lbl_xPortalIsNotFound.Text = "xPortal ID "+ tb_Emrmrn.Text+ " Not Found!";
                tb_Emrmrn.Text= String.Empty;
                tb_Emrmrn.Focus();

                return;
            }
                  
                // Only index 0 of Visits and of Samples is used, so the first visit and its first
                // sample become current.
                m_Patient = PatientModel.Read((object)placerid, ePatientRead.ByPlacerId, eModelFlags.All, "");
                m_Visit = m_Patient.Visits[0];
                m_Sample = m_Visit.Samples[0];

                // The dialog is never shown here; it only carries the selection and the EditSample
                // intention into processIntention.
                thisDialog.selected_Mrn = m_Patient.pt_mrn;
                thisDialog.selected_Visit = m_Visit.v_id;
                thisDialog.selected_Accno = m_Sample.s_accno;
                thisDialog.selected_Intention = PSLookupIntention.EditSample;


            processIntention(thisDialog);
        }

        #endregion EMR MRN Controls

        private void mtb_dob_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
        {
        }

        /// <summary>
        /// Shared Validating handler for masked date boxes: a non-empty GetLastError is shown
        /// through the error provider and cancels validation, keeping focus in the box; otherwise
        /// the error mark is cleared.
        /// </summary>
        private void ValidatingDate(object sender, CancelEventArgs e)
        {
            ExMaskedTextBox ctrl = (ExMaskedTextBox)sender;

            if (!String.IsNullOrEmpty(ctrl.GetLastError()))
            {
                err.SetError((Control)ctrl, ctrl.GetLastError());
                e.Cancel = true;
            }
            else
                err.SetError((Control)ctrl, "");
        }

        #region Page 1 Tools Bar

        private void importHL7FilesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Opens the HL7 import dialog modally; nothing is read back from it.
            dImportHL7 thisDlg = new dImportHL7();
            thisDlg.ShowDialog();
        }

        #endregion Page 1 Tools Bar

        #region ICD and Comments

        /// <summary>
        /// Round-trips the sample's ICD list through the selection dialog: each returned entry's
        /// status, New or Deleted, decides whether its code is added to or dropped from
        /// m_Sample.sampleIcds.
        /// </summary>
        private void btn_AddRemoveIcd_Click(object sender, EventArgs e)
        {
            List<IcdDto> preSelected = new List<IcdDto>();

            foreach(SampleIcdDto itm in m_Sample.sampleIcds)
            {
                // Only ICD codes present in the persistent list can be preselected; unknown codes
                // and codes flagged for deletion are skipped.
                IcdDto newitm = IcdModel.Persistent.Find(p => p.icd_code == itm.x_icd);
                if (newitm != null && itm.Status != Enums.eStatus.Deleted)
                {
                    // The status is written onto the shared persistent entry, so the dialog can
                    // see whether each preselected code is already stored.
                    newitm.Status = itm.Status;
                    preSelected.Add(newitm);
                }
            }
            
            SelectDeselectIcdCode thisForm = new SelectDeselectIcdCode(preSelected, false);
            thisForm.ShowDialog();
            if (thisForm.Canceled)
                return;

            foreach (IcdDto itm in thisForm.SelectedIcd)
            {
                switch(itm.Status)
                {
                    case Enums.eStatus.New:
                        // Adds only codes not yet on the sample; a fresh entry gets sequence 0.
                        SampleIcdDto tmpsii = m_Sample.sampleIcds.Find(i => i.x_icd == itm.icd_code);
                        if (tmpsii == null)
                        {
                            SampleIcdDto newsii = new SampleIcdDto(){x_icd = itm.icd_code, x_seq = 0};
                            m_Sample.sampleIcds.Add(newsii);
                        }
                        // A stored code flagged for deletion is kept again.
                        else if (tmpsii.Status == Enums.eStatus.Deleted)
                            tmpsii.Status = Enums.eStatus.Edit;
                        break;
                    case Enums.eStatus.Deleted:
                        SampleIcdDto tmpsiid = m_Sample.sampleIcds.Find(i => i.x_icd == itm.icd_code);
                        if (tmpsiid!= null)
                        {
                            // Stored entries (read as Edit) are flagged Deleted for the save;
                            // entries never saved (New) are simply dropped from the list.
                            if (tmpsiid.Status != Enums.eStatus.New)
                                tmpsiid.Status = Enums.eStatus.Deleted;
                            else
                                m_Sample.sampleIcds.Remove(tmpsiid);
                        }
                        break;
                }
                // Runs once per returned code, so the ICD display is rebuilt after every change;
                // statuses other than New and Deleted change nothing.
                InitSampleIcd(m_Sample);
            }
        }
       
        #endregion ICD and Comments


        #region Reject Sample

        /// <summary>
        /// Two paths. When m_SampleRejectEdit is set, only the reason is edited and the report is
        /// re-rendered over the existing attachment. Otherwise the user confirms, enters a reason,
        /// and the sample is rejected from scratch. Both paths end with saveAll and then
        /// clearScreen, so changes are written before the screen is reset.
        /// </summary>
        private void btn_RejectSample_Click(object sender, EventArgs e)
        {

            System.IO.Stream rejStream = null;
            RenderReport reportengine = new RenderReport(QSCommonEnv.ws_log);
  
            if (m_SampleRejectEdit )
            {
                // The edit path relies on a SampReject order with at least one result, as built by
                // the rejection path below.
                OrderDto thisOrder = m_Sample.SampleOrders.Find(o => o.ts_code == "SampReject");

                dTextEditor dialog = new dTextEditor();
                dialog.ReasonText = thisOrder.Results[0].r_comment ;

                dialog.ShowDialog();
                if (dialog.EditorDialogResult == DialogResult.Cancel)
                    return;

                // The reason is the sample's copy of the order's result, which the save writes.
                DResultDto reason = m_Sample.resultList.Find(r => r.r_id == thisOrder.Results[0].r_id);
                // The stored comment is cut to 4096 characters, while the report is rendered from
                // the full text.
                reason.r_comment = dialog.ReasonText.Truncate(4096);
                reason.Status = Enums.eStatus.Update;

                rejStream = reportengine.RenderSampleRejectReport(m_Patient, m_facility, dialog.ReasonText,false);
                // Rewinds the rendered stream so ToPdf writes it from the start.
                rejStream.Seek(0, System.IO.SeekOrigin.Begin);

                // Finds the existing report by the file name suffix given when it was first
                // attached.
                SamplePdfDto reportFile = m_Sample.SamplePdf.Find(a => a.file.Contains("RejectedSample.pdf"));
            
                reportFile.stream = rejStream;
                SamplePdfModel.ToPdf(reportFile); 

                reportFile.Status = Enums.eStatus.Update;

                // Save !!
                saveAll();
                clearScreen();

                
                return;
            }

            DialogResult yesOrNo = MessageBox.Show("Rejecting a Sample will:\r\n" +
                              "1. Remove all Cups (if any) for this sample\r\n" +
                              "2. Remove all Test and Panel selections for this sample\r\n" +
                              "3. Automatically attach a Rejected Sample Report to this sample.\r\n\r\n" +
                              "Do you whish to proceed?", "WARNING", MessageBoxButtons.OKCancel);
            if (yesOrNo == DialogResult.Cancel)
                return;

            dTextEditor thisEditor = new dTextEditor();
            thisEditor.ShowDialog();
            // A blank or whitespace-only reason stops the rejection before anything is changed.
            if ( String.IsNullOrWhiteSpace(thisEditor.ReasonText))
                return;

            Cursor.Current = Cursors.WaitCursor;
            rejStream = reportengine.RenderSampleRejectReport(m_Patient, m_facility, thisEditor.ReasonText,false);

            // Add the pdf report to the this sample.
            SamplePdfDto reportToBeAttached = new SamplePdfDto(){key = m_Sample.s_accno, stream = rejStream, file = m_Sample.s_accno + "RejectedSample.pdf"}; 
            SamplePdfModel.ToPdf(reportToBeAttached); // Create Physical File

            // Add to the sample
            reportToBeAttached.file = SamplePdfModel.AttachmentFullPath(m_Sample.s_accno + "RejectedSample.pdf",m_Sample.s_accno);  // Parent Record;
            m_Sample.SamplePdf.Add(reportToBeAttached);

            // Cups and queued fax rows are deleted right away; the other changes in this block
            // only set flags that saveAll writes later.
            using (MySqlClientProxy sql = new MySqlClientProxy())
            {
                // Delete Cup in this sample
                CupModel.Delete(m_Sample.cuplist );

                // Flag the resulting orders for delete - note we are not deleting the orders 
                // as the Order Entry CHOP NEEDS THEM to exist in memory
                foreach(OrderDto order in m_Sample.SampleOrders)
                {
                    // Orders stay in memory with status "D" and an Update flag; each order's own
                    // out-list entry, matched by order id, is flagged Deleted.
                    order.o_status = "D";
                    order.Status = Enums.eStatus.Update;
                    OOutListDto itm = order.OutList.Find(oo => oo.oo_oid == order.o_id);
                    if (itm != null)
                         itm.Status = Enums.eStatus.Deleted ;

                    foreach(DResultDto rs in order.Results)
                    {
                        rs.r_status = "D";
                        rs.Status = Enums.eStatus.Update;
                    }

                }
                // The sample-level result list gets the same "D" marking as the per-order results.
                foreach(DResultDto rs in m_Sample.resultList)
                {
                    rs.r_status = "D";
                    rs.Status = Enums.eStatus.Update;
                }
                    
                // Result aren't deleted but will not be sent out - Lets flag all panels collected but not billed,They will be clean up by the next bill run.
                foreach (SamplePanelDto pnl in m_Sample.panels)
                {
                    pnl.Status = Enums.eStatus.Deleted;
                }
                // Clear the ream outlist (don't worry about Resulbfile since we can still process results!)
                foreach (OOutListDto ooutlist in m_Sample.ooutList)
                {
                    ooutlist.Status = Enums.eStatus.Deleted;
                }

                // Remove From the out queue (if any)
                sql.Delete(String.Format("Delete From faxque Where fax_sid = {0}", m_Sample.s_id));
            }
            // Cleared after CupModel.Delete so the in-memory list matches the deleted cups.
            m_Sample.cuplist.Clear();
            m_Sample.Status = Enums.eStatus.Update;

            // Create a Reject sample result and a associate test order
            TestsDto tst = TestModel.FromTcode("SampReject",false);
            // The reject order is created already verified, collected, billed and reviewed, and
            // holds one text result carrying the reason, verified by the current user.
            OrderDto rejorder = new OrderDto()
            {
                o_status = "V",
                o_dtverified = DateTime.Now,
                o_verifyedby = QSCommonEnv.mUID,
                o_sid = m_Sample.s_id,
                o_testid = tst.ts_id,
                o_collected = true,
                o_billed = true,
                o_reviewed = true             
            };

            ResultsDto rs_xy = TestModel.FromResCode("_reject",false);

            DResultDto newresult = new DResultDto()
            {
                r_rsid = rs_xy.rs_id,
                r_status = "V",
                r_resultinfrom = "M",
                r_resultinby = QSCommonEnv.mUID,
                r_dtresultin = DateTime.Now,
                r_dtverified = DateTime.Now,
                r_verifiedby = QSCommonEnv.mUID,
                r_comment = thisEditor.ReasonText.Truncate(4096), 
                r_type = Enums.ResultTypes.Text
            };
            rejorder.Results.Add(newresult);
            // The same result object goes into the order and the sample's result list; the edit
            // path later finds it in resultList by its r_id.
            m_Sample.resultList.Add(newresult);

            // Added to both SampleOrders and orders.
            m_Sample.SampleOrders.Add(rejorder);
            m_Sample.orders.Add(rejorder);

            // The sample's status is set to "V" last, after all child flags, just before the save.
            m_Sample.s_status = "V";

            // Save!
            saveAll();
            clearScreen();
        }



        #endregion Reject Sample

        private void tb_LabFilter_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
        }

        private void tb_LabFilter_TextChanged(object sender, EventArgs e)
        {
            // Any change to the text, including clearing it, stores the filter and rebuilds the
            // lab test selections.
            if (String.IsNullOrEmpty(tb_LabFilter.Text))
                m_LabOrdersFilter = String.Empty;
            else
                m_LabOrdersFilter = tb_LabFilter.Text;
            SetupLabTestSelections();
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // Clearing the text fires TextChanged, which resets the filter and rebuilds the list.
            tb_LabFilter.Text = String.Empty;
        }

        #region CHOP Events

        private void link_Medications_Click(object sender, EventArgs e)
        {
            // The two links swap which of the medication and ICD group boxes is visible, so only
            // one shows at a time.
            gb_icdTest.Visible = false;
            gb_Meds.Visible = true;
        }

        private void link_ICD_Click(object sender, EventArgs e)
        {
            gb_Meds.Visible = false;
            gb_icdTest.Visible = true;
        }

        #endregion CHOP Events

        protected override void Dispose(bool disposing)
        {
            // Designer components are disposed only on an explicit dispose; the base control then
            // releases its own resources.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

    }
}
