/*
 * Handles part of the drug analyte setup screen: checking a typed drug code against resultstatic,
 * exporting medication, parent and metabolite relationships to a CSV file, hiding the detail
 * panels, opening the help page, and removing metabolites. Removal works either on the current
 * drug selection, with a warning when patient results use it, or in bulk on drugs with no matching
 * xtsrs row, skipping any that have results. Both removal paths call pmh in the same order:
 * medication links, then drug orders, then the drug. The handlers share the change flags,
 * currentDrugSelection and the group boxes with the rest of the partial class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Windows.Forms;
using xLabShared;
using xWidgets;

namespace xLab
{
    /// <summary>
    /// Drug Analyte Setup control for managing drugs, metabolites, families, and medications.
    /// </summary>
    public partial class cDsetup : UserControl, CommonLib.IControlInit
    {
        /// <summary>
        /// Returns true only when exactly one resultstatic row has the typed code and an rs_type of
        /// 10 or 11. Zero rows or duplicates (for example two rows, one of each type) set the error
        /// message and return false.
        /// </summary>
        private bool drugCodeExists()
        {
            // Clears any earlier message first, so a passing check leaves no stale error on the
            // code box.
            err.SetError(tb_Code, "");
            MySQLHelper mysql = null;
            // Created up front so that after a failed, logged query the row count is zero and the
            // code is reported as invalid rather than throwing.
            DataTable dataTable = new DataTable();
            try
            {
                mysql = new MySQLHelper();
                string sqlQuery = string.Format("Select * from resultstatic Where rs_code='{0}' And rs_type IN ({1},{2})",
                                                MySql.Data.MySqlClient.MySqlHelper.EscapeString(tb_Code.Text), 10, 11);
                dataTable = mysql.dtQuery(sqlQuery);
            }
            catch (Exception exc)
            {
                this.logger.logEvnt(xLogger.ErrorType.CATCH, "DrugSetup", exc.Message.ToString());
            }
            finally
            {
                // Disconnecting in finally releases the connection whether or not the query threw.
                if (mysql != null)
                {
                    mysql.Disconnect();
                }
            }

            if (dataTable.Rows.Count != 1)
            {
                err.SetError(tb_Code, "Not a valid xLab Drug Code");
                return false;
            }

            return true;
        }

        private void age_KeyDown(object sender, KeyEventArgs e)
        {

        }

        private void reportsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            dPrintProcedures dr = new dPrintProcedures();
            dr.ShowDialog();
        }

        private void btn_ExportRelationships_Click(object sender, EventArgs e)
        {
            // Writes Relationships.csv into the chosen folder, replacing any file of that name
            // there. The file is nested: each relationship gets a row holding only the medication
            // name, then one row per parent, then one row per metabolite under that parent.
            DialogResult result = this.folderBrowserDialog1.ShowDialog();
            if (result == DialogResult.OK)
            {
                // Reloads the shared relationships field from pmh on every export, so the file
                // reflects current data.
                relationships = this.pmh.getRelationships();

                global::System.IO.StreamWriter sw = new global::System.IO.StreamWriter(global::System.IO.Path.Combine(this.folderBrowserDialog1.SelectedPath, "Relationships.csv"));

                // easymode is always empty; it only supplies the blank leading cells that indent
                // parent and metabolite rows.
                string easymode = String.Empty;
                string line = "Medication,Parent,Name,Class,Metabolite,Metabolite Name";
                sw.WriteLine(line); sw.Flush();

                foreach (Relationship relationship in relationships)
                {

                    line = relationship.pmed_name.Get() ?? "";
                    sw.WriteLine(line); sw.Flush();

                    foreach (Rparents parent in relationship.parents)
                    {
                        // A parent row leaves the first column blank, e.g. ",P1,Parent One,Family"
                        // under the header's Parent, Name and Class columns.
                        line = easymode + "," + parent.code + "," + parent.name + "," + parent.family;
                        sw.WriteLine(line); sw.Flush();

                        foreach (Rmetabolites meta in parent.metabolites)
                        {
                            // Four blank cells push the metabolite code and name under the
                            // Metabolite and Metabolite Name headings.
                            line = easymode + "," + easymode + "," + easymode + "," + easymode + "," + meta.code + "," + meta.name;
                            sw.WriteLine(line); sw.Flush();
                        }
                    }
                }
                sw.Close();
            }
        }

        private void clearToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ParamSysHelper p = new ParamSysHelper();
            // Pain management mode hides four panels, including gb_detail. Drug screen mode hides
            // three and leaves gb_detail showing. With neither mode set, nothing is hidden.
            if (p.hasPainManagement())
            {
                this.gb_DrugFamilyDetail.Visible = false;
                this.gb_Medication.Visible = false;
                this.gb_detail.Visible = false;
                this.gb_SpecimenValidity.Visible = false;
            }
            else if (p.hasDrugScreen())
            {
                this.gb_SpecimenValidity.Visible = false;
                this.gb_DrugFamilyDetail.Visible = false;
                this.gb_Medication.Visible = false;
            }
            // The flags are reset in every mode, so pending edits are dropped without a prompt.
            this.familyChanged = false;
            this.drugsChanged = false;
            this.medicationChanged = false;
            this.drugparentChanged = false;
        }

        private void helpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The help page path is built under the program data folder. Process.Start opens it
            // with whatever application is registered for HTML files.
            string sHelpFile = string.Format(@"{0}\Help\PainManagement\PainManagement.html", this.globalData.programDataPath);
            try
            {
                Process.Start(sHelpFile);
            } catch (global::System.ComponentModel.Win32Exception win32Exception)
            {
                // Only a Win32Exception with this error code is shown to the user. Any other
                // Win32Exception is caught and ignored.
                if (win32Exception.ErrorCode == -2147467259)
                {
                    MessageBox.Show(win32Exception.Message);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        private void tb_Hrs_TextChanged(object sender, EventArgs e)
        {

        }

        private void cb_Class_SelectedIndexChanged(object sender, EventArgs e)
        {

        } 
        /// <summary>
        /// Returns the metabolites linked to one parent through drugxparentmeta, joined to
        /// resultstatic for code and name and sorted by rs_code.
        /// </summary>
        private System.Data.DataTable metaboliteList(int parent)
        {
            string sqlQuery = "SELECT sdrug_idx, rs_code , rs_name , drugx_idx, drugp_idx,drugp_code AS 'Parent Code',drugp_name , drugx_idx FROM drugstatic "
                            +"LEFT JOIN drugxparentmeta ON drugx_metabolite = sdrug_idx " 
                            +"LEFT JOIN drugparent ON drugp_idx = drugx_parent LEFT JOIN resultstatic ON rs_id = sdrug_rsid "
                            +string.Format("WHERE drugp_idx = {0} ", parent)
                            +"ORDER BY rs_code";

            PatientHelper patient = new PatientHelper();
            return patient.genericDtQuery(sqlQuery);
        }
        private System.Data.DataTable medicationList(int parent)
        {
            // The WHERE clause tests a column from the joined link table, so only medications that
            // have an xmedtodrug row for this parent come back.
            string sqlQuery= "SELECT pmed_idx, pmed_name, drugp_idx,drugp_name FROM medication LEFT JOIN xmedtodrug ON xmd_pmed_idx = pmed_idx LEFT JOIN drugparent ON drugp_idx = xmd_drugp_idx "
                +string.Format("WHERE xmd_drugp_idx = {0}",parent);
            PatientHelper patient = new PatientHelper();
            return patient.genericDtQuery(sqlQuery);
        }

        private void btn_RemoveMetabolite_Click(object sender, EventArgs e)
        {
            PatientHelper patientHelper = new PatientHelper();
            // Counts patient results that use the selected drug's result id. If any exist, the
            // user must confirm, and answering No leaves everything unchanged.
            if (patientHelper.genericCountQuery(string.Format("Select Count(*) From results where r_rsid = {0} ", this.currentDrugSelection.sdrug_rsid.Get())) > 0)
            {             
                string warning = "Patients have " + this.currentDrugSelection.analyte.rs_name + " as a result.\n"
                                + "Removing " + this.currentDrugSelection.analyte.rs_name + " will result in it being removed from any Pain Management Reports.\n"
                                +"Do you wish to remove " + this.currentDrugSelection.analyte.rs_name;
                DialogResult confirmResult = MessageBox.Show(warning, "Warning", MessageBoxButtons.YesNo);
                if (confirmResult == DialogResult.No)
                {
                    return;
                }
            }
            // Requires a current selection with an sdrug_idx value. Links and orders are deleted
            // before the drug row so none is left pointing at a removed drug.
            pmh.deleteMedToDrug(currentDrugSelection.sdrug_idx.Get().Value);
            pmh.deleteDrugOrder(currentDrugSelection.sdrug_idx.Get().Value);
            pmh.deleteDrug(currentDrugSelection.sdrug_idx.Get().Value);
            gb_detail.Visible = false;
            // Clears the selection so later handlers see none, then fillFGDrugs reloads the grid
            // without the removed drug.
            currentDrugRow = -1;
            currentDrugSelection = null;
            fillFGDrugs();
        }

        private void initMedicationPositiveMetabolites(string med="")
        {
            ar_MetabolitesItems.Visible = true;
            // The list box is disabled and cleared before filling, so repeated calls do not
            // duplicate entries.
            ar_MetabolitesItems.initializeControl("Metabolites", "For This Medication", "Select Anticipated Positives for " + med);
            ar_MetabolitesItems.EnableAll(false);
            ar_MetabolitesItems.Clear();
            List<Drugs> drugList = pmh.readAllDrugs();
            foreach (Drugs drug in drugList)
            {
                // Every known drug goes in the source list as "name (code)", carrying the Drugs
                // object as its payload.
                ar_MetabolitesItems.AddToSource(drug.analyte.rs_name + " (" + drug.analyte.rs_code + ")", drug);
            }
            if (currentMedSelected != null)
            {
                foreach (Drugs drug in currentMedSelected.metaboliteList)
                {
                    if (drug.analyte != null)
                    {
                        // The current medication's metabolites go in the destination as
                        // "code-name". Entries with no analyte are skipped here.
                        ar_MetabolitesItems.AddToDestination(drug.analyte.rs_code + "-" + drug.analyte.rs_name, drug);
                    }
                }
            }
        }

        private void btn_MedicationSaveCancel_Click(object sender, EventArgs e)
        {
            this.gb_Medication.Visible = false;
            this.medicationChanged = false;
        }

        private void btn_AddMetabolites_Click(object sender, EventArgs e)
        {
            this.initMedicationPositiveMetabolites(this.tb_Medication.Text);
        }

        private void rtb_TextChanges(object sender, EventArgs e)
        {
            // One handler shared by several rich text boxes; it clears the error on whichever box
            // raised the event.
            RichTextBox rtb = (RichTextBox)sender;
            err.SetError(rtb, "");            
        }

        private void btn_RemoveUnusedMetabolites_Click(object sender, EventArgs e)
        {
            // The LEFT JOIN with the x_ts IS null test keeps drugstatic rows that have no matching
            // xtsrs entry.
            string sqlQuery = "SELECT rs_code, rs_name, sdrug_idx FROM drugstatic LEFT JOIN resultstatic ON rs_id = sdrug_rsid LEFT JOIN xtsrs ON x_rs = sdrug_rsid WHERE x_ts IS null";
            PatientHelper patientHelper = new PatientHelper();
            DataTable dataTable=patientHelper.genericDtQuery(sqlQuery);
            // When nothing qualifies, the removal panel is not shown at all.
            if (dataTable.Rows.Count == 0)
            {
                return;
            }
            ar_UnusedMetabolites.initializeControl("Unused Metabolites", "Metabolites to Remove", "Remove Metabolites");
            ar_UnusedMetabolites.Clear();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                // The whole DataRow is the item payload, so the removal handler can read sdrug_idx
                // and rs_name back from it.
                this.ar_UnusedMetabolites.AddToSource(dataRow["rs_name"].ToString() + " (" + dataRow["rs_code"].ToString() + ")", dataRow);
            }
            this.gb_RemoveUnuses.Visible = true;
        }

        private void btn_RemoveListedMetabolites_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            List<object> destination = this.ar_UnusedMetabolites.GetDestination();
            PatientHelper patientHelper = new PatientHelper();
            List<string> noRemove = new List<string>();
            // Each chosen row is checked separately. Drugs with patient results are kept and named
            // in the warning; the rest are deleted in the same order as a single removal.
            foreach (DataRow row in destination)
            {
                string sqlQuery = string.Format("Select Count(*) From results where r_rsid = (Select sdrug_rsid From drugstatic Where sdrug_idx = {0}) ", row["sdrug_idx"]);
                if (patientHelper.genericCountQuery(sqlQuery) > 0)
                {
                    noRemove.Add(row["rs_name"].ToString() ?? "");
                }
                else
                {
                    pmh.deleteMedToDrug((int)row["sdrug_idx"]);
                    pmh.deleteDrugOrder((int)row["sdrug_idx"]);
                    // Casting to int assumes sdrug_idx comes back from the query as a 32-bit
                    // integer.
                    pmh.deleteDrug((int)row["sdrug_idx"]);

                }
            }
            if (noRemove.Count > 0)
            {
               string message = string.Empty;
                foreach (string s in noRemove)
                {
                    // The heading is added once, before the first name. With kept drugs A and B,
                    // the message is the heading followed by " A\n B\n".
                    if (message == string.Empty)
                    {
                        message = "The following Metabolites were NOT removed as there are existing patients that have results for these Metabolites\nUse the Metabolite Tab to remove these if necessary\n";
                    }
                    message = message + " " + s + "\n";
                }
                MessageBox.Show(message, "Warning");
            }

            // The panel closes whether or not some drugs were kept back.
            this.gb_RemoveUnuses.Visible = false;
            Cursor.Current = Cursors.Default;
        }

        private void btn_RemoveCancel_Click(object sender, EventArgs e)
        {
            // Closes the panel without deleting anything, leaving the chosen list unused.
            this.gb_RemoveUnuses.Visible = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The designer's component container is disposed only when called through Dispose, not
            // from a finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    }
}
