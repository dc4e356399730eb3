/*
 * A dialog that hosts a patient finder control set to history search and exposes the chosen
 * patient through Patient. Load wires the finder's selection events, clears it and starts an empty
 * search. A selection reads the patient by MRN or accession, then closes the dialog, so callers
 * read Patient after it returns.
 */
using System;
using System.Windows.Forms;
using CommonControls;
using xLab.Enums;
using xLab.Common;

namespace xLab
{
    public class dHistoryLookUp : Form
    {
        private System.ComponentModel.IContainer components;
        private xFindPatient xFindPatient1;

        public PatientDto Patient { get; set; }

        public dHistoryLookUp()
        {
            InitializeComponent();
        }

        private void dHistoryLookUp_Load(object sender, EventArgs e)
        {
            xFindPatient1.SelectionMade += xFindPatient1_SelectionMade;
            // A cleared selection sets Patient back to null.
            xFindPatient1.SelectionClear += xFindPatient1_SelectionClear;

            xFindPatient1.setFindType(xFindPatientType.History);
            xFindPatient1.Clear();

            xFindPatient1.setSearch(string.Empty, string.Empty, string.Empty);

            xFindPatient1.BackColor = System.Drawing.Color.Transparent;
        }

        private void xFindPatient1_SelectionClear(object sender, EventArgs e)
        {

            Patient = null;
        }

        private void xFindPatient1_SelectionMade(object sender, EventArgs e)
        {
            // For any other selectedType, such as None, Patient keeps its earlier value, yet the
            // dialog still closes.
            switch(xFindPatient1.selectedType)
            {
                case xFindPatientType.Medical_Record_Number:
                    // Both reads pass the cache flag and an empty final argument.
                    Patient = PatientModel.Read(xFindPatient1.selectedMRN, ePatientRead.MRN, eModelFlags.Cache, "");
                    break;

                case xFindPatientType.Accession:
                    Patient = PatientModel.Read(xFindPatient1.selectedAccession, ePatientRead.Accession, eModelFlags.Cache, "");
                    break;
            }
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.xFindPatient1 = new xFindPatient();
            this.SuspendLayout();
            // 
            // xFindPatient1
            // 
            this.xFindPatient1.BackColor = System.Drawing.Color.Transparent;
            this.xFindPatient1.ForeColor = System.Drawing.SystemColors.Control;
            this.xFindPatient1.Location = new System.Drawing.Point(12, 12);
            this.xFindPatient1.Name = "xFindPatient1";
            this.xFindPatient1.selectedAccession = "";
            this.xFindPatient1.selectedMRN = "";
            this.xFindPatient1.selectedType = xFindPatientType.None;
            this.xFindPatient1.Size = new System.Drawing.Size(890, 326);
            this.xFindPatient1.TabIndex = 1;
            // 
            // dHistoryLookUp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 682);
            this.Controls.Add(this.xFindPatient1);
            this.Name = "dHistoryLookUp";
            this.Text = "dHistoryLookUp";
            this.Load += new EventHandler(this.dHistoryLookUp_Load);
            this.ResumeLayout(false);
        }
    }
}
