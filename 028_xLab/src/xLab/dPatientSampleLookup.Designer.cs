namespace xLab {
    partial class dPatientSampleLookup {
        private System.ComponentModel.IContainer components = null;
        private CommonControls.xFindPatient xFindPatient1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Visits;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.xFindPatient1 = new CommonControls.xFindPatient();
            this.fg_Visits = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Visits)).BeginInit();
            this.SuspendLayout();
            this.xFindPatient1.BackColor = System.Drawing.Color.Transparent;
            this.xFindPatient1.Location = new System.Drawing.Point(46, 26);
            this.xFindPatient1.Name = "xFindPatient1";
            this.xFindPatient1.selectedAccession = "";
            this.xFindPatient1.selectedMRN = "";
            this.xFindPatient1.selectedType = default(CommonControls.xFindPatientType);
            this.xFindPatient1.Size = new System.Drawing.Size(890, 326);
            this.xFindPatient1.TabIndex = 0;
            this.fg_Visits.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_Visits.Location = new System.Drawing.Point(46, 368);
            this.fg_Visits.Name = "fg_Visits";
            this.fg_Visits.Rows.DefaultSize = 19;
            this.fg_Visits.Size = new System.Drawing.Size(890, 150);
            this.fg_Visits.TabIndex = 1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 682);
            this.Controls.Add(this.fg_Visits);
            this.Controls.Add(this.xFindPatient1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dPatientSampleLookup";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Patient/Sample Look Up";
            this.Load += new System.EventHandler(this.dPatientSampleLookup_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Visits)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
