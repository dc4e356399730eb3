namespace xLab
{
    partial class cMergePatients
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbl_SelectSource = new System.Windows.Forms.Label();
            this.gb_Merge = new System.Windows.Forms.GroupBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_Merge = new System.Windows.Forms.Button();
            this.tb_destinationPatient = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_sourcePatient = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.lbl_SelectDestination = new System.Windows.Forms.Label();
            this.clearF2ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.xFindPatientDestination = new CommonControls.xFindPatient();
            this.xFindPatientSource = new CommonControls.xFindPatient();
            this.gb_Merge.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lbl_SelectSource
            // 
            this.lbl_SelectSource.AutoSize = true;
            this.lbl_SelectSource.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SelectSource.Location = new System.Drawing.Point(38, 83);
            this.lbl_SelectSource.Name = "lbl_SelectSource";
            this.lbl_SelectSource.Size = new System.Drawing.Size(627, 13);
            this.lbl_SelectSource.TabIndex = 1;
            this.lbl_SelectSource.Text = "Select source Patient (All samples, Orders and Results will moved from this patient to the Destination Patient)";
            // 
            // gb_Merge
            // 
            this.gb_Merge.Controls.Add(this.btn_Cancel);
            this.gb_Merge.Controls.Add(this.btn_Merge);
            this.gb_Merge.Controls.Add(this.tb_destinationPatient);
            this.gb_Merge.Controls.Add(this.label5);
            this.gb_Merge.Controls.Add(this.label4);
            this.gb_Merge.Controls.Add(this.label3);
            this.gb_Merge.Controls.Add(this.tb_sourcePatient);
            this.gb_Merge.Controls.Add(this.label2);
            this.gb_Merge.Location = new System.Drawing.Point(41, 451);
            this.gb_Merge.Name = "gb_Merge";
            this.gb_Merge.Size = new System.Drawing.Size(914, 222);
            this.gb_Merge.TabIndex = 2;
            this.gb_Merge.TabStop = false;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(23, 184);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 7;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Merge
            // 
            this.btn_Merge.Location = new System.Drawing.Point(799, 184);
            this.btn_Merge.Name = "btn_Merge";
            this.btn_Merge.Size = new System.Drawing.Size(75, 23);
            this.btn_Merge.TabIndex = 6;
            this.btn_Merge.Text = "Merge";
            this.btn_Merge.UseVisualStyleBackColor = true;
            this.btn_Merge.Click += new System.EventHandler(this.btn_Merge_Click);
            // 
            // tb_destinationPatient
            // 
            this.tb_destinationPatient.Location = new System.Drawing.Point(23, 125);
            this.tb_destinationPatient.Name = "tb_destinationPatient";
            this.tb_destinationPatient.Size = new System.Drawing.Size(867, 20);
            this.tb_destinationPatient.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(155, 102);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(441, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "(Samples, Orders and Result From the Source Patient above will be Merged with this patient)";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(127, 31);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(386, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "(All samples, Orders and Results will be Merged to the Destination Patient Below)";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(20, 100);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(129, 15);
            this.label3.TabIndex = 2;
            this.label3.Text = "Destination Patient";
            // 
            // tb_sourcePatient
            // 
            this.tb_sourcePatient.Location = new System.Drawing.Point(23, 53);
            this.tb_sourcePatient.Name = "tb_sourcePatient";
            this.tb_sourcePatient.Size = new System.Drawing.Size(867, 20);
            this.tb_sourcePatient.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(20, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(101, 15);
            this.label2.TabIndex = 0;
            this.label2.Text = "Source Patient";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.clearF2ToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(87, 24);
            this.menuStrip1.TabIndex = 27;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // lbl_SelectDestination
            // 
            this.lbl_SelectDestination.AutoSize = true;
            this.lbl_SelectDestination.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_SelectDestination.Location = new System.Drawing.Point(38, 70);
            this.lbl_SelectDestination.Name = "lbl_SelectDestination";
            this.lbl_SelectDestination.Size = new System.Drawing.Size(586, 13);
            this.lbl_SelectDestination.TabIndex = 29;
            this.lbl_SelectDestination.Text = "Select destination Patient (Samples, Orders and Result From the Source Patient moved to this patient)";
            // 
            // clearF2ToolStripMenuItem
            // 
            this.clearF2ToolStripMenuItem.Name = "clearF2ToolStripMenuItem";
            this.clearF2ToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.clearF2ToolStripMenuItem.Text = "Clear (F11)";
            this.clearF2ToolStripMenuItem.Click += new System.EventHandler(this.clearF2ToolStripMenuItem_Click);
            // 
            // xFindPatientDestination
            // 
            this.xFindPatientDestination.BackColor = System.Drawing.Color.Transparent;
            this.xFindPatientDestination.Location = new System.Drawing.Point(199, 211);
            this.xFindPatientDestination.Name = "xFindPatientDestination";
            this.xFindPatientDestination.selectedAccession = "";
            this.xFindPatientDestination.selectedMRN = "";
            this.xFindPatientDestination.selectedType = default(CommonControls.xFindPatientType);
            this.xFindPatientDestination.Size = new System.Drawing.Size(576, 190);
            this.xFindPatientDestination.TabIndex = 28;
            // 
            // xFindPatientSource
            // 
            this.xFindPatientSource.BackColor = System.Drawing.Color.Transparent;
            this.xFindPatientSource.Location = new System.Drawing.Point(41, 119);
            this.xFindPatientSource.Name = "xFindPatientSource";
            this.xFindPatientSource.selectedAccession = "";
            this.xFindPatientSource.selectedMRN = "";
            this.xFindPatientSource.selectedType = default(CommonControls.xFindPatientType);
            this.xFindPatientSource.Size = new System.Drawing.Size(121, 123);
            this.xFindPatientSource.TabIndex = 0;
            // 
            // cMergePatients
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lbl_SelectDestination);
            this.Controls.Add(this.xFindPatientDestination);
            this.Controls.Add(this.menuStrip1);
            this.Controls.Add(this.gb_Merge);
            this.Controls.Add(this.lbl_SelectSource);
            this.Controls.Add(this.xFindPatientSource);
            this.Name = "cMergePatients";
            this.Size = new System.Drawing.Size(1024, 710);
            this.gb_Merge.ResumeLayout(false);
            this.gb_Merge.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private CommonControls.xFindPatient xFindPatientSource;
        private System.Windows.Forms.Label lbl_SelectSource;
        private System.Windows.Forms.GroupBox gb_Merge;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_sourcePatient;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_Merge;
        private System.Windows.Forms.TextBox tb_destinationPatient;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private CommonControls.xFindPatient xFindPatientDestination;
        private System.Windows.Forms.Label lbl_SelectDestination;
        private System.Windows.Forms.ToolStripMenuItem clearF2ToolStripMenuItem;
    }
}
