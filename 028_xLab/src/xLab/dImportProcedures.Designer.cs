namespace xLab
{
    partial class dImportProcedures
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dImportProcedures));
            this.label2 = new System.Windows.Forms.Label();
            this.gb_Instructions = new System.Windows.Forms.GroupBox();
            this.tb_Instructions = new System.Windows.Forms.TextBox();
            this.gb_Step2 = new System.Windows.Forms.GroupBox();
            this.cb_DefaultContainer = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tb_DefaultVol = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.btn_Step2Next = new System.Windows.Forms.Button();
            this.fg_List = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_Step1 = new System.Windows.Forms.GroupBox();
            this.btn_Step1Next = new System.Windows.Forms.Button();
            this.lbl_path = new System.Windows.Forms.Label();
            this.btn_Browse = new System.Windows.Forms.Button();
            this.tb_path = new System.Windows.Forms.TextBox();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.pb_Progress = new System.Windows.Forms.ProgressBar();
            this.gb_Progress = new System.Windows.Forms.GroupBox();
            this.btn_ProgressNext = new System.Windows.Forms.Button();
            this.btn_Print = new System.Windows.Forms.Button();
            this.btn_Finish = new System.Windows.Forms.Button();
            this.rtb_progress = new System.Windows.Forms.RichTextBox();
            this.fbd = new System.Windows.Forms.FolderBrowserDialog();
            this.gb_Intro = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_WebNext = new System.Windows.Forms.Button();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.btn_ExpCVS = new System.Windows.Forms.Button();
            this.gb_Instructions.SuspendLayout();
            this.gb_Step2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_List)).BeginInit();
            this.gb_Step1.SuspendLayout();
            this.gb_Progress.SuspendLayout();
            this.gb_Intro.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(102)))), ((int)(((byte)(0)))));
            this.label2.Location = new System.Drawing.Point(12, 28);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(166, 16);
            this.label2.TabIndex = 36;
            this.label2.Text = "Procedure File Import";
            // 
            // gb_Instructions
            // 
            this.gb_Instructions.Controls.Add(this.tb_Instructions);
            this.gb_Instructions.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Instructions.Location = new System.Drawing.Point(15, 47);
            this.gb_Instructions.Name = "gb_Instructions";
            this.gb_Instructions.Size = new System.Drawing.Size(936, 118);
            this.gb_Instructions.TabIndex = 37;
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
            // gb_Step2
            // 
            this.gb_Step2.Controls.Add(this.btn_ExpCVS);
            this.gb_Step2.Controls.Add(this.cb_DefaultContainer);
            this.gb_Step2.Controls.Add(this.label4);
            this.gb_Step2.Controls.Add(this.tb_DefaultVol);
            this.gb_Step2.Controls.Add(this.label3);
            this.gb_Step2.Controls.Add(this.btn_Step2Next);
            this.gb_Step2.Controls.Add(this.fg_List);
            this.gb_Step2.Location = new System.Drawing.Point(184, 15);
            this.gb_Step2.Name = "gb_Step2";
            this.gb_Step2.Size = new System.Drawing.Size(824, 511);
            this.gb_Step2.TabIndex = 47;
            this.gb_Step2.TabStop = false;
            this.gb_Step2.Text = "Step 2 Review";
            // 
            // cb_DefaultContainer
            // 
            this.cb_DefaultContainer.FormattingEnabled = true;
            this.cb_DefaultContainer.Location = new System.Drawing.Point(448, 27);
            this.cb_DefaultContainer.Name = "cb_DefaultContainer";
            this.cb_DefaultContainer.Size = new System.Drawing.Size(343, 21);
            this.cb_DefaultContainer.TabIndex = 20;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(253, 30);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(138, 13);
            this.label4.TabIndex = 19;
            this.label4.Text = "Default Collection Container";
            // 
            // tb_DefaultVol
            // 
            this.tb_DefaultVol.Location = new System.Drawing.Point(119, 27);
            this.tb_DefaultVol.Name = "tb_DefaultVol";
            this.tb_DefaultVol.Size = new System.Drawing.Size(86, 20);
            this.tb_DefaultVol.TabIndex = 18;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 30);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(79, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Default Volume";
            // 
            // btn_Step2Next
            // 
            this.btn_Step2Next.Location = new System.Drawing.Point(376, 423);
            this.btn_Step2Next.Name = "btn_Step2Next";
            this.btn_Step2Next.Size = new System.Drawing.Size(75, 23);
            this.btn_Step2Next.TabIndex = 16;
            this.btn_Step2Next.Text = "Next";
            this.btn_Step2Next.UseVisualStyleBackColor = true;
            this.btn_Step2Next.Click += new System.EventHandler(this.btn_Step2Next_Click);
            // 
            // fg_List
            // 
            this.fg_List.AllowFiltering = true;
            this.fg_List.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_List.Location = new System.Drawing.Point(6, 58);
            this.fg_List.Name = "fg_List";
            this.fg_List.Rows.DefaultSize = 19;
            this.fg_List.Size = new System.Drawing.Size(785, 359);
            this.fg_List.TabIndex = 15;
            this.fg_List.CellChecked += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_List_CellChecked);
            this.fg_List.CellChanged += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_List_CellChanged);
            this.fg_List.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_List_MouseUp);
            // 
            // gb_Step1
            // 
            this.gb_Step1.Controls.Add(this.btn_Step1Next);
            this.gb_Step1.Controls.Add(this.lbl_path);
            this.gb_Step1.Controls.Add(this.btn_Browse);
            this.gb_Step1.Controls.Add(this.tb_path);
            this.gb_Step1.Location = new System.Drawing.Point(15, 171);
            this.gb_Step1.Name = "gb_Step1";
            this.gb_Step1.Size = new System.Drawing.Size(708, 103);
            this.gb_Step1.TabIndex = 38;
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
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(864, 614);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 41;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // pb_Progress
            // 
            this.pb_Progress.Location = new System.Drawing.Point(68, 614);
            this.pb_Progress.Name = "pb_Progress";
            this.pb_Progress.Size = new System.Drawing.Size(554, 23);
            this.pb_Progress.TabIndex = 40;
            this.pb_Progress.Visible = false;
            // 
            // gb_Progress
            // 
            this.gb_Progress.Controls.Add(this.btn_ProgressNext);
            this.gb_Progress.Controls.Add(this.btn_Print);
            this.gb_Progress.Controls.Add(this.btn_Finish);
            this.gb_Progress.Controls.Add(this.rtb_progress);
            this.gb_Progress.Location = new System.Drawing.Point(21, 281);
            this.gb_Progress.Name = "gb_Progress";
            this.gb_Progress.Size = new System.Drawing.Size(871, 327);
            this.gb_Progress.TabIndex = 42;
            this.gb_Progress.TabStop = false;
            this.gb_Progress.Text = "Import Progress";
            this.gb_Progress.Visible = false;
            // 
            // btn_ProgressNext
            // 
            this.btn_ProgressNext.Location = new System.Drawing.Point(640, 286);
            this.btn_ProgressNext.Name = "btn_ProgressNext";
            this.btn_ProgressNext.Size = new System.Drawing.Size(75, 23);
            this.btn_ProgressNext.TabIndex = 9;
            this.btn_ProgressNext.Text = "Next";
            this.btn_ProgressNext.UseVisualStyleBackColor = true;
            this.btn_ProgressNext.Click += new System.EventHandler(this.btn_ProgressNext_Click);
            // 
            // btn_Print
            // 
            this.btn_Print.Location = new System.Drawing.Point(42, 286);
            this.btn_Print.Name = "btn_Print";
            this.btn_Print.Size = new System.Drawing.Size(75, 23);
            this.btn_Print.TabIndex = 8;
            this.btn_Print.Text = "Print";
            this.btn_Print.UseVisualStyleBackColor = true;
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
            this.rtb_progress.Size = new System.Drawing.Size(821, 226);
            this.rtb_progress.TabIndex = 6;
            this.rtb_progress.Text = "";
            // 
            // gb_Intro
            // 
            this.gb_Intro.Controls.Add(this.label1);
            this.gb_Intro.Controls.Add(this.btn_WebNext);
            this.gb_Intro.Location = new System.Drawing.Point(898, 218);
            this.gb_Intro.Name = "gb_Intro";
            this.gb_Intro.Size = new System.Drawing.Size(119, 263);
            this.gb_Intro.TabIndex = 44;
            this.gb_Intro.TabStop = false;
            this.gb_Intro.Text = "Introduction";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 12F, ((System.Drawing.FontStyle)((System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))), System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(19, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(560, 72);
            this.label1.TabIndex = 45;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // btn_WebNext
            // 
            this.btn_WebNext.Location = new System.Drawing.Point(508, 134);
            this.btn_WebNext.Name = "btn_WebNext";
            this.btn_WebNext.Size = new System.Drawing.Size(75, 23);
            this.btn_WebNext.TabIndex = 44;
            this.btn_WebNext.Text = "Next";
            this.btn_WebNext.UseVisualStyleBackColor = true;
            this.btn_WebNext.Click += new System.EventHandler(this.btn_WebNext_Click);
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1008, 24);
            this.menuStrip1.TabIndex = 46;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            this.helpToolStripMenuItem.Click += new System.EventHandler(this.helpToolStripMenuItem_Click);
            // 
            // btn_ExpCVS
            // 
            this.btn_ExpCVS.Location = new System.Drawing.Point(656, 434);
            this.btn_ExpCVS.Name = "btn_ExpCVS";
            this.btn_ExpCVS.Size = new System.Drawing.Size(75, 23);
            this.btn_ExpCVS.TabIndex = 21;
            this.btn_ExpCVS.Text = "Export CVS";
            this.btn_ExpCVS.UseVisualStyleBackColor = true;
            this.btn_ExpCVS.Click += new System.EventHandler(this.btn_ExpCVS_Click);
            // 
            // dImportProcedures
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 662);
            this.Controls.Add(this.gb_Step2);
            this.Controls.Add(this.gb_Intro);
            this.Controls.Add(this.gb_Progress);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.pb_Progress);
            this.Controls.Add(this.gb_Step1);
            this.Controls.Add(this.gb_Instructions);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.menuStrip1);
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "dImportProcedures";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Import Procedures";
            this.Shown += new System.EventHandler(this.dImportProcedures_Shown);
            this.gb_Instructions.ResumeLayout(false);
            this.gb_Instructions.PerformLayout();
            this.gb_Step2.ResumeLayout(false);
            this.gb_Step2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_List)).EndInit();
            this.gb_Step1.ResumeLayout(false);
            this.gb_Step1.PerformLayout();
            this.gb_Progress.ResumeLayout(false);
            this.gb_Intro.ResumeLayout(false);
            this.gb_Intro.PerformLayout();
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.GroupBox gb_Instructions;
        private System.Windows.Forms.TextBox tb_Instructions;
        private System.Windows.Forms.GroupBox gb_Step1;
        private System.Windows.Forms.Button btn_Step1Next;
        private System.Windows.Forms.Label lbl_path;
        private System.Windows.Forms.Button btn_Browse;
        private System.Windows.Forms.TextBox tb_path;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.ProgressBar pb_Progress;
        private System.Windows.Forms.GroupBox gb_Progress;
        private System.Windows.Forms.Button btn_Print;
        private System.Windows.Forms.Button btn_Finish;
        private System.Windows.Forms.RichTextBox rtb_progress;
        private System.Windows.Forms.FolderBrowserDialog fbd;
        private System.Windows.Forms.Button btn_ProgressNext;
        private System.Windows.Forms.GroupBox gb_Intro;
        private System.Windows.Forms.Button btn_WebNext;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gb_Step2;
        private System.Windows.Forms.Button btn_Step2Next;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_List;
        private System.Windows.Forms.ComboBox cb_DefaultContainer;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tb_DefaultVol;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btn_ExpCVS;
    }
}
