namespace xLab
{
    partial class dQcRecalculate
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
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.gb_Reset = new System.Windows.Forms.GroupBox();
            this.ctl_SelectOutput = new xLab.SelectQcOutput();
            this.ntb_NewMean = new xWidgets.decimalTextBox();
            this.tb_OldMean = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_Done = new System.Windows.Forms.Button();
            this.lbl_Value = new System.Windows.Forms.Label();
            this.pb_Value = new System.Windows.Forms.ProgressBar();
            this.label3 = new System.Windows.Forms.Label();
            this.tb_Reason = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dtb_Start = new xWidgets.DateTextBox();
            this.btn_StartReset = new System.Windows.Forms.Button();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.gViewer1 = new GhostViewer.gViewer();
            this.lbl_Outputting = new System.Windows.Forms.Label();
            this.lbl_ReportRequired = new System.Windows.Forms.Label();
            this.gb_Reset.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.OrangeRed;
            this.label1.Location = new System.Drawing.Point(16, 10);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(129, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "Reset QC values";
            // 
            // gb_Reset
            // 
            this.gb_Reset.Controls.Add(this.lbl_ReportRequired);
            this.gb_Reset.Controls.Add(this.ctl_SelectOutput);
            this.gb_Reset.Controls.Add(this.ntb_NewMean);
            this.gb_Reset.Controls.Add(this.tb_OldMean);
            this.gb_Reset.Controls.Add(this.label5);
            this.gb_Reset.Controls.Add(this.label4);
            this.gb_Reset.Controls.Add(this.btn_Done);
            this.gb_Reset.Controls.Add(this.lbl_Value);
            this.gb_Reset.Controls.Add(this.pb_Value);
            this.gb_Reset.Controls.Add(this.label3);
            this.gb_Reset.Controls.Add(this.tb_Reason);
            this.gb_Reset.Controls.Add(this.label2);
            this.gb_Reset.Controls.Add(this.dtb_Start);
            this.gb_Reset.Controls.Add(this.btn_StartReset);
            this.gb_Reset.Location = new System.Drawing.Point(19, 38);
            this.gb_Reset.Name = "gb_Reset";
            this.gb_Reset.Size = new System.Drawing.Size(966, 229);
            this.gb_Reset.TabIndex = 1;
            this.gb_Reset.TabStop = false;
            this.gb_Reset.Text = "groupBox1";
            // 
            // ctl_SelectOutput
            // 
            this.ctl_SelectOutput.Location = new System.Drawing.Point(6, 107);
            this.ctl_SelectOutput.Name = "ctl_SelectOutput";
            this.ctl_SelectOutput.Size = new System.Drawing.Size(874, 53);
            this.ctl_SelectOutput.TabIndex = 14;
            // 
            // ntb_NewMean
            // 
            this.ntb_NewMean.Format = "##,###.00";
            this.ntb_NewMean.Location = new System.Drawing.Point(589, 27);
            this.ntb_NewMean.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.ntb_NewMean.Minimum = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.ntb_NewMean.Name = "ntb_NewMean";
            this.ntb_NewMean.Size = new System.Drawing.Size(100, 20);
            this.ntb_NewMean.TabIndex = 13;
            this.ntb_NewMean.Text = ".00";
            // 
            // tb_OldMean
            // 
            this.tb_OldMean.Location = new System.Drawing.Point(376, 26);
            this.tb_OldMean.Name = "tb_OldMean";
            this.tb_OldMean.Size = new System.Drawing.Size(76, 20);
            this.tb_OldMean.TabIndex = 12;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(524, 30);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "New Mean";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(317, 29);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 13);
            this.label4.TabIndex = 10;
            this.label4.Text = "Old Mean";
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(885, 137);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 9;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Visible = false;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // lbl_Value
            // 
            this.lbl_Value.AutoSize = true;
            this.lbl_Value.Location = new System.Drawing.Point(15, 180);
            this.lbl_Value.Name = "lbl_Value";
            this.lbl_Value.Size = new System.Drawing.Size(34, 13);
            this.lbl_Value.TabIndex = 8;
            this.lbl_Value.Text = "Value";
            // 
            // pb_Value
            // 
            this.pb_Value.Location = new System.Drawing.Point(55, 180);
            this.pb_Value.Name = "pb_Value";
            this.pb_Value.Size = new System.Drawing.Size(905, 13);
            this.pb_Value.TabIndex = 6;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(18, 55);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(152, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Reason for Adjusting the mean";
            // 
            // tb_Reason
            // 
            this.tb_Reason.Location = new System.Drawing.Point(18, 71);
            this.tb_Reason.MaxLength = 80;
            this.tb_Reason.Name = "tb_Reason";
            this.tb_Reason.Size = new System.Drawing.Size(600, 20);
            this.tb_Reason.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(15, 26);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(157, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Effective Date of Mean Change";
            // 
            // dtb_Start
            // 
            this.dtb_Start.AllowEmpty = false;
            this.dtb_Start.AllowFuture = false;
            this.dtb_Start.DateFormat = null;
            this.dtb_Start.DateMask = "00/00/0000";
            this.dtb_Start.Datetime = new System.DateTime(((long)(0)));
            this.dtb_Start.Location = new System.Drawing.Point(188, 23);
            this.dtb_Start.Mask = "00/00/0000";
            this.dtb_Start.Name = "dtb_Start";
            this.dtb_Start.Size = new System.Drawing.Size(72, 20);
            this.dtb_Start.TabIndex = 2;
            this.dtb_Start.ValidatingType = typeof(System.DateTime);
            this.dtb_Start.ValidationError = "";
            this.dtb_Start.TextChanged += new System.EventHandler(this.dtb_Start_TextChanged);
            // 
            // btn_StartReset
            // 
            this.btn_StartReset.Location = new System.Drawing.Point(647, 71);
            this.btn_StartReset.Name = "btn_StartReset";
            this.btn_StartReset.Size = new System.Drawing.Size(75, 23);
            this.btn_StartReset.TabIndex = 1;
            this.btn_StartReset.Text = "Start";
            this.btn_StartReset.UseVisualStyleBackColor = true;
            this.btn_StartReset.Click += new System.EventHandler(this.btn_StartReset_Click);
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gViewer1
            // 
            this.gViewer1.Location = new System.Drawing.Point(12, 273);
            this.gViewer1.Name = "gViewer1";
            this.gViewer1.Size = new System.Drawing.Size(973, 378);
            this.gViewer1.TabIndex = 42;
            // 
            // lbl_Outputting
            // 
            this.lbl_Outputting.AutoSize = true;
            this.lbl_Outputting.Location = new System.Drawing.Point(372, 15);
            this.lbl_Outputting.Name = "lbl_Outputting";
            this.lbl_Outputting.Size = new System.Drawing.Size(35, 13);
            this.lbl_Outputting.TabIndex = 43;
            this.lbl_Outputting.Text = "label6";
            // 
            // lbl_ReportRequired
            // 
            this.lbl_ReportRequired.AutoSize = true;
            this.lbl_ReportRequired.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_ReportRequired.ForeColor = System.Drawing.Color.Red;
            this.lbl_ReportRequired.Location = new System.Drawing.Point(735, 201);
            this.lbl_ReportRequired.Name = "lbl_ReportRequired";
            this.lbl_ReportRequired.Size = new System.Drawing.Size(208, 13);
            this.lbl_ReportRequired.TabIndex = 15;
            this.lbl_ReportRequired.Text = "You are required to output a report!";
            this.lbl_ReportRequired.Visible = false;
            // 
            // dQcRecalculate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 671);
            this.Controls.Add(this.lbl_Outputting);
            this.Controls.Add(this.gViewer1);
            this.Controls.Add(this.gb_Reset);
            this.Controls.Add(this.label1);
            this.Name = "dQcRecalculate";
            this.Text = "dQcRecalculate";
            this.Shown += new System.EventHandler(this.dQcRecalculate_Shown);
            this.gb_Reset.ResumeLayout(false);
            this.gb_Reset.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gb_Reset;
        private System.Windows.Forms.Button btn_StartReset;
        private xWidgets.DateTextBox dtb_Start;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tb_Reason;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.ProgressBar pb_Value;
        private System.Windows.Forms.Label lbl_Value;
        private System.Windows.Forms.Button btn_Done;
        private xWidgets.decimalTextBox ntb_NewMean;
        private System.Windows.Forms.TextBox tb_OldMean;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private SelectQcOutput ctl_SelectOutput;
        private GhostViewer.gViewer gViewer1;
        private System.Windows.Forms.Label lbl_Outputting;
        private System.Windows.Forms.Label lbl_ReportRequired;
    }
}
