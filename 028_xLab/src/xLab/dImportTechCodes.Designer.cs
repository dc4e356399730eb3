namespace xLab {
    partial class dImportTechCodes {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.gb_Step1 = new System.Windows.Forms.GroupBox();
            this.btn_Step1Next = new System.Windows.Forms.Button();
            this.lbl_path = new System.Windows.Forms.Label();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.tb_path = new System.Windows.Forms.TextBox();
            this.gb_Step2 = new System.Windows.Forms.GroupBox();
            this.btn_Exportcsv = new System.Windows.Forms.Button();
            this.btn_Step2Next = new System.Windows.Forms.Button();
            this.fg_List = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.label2 = new System.Windows.Forms.Label();
            this.gb_Instructions = new System.Windows.Forms.GroupBox();
            this.tb_Instructions = new System.Windows.Forms.TextBox();
            this.gb_Progress = new System.Windows.Forms.GroupBox();
            this.btn_Print = new System.Windows.Forms.Button();
            this.btn_Finish = new System.Windows.Forms.Button();
            this.rtb_progress = new System.Windows.Forms.RichTextBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.pb_Progress = new System.Windows.Forms.ProgressBar();
            this.fdb = new System.Windows.Forms.FolderBrowserDialog();
            this.cb_DefaultGroup = new System.Windows.Forms.ComboBox();
            this.cb_DefaultStartup = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.gb_Step1.SuspendLayout();
            this.gb_Step2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_List)).BeginInit();
            this.gb_Instructions.SuspendLayout();
            this.gb_Progress.SuspendLayout();
            this.SuspendLayout();
            // 
            // gb_Step1
            // 
            this.gb_Step1.Controls.Add(this.btn_Step1Next);
            this.gb_Step1.Controls.Add(this.lbl_path);
            this.gb_Step1.Controls.Add(this.btn_Browse);
            this.gb_Step1.Controls.Add(this.tb_path);
            this.gb_Step1.Location = new System.Drawing.Point(5, 187);
            this.gb_Step1.Name = "gb_Step1";
            this.gb_Step1.Size = new System.Drawing.Size(708, 103);
            this.gb_Step1.TabIndex = 37;
            this.gb_Step1.TabStop = false;
            this.gb_Step1.Text = "Step 1";
            // 
            // btn_Step1Next
            // 
            this.btn_Step1Next.Location = new System.Drawing.Point(612, 67);
            this.btn_Step1Next.Name = "btn_Step1Next";
            this.btn_Step1Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Step1Next.TabIndex = 12;
            this.btn_Step1Next.Text = "Next";
            this.btn_Step1Next.UseVisualStyleBackColor = true;
            this.btn_Step1Next.Click += new System.EventHandler(this.btn_Step1Next_Click);
            // 
            // lbl_path
            // 
            this.lbl_path.AutoSize = true;
            this.lbl_path.Location = new System.Drawing.Point(28, 31);
            this.lbl_path.Name = "lbl_path";
            this.lbl_path.Size = new System.Drawing.Size(35, 13);
            this.lbl_path.TabIndex = 11;
            this.lbl_path.Text = "label2";
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new System.Drawing.Point(612, 26);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new System.Drawing.Size(75, 23);
            this.btn_Browse.TabIndex = 10;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
            // 
            // tb_path
            // 
            this.tb_path.Location = new System.Drawing.Point(237, 28);
            this.tb_path.Name = "tb_path";
            this.tb_path.Size = new System.Drawing.Size(352, 20);
            this.tb_path.TabIndex = 9;
            // 
            // gb_Step2
            // 
            this.gb_Step2.Controls.Add(this.btn_Exportcsv);
            this.gb_Step2.Controls.Add(this.btn_Step2Next);
            this.gb_Step2.Controls.Add(this.fg_List);
            this.gb_Step2.Location = new System.Drawing.Point(11, 162);
            this.gb_Step2.Name = "gb_Step2";
            this.gb_Step2.Size = new System.Drawing.Size(824, 436);
            this.gb_Step2.TabIndex = 36;
            this.gb_Step2.TabStop = false;
            this.gb_Step2.Text = "Step 2 Review";
            // 
            // btn_Exportcsv
            // 
            this.btn_Exportcsv.Location = new System.Drawing.Point(613, 390);
            this.btn_Exportcsv.Name = "btn_Exportcsv";
            this.btn_Exportcsv.Size = new System.Drawing.Size(75, 23);
            this.btn_Exportcsv.TabIndex = 17;
            this.btn_Exportcsv.Text = "Export CSV";
            this.btn_Exportcsv.UseVisualStyleBackColor = true;
            this.btn_Exportcsv.Click += new System.EventHandler(this.btn_Exportcsv_Click);
            // 
            // btn_Step2Next
            // 
            this.btn_Step2Next.Location = new System.Drawing.Point(374, 384);
            this.btn_Step2Next.Name = "btn_Step2Next";
            this.btn_Step2Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Step2Next.TabIndex = 16;
            this.btn_Step2Next.Text = "Next";
            this.btn_Step2Next.UseVisualStyleBackColor = true;
            this.btn_Step2Next.Click += new System.EventHandler(this.btn_Step2Next_Click);
            // 
            // fg_List
            // 
            this.fg_List.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t2{Style:\"TextAlign:GeneralCenter;\";}\t";
            this.fg_List.Location = new System.Drawing.Point(6, 31);
            this.fg_List.Name = "fg_List";
            this.fg_List.Rows.DefaultSize = 19;
            this.fg_List.Size = new System.Drawing.Size(785, 345);
            this.fg_List.TabIndex = 15;
            this.fg_List.StartEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_List_StartEdit);
            this.fg_List.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_List_AfterEdit);
            this.fg_List.SetupEditor += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_List_SetupEditor);
            this.fg_List.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler(this.fg_List_ValidateEdit);
            this.fg_List.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_List_CellChecked);
            this.fg_List.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_List_CellChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label2.Location = new System.Drawing.Point(2, 5);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(163, 16);
            this.label2.TabIndex = 35;
            this.label2.Text = "TechCode File Import";
            // 
            // gb_Instructions
            // 
            this.gb_Instructions.Controls.Add(this.tb_Instructions);
            this.gb_Instructions.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Instructions.Location = new System.Drawing.Point(5, 38);
            this.gb_Instructions.Name = "gb_Instructions";
            this.gb_Instructions.Size = new System.Drawing.Size(936, 118);
            this.gb_Instructions.TabIndex = 34;
            this.gb_Instructions.TabStop = false;
            this.gb_Instructions.Text = "Instructions";
            // 
            // tb_Instructions
            // 
            this.tb_Instructions.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.tb_Instructions.Location = new System.Drawing.Point(17, 19);
            this.tb_Instructions.Multiline = true;
            this.tb_Instructions.Name = "tb_Instructions";
            this.tb_Instructions.ReadOnly = true;
            this.tb_Instructions.Size = new System.Drawing.Size(906, 93);
            this.tb_Instructions.TabIndex = 0;
            // 
            // gb_Progress
            // 
            this.gb_Progress.Controls.Add(this.btn_Print);
            this.gb_Progress.Controls.Add(this.btn_Finish);
            this.gb_Progress.Controls.Add(this.rtb_progress);
            this.gb_Progress.Location = new System.Drawing.Point(574, 156);
            this.gb_Progress.Name = "gb_Progress";
            this.gb_Progress.Size = new System.Drawing.Size(446, 332);
            this.gb_Progress.TabIndex = 33;
            this.gb_Progress.TabStop = false;
            this.gb_Progress.Text = "Import Progress";
            this.gb_Progress.Visible = false;
            // 
            // btn_Print
            // 
            this.btn_Print.Location = new System.Drawing.Point(42, 286);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(75, 23);
            this.btn_Print.TabIndex = 8;
            this.btn_Print.Text = "Print";
            this.btn_Print.UseVisualStyleBackColor = true;
            this.btn_Print.Click += new System.EventHandler(this.btn_Print_Click);
            // 
            // btn_Finish
            // 
            this.btn_Finish.Location = new System.Drawing.Point(319, 286);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Size = new System.Drawing.Size(75, 23);
            this.btn_Finish.TabIndex = 7;
            this.btn_Finish.Text = "Finish";
            this.btn_Finish.UseVisualStyleBackColor = true;
            this.btn_Finish.Click += new System.EventHandler(this.btn_Finish_Click);
            // 
            // rtb_progress
            // 
            this.rtb_progress.Location = new System.Drawing.Point(17, 19);
            this.rtb_progress.Name = "rtb_progress";
            this.rtb_progress.Size = new System.Drawing.Size(410, 226);
            this.rtb_progress.TabIndex = 6;
            this.rtb_progress.Text = "";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(866, 599);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 32;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // pb_Progress
            // 
            this.pb_Progress.Location = new System.Drawing.Point(70, 599);
            this.pb_Progress.Name = "pb_Progress";
            this.pb_Progress.Size = new System.Drawing.Size(554, 23);
            this.pb_Progress.TabIndex = 31;
            this.pb_Progress.Visible = false;
            // 
            // cb_DefaultGroup
            // 
            this.cb_DefaultGroup.FormattingEnabled = true;
            this.cb_DefaultGroup.Location = new System.Drawing.Point(327, 17);
            this.cb_DefaultGroup.Name = "cb_DefaultGroup";
            this.cb_DefaultGroup.Size = new System.Drawing.Size(121, 21);
            this.cb_DefaultGroup.TabIndex = 38;
            // 
            // cb_DefaultStartup
            // 
            this.cb_DefaultStartup.FormattingEnabled = true;
            this.cb_DefaultStartup.Location = new System.Drawing.Point(652, 17);
            this.cb_DefaultStartup.Name = "cb_DefaultStartup";
            this.cb_DefaultStartup.Size = new System.Drawing.Size(121, 21);
            this.cb_DefaultStartup.TabIndex = 39;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(239, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 40;
            this.label1.Text = "Default Group";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(531, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(115, 13);
            this.label3.TabIndex = 41;
            this.label3.Text = "Default Startup Screen";
            // 
            // dImportTechCodes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 662);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cb_DefaultStartup);
            this.Controls.Add(this.cb_DefaultGroup);
            this.Controls.Add(this.gb_Step1);
            this.Controls.Add(this.gb_Progress);
            this.Controls.Add(this.gb_Step2);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.gb_Instructions);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.pb_Progress);
            this.Name = "dImportTechCodes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dImportTechCodes";
            this.Shown += new System.EventHandler(this.dImportTechCodes_Shown);
            this.gb_Step1.ResumeLayout(false);
            this.gb_Step1.PerformLayout();
            this.gb_Step2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_List)).EndInit();
            this.gb_Instructions.ResumeLayout(false);
            this.gb_Instructions.PerformLayout();
            this.gb_Progress.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.GroupBox gb_Step1;
        private System.Windows.Forms.Button btn_Step1Next;
        private System.Windows.Forms.Label lbl_path;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.TextBox tb_path;
        private System.Windows.Forms.GroupBox gb_Step2;
        private System.Windows.Forms.Button btn_Step2Next;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gb_Instructions;
        private System.Windows.Forms.TextBox tb_Instructions;
        private System.Windows.Forms.GroupBox gb_Progress;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.Button btn_Finish;
        private System.Windows.Forms.RichTextBox rtb_progress;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ProgressBar pb_Progress;
        private System.Windows.Forms.FolderBrowserDialog fdb;
        private System.Windows.Forms.ComboBox cb_DefaultGroup;
        private System.Windows.Forms.ComboBox cb_DefaultStartup;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_List;
        private System.Windows.Forms.Button btn_Exportcsv;
    }
}
