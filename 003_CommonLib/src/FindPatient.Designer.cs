namespace CommonLib
{
    partial class FindPatient
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_NewVisit = new System.Windows.Forms.Button();
            this.btn_NewAccession = new System.Windows.Forms.Button();
            this.btn_selectAccession = new System.Windows.Forms.Button();
            this.btn_EditDemographics = new System.Windows.Forms.Button();
            this.btn_Select = new System.Windows.Forms.Button();
            this.fg_Orders = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Samples = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_visits = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.fg_Patients = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Match = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Orders)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Samples)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_visits)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Patients)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 29);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 13);
            this.label1.TabIndex = 4;
            this.label1.Text = "Patients";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(684, 29);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 5;
            this.label2.Text = "Encounters";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 409);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(47, 13);
            this.label3.TabIndex = 6;
            this.label3.Text = "Samples";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(578, 409);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 7;
            this.label4.Text = "Orders";
            // 
            // btn_NewVisit
            // 
            this.btn_NewVisit.Location = new System.Drawing.Point(602, 160);
            this.btn_NewVisit.Name = "btn_NewVisit";
            this.btn_NewVisit.Size = new System.Drawing.Size(315, 31);
            this.btn_NewVisit.TabIndex = 8;
            this.btn_NewVisit.Text = "New Encounter";
            this.btn_NewVisit.UseVisualStyleBackColor = true;
            this.btn_NewVisit.Visible = false;
            this.btn_NewVisit.Click += new System.EventHandler(this.NewVisit_Click);
            // 
            // btn_NewAccession
            // 
            this.btn_NewAccession.Location = new System.Drawing.Point(602, 272);
            this.btn_NewAccession.Name = "btn_NewAccession";
            this.btn_NewAccession.Size = new System.Drawing.Size(315, 23);
            this.btn_NewAccession.TabIndex = 9;
            this.btn_NewAccession.Text = "button1";
            this.btn_NewAccession.UseVisualStyleBackColor = true;
            this.btn_NewAccession.Visible = false;
            this.btn_NewAccession.Click += new System.EventHandler(this.NewSample_Click);
            // 
            // btn_selectAccession
            // 
            this.btn_selectAccession.Location = new System.Drawing.Point(602, 301);
            this.btn_selectAccession.Name = "btn_selectAccession";
            this.btn_selectAccession.Size = new System.Drawing.Size(315, 25);
            this.btn_selectAccession.TabIndex = 10;
            this.btn_selectAccession.Text = "button1";
            this.btn_selectAccession.UseVisualStyleBackColor = true;
            this.btn_selectAccession.Visible = false;
            this.btn_selectAccession.Click += new System.EventHandler(this.EditSample_Click);
            // 
            // btn_EditDemographics
            // 
            this.btn_EditDemographics.Location = new System.Drawing.Point(602, 197);
            this.btn_EditDemographics.Name = "btn_EditDemographics";
            this.btn_EditDemographics.Size = new System.Drawing.Size(315, 33);
            this.btn_EditDemographics.TabIndex = 11;
            this.btn_EditDemographics.Text = "Edit Patient Demographics";
            this.btn_EditDemographics.UseVisualStyleBackColor = true;
            this.btn_EditDemographics.Visible = false;
            this.btn_EditDemographics.Click += new System.EventHandler(this.EditDemographics_Click);
            // 
            // btn_Select
            // 
            this.btn_Select.Location = new System.Drawing.Point(602, 236);
            this.btn_Select.Name = "btn_Select";
            this.btn_Select.Size = new System.Drawing.Size(315, 30);
            this.btn_Select.TabIndex = 12;
            this.btn_Select.Text = "Select";
            this.btn_Select.UseVisualStyleBackColor = true;
            this.btn_Select.Click += new System.EventHandler(this.Select_Click);
            // 
            // fg_Orders
            // 
            this.fg_Orders.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t2{Width:161;}\t";
            this.fg_Orders.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Orders.Location = new System.Drawing.Point(571, 425);
            this.fg_Orders.Name = "fg_Orders";
            this.fg_Orders.Rows.DefaultSize = 19;
            this.fg_Orders.Size = new System.Drawing.Size(346, 225);
            this.fg_Orders.TabIndex = 3;
            // 
            // fg_Samples
            // 
            this.fg_Samples.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Samples.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Samples.Location = new System.Drawing.Point(12, 425);
            this.fg_Samples.Name = "fg_Samples";
            this.fg_Samples.Rows.DefaultSize = 19;
            this.fg_Samples.Size = new System.Drawing.Size(401, 184);
            this.fg_Samples.TabIndex = 2;
            this.fg_Samples.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Sample_MouseUp);
            // 
            // fg_visits
            // 
            this.fg_visits.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_visits.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_visits.Location = new System.Drawing.Point(602, 45);
            this.fg_visits.Name = "fg_visits";
            this.fg_visits.Rows.DefaultSize = 19;
            this.fg_visits.Size = new System.Drawing.Size(240, 98);
            this.fg_visits.TabIndex = 1;
            this.fg_visits.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Visit_MouseUp);
            // 
            // fg_Patients
            // 
            this.fg_Patients.ColumnInfo = "10,1,0,0,0,95,Columns:0{Width:29;Visible:False;}\t";
            this.fg_Patients.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            this.fg_Patients.Location = new System.Drawing.Point(12, 45);
            this.fg_Patients.Name = "fg_Patients";
            this.fg_Patients.Rows.DefaultSize = 19;
            this.fg_Patients.Size = new System.Drawing.Size(559, 281);
            this.fg_Patients.TabIndex = 0;
            this.fg_Patients.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_Patient_MouseUp);
            // 
            // btn_Match
            // 
            this.btn_Match.Location = new System.Drawing.Point(203, 615);
            this.btn_Match.Name = "btn_Match";
            this.btn_Match.Size = new System.Drawing.Size(336, 35);
            this.btn_Match.TabIndex = 13;
            this.btn_Match.Text = "Match to";
            this.btn_Match.UseVisualStyleBackColor = true;
            this.btn_Match.Click += new System.EventHandler(this.btn_Match_Click);
            // 
            // FindPatient
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.btn_Match);
            this.Controls.Add(this.btn_Select);
            this.Controls.Add(this.btn_EditDemographics);
            this.Controls.Add(this.btn_selectAccession);
            this.Controls.Add(this.btn_NewAccession);
            this.Controls.Add(this.btn_NewVisit);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fg_Orders);
            this.Controls.Add(this.fg_Samples);
            this.Controls.Add(this.fg_visits);
            this.Controls.Add(this.fg_Patients);
            this.Name = "FindPatient";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "xLab - Patient Look Up";
            this.Load += new System.EventHandler(this.FindPatient_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Orders)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Samples)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_visits)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Patients)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btn_NewVisit;
        private System.Windows.Forms.Button btn_NewAccession;
        private System.Windows.Forms.Button btn_selectAccession;
        private System.Windows.Forms.Button btn_EditDemographics;
        private System.Windows.Forms.Button btn_Select;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Orders;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Samples;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_visits;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Patients;
        private System.Windows.Forms.Button btn_Match;
    }
}
