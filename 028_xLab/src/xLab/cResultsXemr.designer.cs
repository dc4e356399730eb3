namespace xLab
{
    partial class cResultsXemr
    {
        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gb_Patient = new System.Windows.Forms.GroupBox();
            this.tb_RunTest = new System.Windows.Forms.TextBox();
            this.tb_OrderedTests = new System.Windows.Forms.TextBox();
            this.tb_SampleId = new System.Windows.Forms.TextBox();
            this.lbl_SampleID = new System.Windows.Forms.Label();
            this.tb_AvailableForReview = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.cb_OrderingPhysician = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.lbl_MatchingCriteria = new System.Windows.Forms.Label();
            this.gcb_MatchOrder = new xWidgets.GenericComboBoxEx();
            this.lbl_MatchOrder = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.gcb_Run = new xWidgets.GenericComboBoxEx();
            this.cb_Sex = new System.Windows.Forms.ComboBox();
            this.tb_MaidenName = new System.Windows.Forms.TextBox();
            this.label71 = new System.Windows.Forms.Label();
            this.mtb_dob = new System.Windows.Forms.MaskedTextBox();
            this.mtb_ssn = new System.Windows.Forms.MaskedTextBox();
            this.label30 = new System.Windows.Forms.Label();
            this.tb_MRN = new System.Windows.Forms.TextBox();
            this.tb_Middle = new System.Windows.Forms.TextBox();
            this.tb_Fname = new System.Windows.Forms.TextBox();
            this.tb_Lname = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.c1FlexGrid1 = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label10 = new System.Windows.Forms.Label();
            this.cb_AcceptingTech = new System.Windows.Forms.ComboBox();
            this.menuStrip1.SuspendLayout();
            this.gb_Patient.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem,
            this.clearToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(226, 24);
            this.menuStrip1.TabIndex = 50;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F10;
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(72, 20);
            this.saveToolStripMenuItem.Text = "Save (F10)";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F11;
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(75, 20);
            this.clearToolStripMenuItem.Text = "Clear (F11)";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(67, 20);
            this.helpToolStripMenuItem.Text = "Help (F1)";
            // 
            // gb_Patient
            // 
            this.gb_Patient.BackColor = System.Drawing.Color.Transparent;
            this.gb_Patient.Controls.Add(this.gcb_Run);
            this.gb_Patient.Controls.Add(this.gcb_MatchOrder);
            this.gb_Patient.Controls.Add(this.tb_RunTest);
            this.gb_Patient.Controls.Add(this.tb_OrderedTests);
            this.gb_Patient.Controls.Add(this.tb_SampleId);
            this.gb_Patient.Controls.Add(this.lbl_SampleID);
            this.gb_Patient.Controls.Add(this.tb_AvailableForReview);
            this.gb_Patient.Controls.Add(this.label9);
            this.gb_Patient.Controls.Add(this.cb_OrderingPhysician);
            this.gb_Patient.Controls.Add(this.label7);
            this.gb_Patient.Controls.Add(this.lbl_MatchingCriteria);
            this.gb_Patient.Controls.Add(this.lbl_MatchOrder);
            this.gb_Patient.Controls.Add(this.label8);
            this.gb_Patient.Controls.Add(this.cb_Sex);
            this.gb_Patient.Controls.Add(this.tb_MaidenName);
            this.gb_Patient.Controls.Add(this.label71);
            this.gb_Patient.Controls.Add(this.mtb_dob);
            this.gb_Patient.Controls.Add(this.mtb_ssn);
            this.gb_Patient.Controls.Add(this.label30);
            this.gb_Patient.Controls.Add(this.tb_MRN);
            this.gb_Patient.Controls.Add(this.tb_Middle);
            this.gb_Patient.Controls.Add(this.tb_Fname);
            this.gb_Patient.Controls.Add(this.tb_Lname);
            this.gb_Patient.Controls.Add(this.label6);
            this.gb_Patient.Controls.Add(this.label5);
            this.gb_Patient.Controls.Add(this.label4);
            this.gb_Patient.Controls.Add(this.label3);
            this.gb_Patient.Controls.Add(this.label2);
            this.gb_Patient.Controls.Add(this.label1);
            this.gb_Patient.Location = new System.Drawing.Point(14, 44);
            this.gb_Patient.Name = "gb_Patient";
            this.gb_Patient.Size = new System.Drawing.Size(987, 205);
            this.gb_Patient.TabIndex = 51;
            this.gb_Patient.TabStop = false;
            this.gb_Patient.Text = "Patient Information";
            // 
            // tb_RunTest
            // 
            this.tb_RunTest.Location = new System.Drawing.Point(88, 96);
            this.tb_RunTest.Name = "tb_RunTest";
            this.tb_RunTest.Size = new System.Drawing.Size(134, 20);
            this.tb_RunTest.TabIndex = 116;
            this.tb_RunTest.Visible = false;
            // 
            // tb_OrderedTests
            // 
            this.tb_OrderedTests.Location = new System.Drawing.Point(197, 50);
            this.tb_OrderedTests.Name = "tb_OrderedTests";
            this.tb_OrderedTests.Size = new System.Drawing.Size(670, 20);
            this.tb_OrderedTests.TabIndex = 115;
            // 
            // tb_SampleId
            // 
            this.tb_SampleId.Location = new System.Drawing.Point(88, 122);
            this.tb_SampleId.Name = "tb_SampleId";
            this.tb_SampleId.Size = new System.Drawing.Size(113, 20);
            this.tb_SampleId.TabIndex = 114;
            // 
            // lbl_SampleID
            // 
            this.lbl_SampleID.AutoSize = true;
            this.lbl_SampleID.Location = new System.Drawing.Point(23, 126);
            this.lbl_SampleID.Name = "lbl_SampleID";
            this.lbl_SampleID.Size = new System.Drawing.Size(59, 13);
            this.lbl_SampleID.TabIndex = 113;
            this.lbl_SampleID.Text = "Sample ID:";
            // 
            // tb_AvailableForReview
            // 
            this.tb_AvailableForReview.Enabled = false;
            this.tb_AvailableForReview.Location = new System.Drawing.Point(875, 72);
            this.tb_AvailableForReview.Name = "tb_AvailableForReview";
            this.tb_AvailableForReview.Size = new System.Drawing.Size(83, 20);
            this.tb_AvailableForReview.TabIndex = 112;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(872, 56);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(104, 13);
            this.label9.TabIndex = 111;
            this.label9.Text = "Available for Review";
            // 
            // cb_OrderingPhysician
            // 
            this.cb_OrderingPhysician.FormattingEnabled = true;
            this.cb_OrderingPhysician.Location = new System.Drawing.Point(727, 175);
            this.cb_OrderingPhysician.Name = "cb_OrderingPhysician";
            this.cb_OrderingPhysician.Size = new System.Drawing.Size(121, 21);
            this.cb_OrderingPhysician.TabIndex = 6;
            this.cb_OrderingPhysician.Tag = "pt_physician";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(626, 178);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(95, 13);
            this.label7.TabIndex = 109;
            this.label7.Text = "Ordering Physician";
            // 
            // lbl_MatchingCriteria
            // 
            this.lbl_MatchingCriteria.AutoSize = true;
            this.lbl_MatchingCriteria.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_MatchingCriteria.Location = new System.Drawing.Point(121, 12);
            this.lbl_MatchingCriteria.Name = "lbl_MatchingCriteria";
            this.lbl_MatchingCriteria.Size = new System.Drawing.Size(41, 13);
            this.lbl_MatchingCriteria.TabIndex = 108;
            this.lbl_MatchingCriteria.Text = "label7";
            // 
            // gcb_MatchOrder
            // 
            this.gcb_MatchOrder.CodeWidth = 0;
            this.gcb_MatchOrder.DisplayMember = "Text";
            this.gcb_MatchOrder.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_MatchOrder.FieldIdx = null;
            this.gcb_MatchOrder.FormattingEnabled = true;
            this.gcb_MatchOrder.ItemHeight = 14;
            this.gcb_MatchOrder.Location = new System.Drawing.Point(120, 28);
            this.gcb_MatchOrder.Name = "gcb_MatchOrder";
            this.gcb_MatchOrder.NameWidth = 0;
            this.gcb_MatchOrder.SelectedRow = null;
            this.gcb_MatchOrder.Size = new System.Drawing.Size(856, 20);
            this.gcb_MatchOrder.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gcb_MatchOrder.TabIndex = 117;
            // 
            // lbl_MatchOrder
            // 
            this.lbl_MatchOrder.AutoSize = true;
            this.lbl_MatchOrder.Location = new System.Drawing.Point(7, 31);
            this.lbl_MatchOrder.Name = "lbl_MatchOrder";
            this.lbl_MatchOrder.Size = new System.Drawing.Size(111, 13);
            this.lbl_MatchOrder.TabIndex = 106;
            this.lbl_MatchOrder.Text = "Select Order to Match";
            this.lbl_MatchOrder.Visible = false;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(22, 75);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(60, 13);
            this.label8.TabIndex = 105;
            this.label8.Text = "Select Run";
            // 
            // gcb_Run
            // 
            this.gcb_Run.CodeWidth = 0;
            this.gcb_Run.DisplayMember = "Text";
            this.gcb_Run.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Run.FieldIdx = null;
            this.gcb_Run.FormattingEnabled = true;
            this.gcb_Run.ItemHeight = 14;
            this.gcb_Run.Location = new System.Drawing.Point(86, 72);
            this.gcb_Run.Name = "gcb_Run";
            this.gcb_Run.NameWidth = 0;
            this.gcb_Run.SelectedRow = null;
            this.gcb_Run.Size = new System.Drawing.Size(781, 20);
            this.gcb_Run.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.gcb_Run.TabIndex = 118;
            // 
            // cb_Sex
            // 
            this.cb_Sex.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cb_Sex.FormattingEnabled = true;
            this.cb_Sex.Items.AddRange(new object[] {
            "M",
            "F",
            "U"});
            this.cb_Sex.Location = new System.Drawing.Point(437, 149);
            this.cb_Sex.Name = "cb_Sex";
            this.cb_Sex.Size = new System.Drawing.Size(54, 21);
            this.cb_Sex.TabIndex = 2;
            this.cb_Sex.Tag = "pt_sex";
            // 
            // tb_MaidenName
            // 
            this.tb_MaidenName.Location = new System.Drawing.Point(759, 149);
            this.tb_MaidenName.MaxLength = 30;
            this.tb_MaidenName.Name = "tb_MaidenName";
            this.tb_MaidenName.Size = new System.Drawing.Size(159, 20);
            this.tb_MaidenName.TabIndex = 8;
            this.tb_MaidenName.Tag = "pt_maidenname";
            // 
            // label71
            // 
            this.label71.AutoSize = true;
            this.label71.Location = new System.Drawing.Point(639, 152);
            this.label71.Name = "label71";
            this.label71.Size = new System.Drawing.Size(114, 13);
            this.label71.TabIndex = 101;
            this.label71.Tag = "lbl_pt_maidenname";
            this.label71.Text = "Mothers Maiden Name";
            // 
            // mtb_dob
            // 
            this.mtb_dob.Location = new System.Drawing.Point(238, 149);
            this.mtb_dob.Mask = "00/00/0000";
            this.mtb_dob.Name = "mtb_dob";
            this.mtb_dob.Size = new System.Drawing.Size(76, 20);
            this.mtb_dob.TabIndex = 1;
            this.mtb_dob.Tag = "pt_dob";
            this.mtb_dob.ValidatingType = typeof(System.DateTime);
            // 
            // mtb_ssn
            // 
            this.mtb_ssn.Location = new System.Drawing.Point(558, 149);
            this.mtb_ssn.Mask = "000-00-0000";
            this.mtb_ssn.Name = "mtb_ssn";
            this.mtb_ssn.Size = new System.Drawing.Size(75, 20);
            this.mtb_ssn.TabIndex = 7;
            this.mtb_ssn.Tag = "pt_ssn";
            // 
            // label30
            // 
            this.label30.AutoSize = true;
            this.label30.Location = new System.Drawing.Point(403, 152);
            this.label30.Name = "label30";
            this.label30.Size = new System.Drawing.Size(28, 13);
            this.label30.TabIndex = 60;
            this.label30.Tag = "lbl_pt_sex";
            this.label30.Text = "Sex:";
            // 
            // tb_MRN
            // 
            this.tb_MRN.Location = new System.Drawing.Point(88, 149);
            this.tb_MRN.MaxLength = 20;
            this.tb_MRN.Name = "tb_MRN";
            this.tb_MRN.Size = new System.Drawing.Size(105, 20);
            this.tb_MRN.TabIndex = 0;
            this.tb_MRN.Tag = "pt_mrn";
            // 
            // tb_Middle
            // 
            this.tb_Middle.Location = new System.Drawing.Point(561, 175);
            this.tb_Middle.MaxLength = 1;
            this.tb_Middle.Name = "tb_Middle";
            this.tb_Middle.Size = new System.Drawing.Size(32, 20);
            this.tb_Middle.TabIndex = 5;
            this.tb_Middle.Tag = "pt_mi";
            // 
            // tb_Fname
            // 
            this.tb_Fname.Location = new System.Drawing.Point(357, 175);
            this.tb_Fname.MaxLength = 30;
            this.tb_Fname.Name = "tb_Fname";
            this.tb_Fname.Size = new System.Drawing.Size(153, 20);
            this.tb_Fname.TabIndex = 4;
            this.tb_Fname.Tag = "pt_fname";
            // 
            // tb_Lname
            // 
            this.tb_Lname.Location = new System.Drawing.Point(88, 175);
            this.tb_Lname.MaxLength = 30;
            this.tb_Lname.Name = "tb_Lname";
            this.tb_Lname.Size = new System.Drawing.Size(198, 20);
            this.tb_Lname.TabIndex = 3;
            this.tb_Lname.Tag = "pt_lname";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(204, 152);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(33, 13);
            this.label6.TabIndex = 5;
            this.label6.Tag = "lbl_pt_dob";
            this.label6.Text = "DOB:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(534, 178);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(18, 13);
            this.label5.TabIndex = 4;
            this.label5.Tag = "lbl_pt_mi";
            this.label5.Text = "Mi";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(325, 178);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(26, 13);
            this.label4.TabIndex = 3;
            this.label4.Tag = "lbl_pt_fname";
            this.label4.Text = "First";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(11, 179);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 2;
            this.label3.Tag = "lbl_pt_lname";
            this.label3.Text = "Name, Last";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(520, 152);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(32, 13);
            this.label2.TabIndex = 1;
            this.label2.Tag = "lbl_pt_ssn";
            this.label2.Text = "SSN:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(11, 153);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(71, 13);
            this.label1.TabIndex = 0;
            this.label1.Tag = "lbl_pt_mrm";
            this.label1.Text = "Patient MRN:";
            // 
            // c1FlexGrid1
            // 
            this.c1FlexGrid1.ColumnInfo = "10,1,0,0,0,95,Columns:1{Caption:\"Analyte\";}\t2{Caption:\"Value\";}\t3{Caption:\"Units\";}\t" +
    "4{Caption:\"Flag\";}\t5{Caption:\"Reference Range\";}\t6{Caption:\"Comments\";}\t";
            this.c1FlexGrid1.Location = new System.Drawing.Point(22, 293);
            this.c1FlexGrid1.Name = "c1FlexGrid1";
            this.c1FlexGrid1.Rows.DefaultSize = 19;
            this.c1FlexGrid1.Size = new System.Drawing.Size(978, 397);
            this.c1FlexGrid1.TabIndex = 52;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(21, 263);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(83, 13);
            this.label10.TabIndex = 54;
            this.label10.Text = "Accepting Tech";
            // 
            // cb_AcceptingTech
            // 
            this.cb_AcceptingTech.FormattingEnabled = true;
            this.cb_AcceptingTech.Location = new System.Drawing.Point(110, 260);
            this.cb_AcceptingTech.Name = "cb_AcceptingTech";
            this.cb_AcceptingTech.Size = new System.Drawing.Size(121, 21);
            this.cb_AcceptingTech.TabIndex = 53;
            // 
            // cResultsXemr
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label10);
            this.Controls.Add(this.cb_AcceptingTech);
            this.Controls.Add(this.c1FlexGrid1);
            this.Controls.Add(this.gb_Patient);
            this.Controls.Add(this.menuStrip1);
            this.Name = "cResultsXemr";
            this.Size = new System.Drawing.Size(1024, 720);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.gb_Patient.ResumeLayout(false);
            this.gb_Patient.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.c1FlexGrid1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem clearToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.GroupBox gb_Patient;
        private xWidgets.GenericComboBoxEx gcb_Run;
        private xWidgets.GenericComboBoxEx gcb_MatchOrder;
        private System.Windows.Forms.TextBox tb_RunTest;
        private System.Windows.Forms.TextBox tb_OrderedTests;
        private System.Windows.Forms.TextBox tb_SampleId;
        private System.Windows.Forms.Label lbl_SampleID;
        private System.Windows.Forms.TextBox tb_AvailableForReview;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.ComboBox cb_OrderingPhysician;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lbl_MatchingCriteria;
        private System.Windows.Forms.Label lbl_MatchOrder;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cb_Sex;
        private System.Windows.Forms.TextBox tb_MaidenName;
        private System.Windows.Forms.Label label71;
        private System.Windows.Forms.MaskedTextBox mtb_dob;
        private System.Windows.Forms.MaskedTextBox mtb_ssn;
        private System.Windows.Forms.Label label30;
        private System.Windows.Forms.TextBox tb_MRN;
        private System.Windows.Forms.TextBox tb_Middle;
        private System.Windows.Forms.TextBox tb_Fname;
        private System.Windows.Forms.TextBox tb_Lname;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1FlexGrid.C1FlexGrid c1FlexGrid1;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.ComboBox cb_AcceptingTech;
    }
}
