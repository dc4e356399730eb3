namespace xLab
{
    partial class dLoinc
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
            this.lb_Class = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tb_SelectedLOINC = new System.Windows.Forms.TextBox();
            this.btn_Accept = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.tb_xLabCode = new System.Windows.Forms.TextBox();
            this.tb_xLabName = new System.Windows.Forms.TextBox();
            this.fg_LoincCodes = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_LoincCodes)).BeginInit();
            this.SuspendLayout();
            // 
            // lb_Class
            // 
            this.lb_Class.FormattingEnabled = true;
            this.lb_Class.Location = new System.Drawing.Point(12, 33);
            this.lb_Class.Name = "lb_Class";
            this.lb_Class.Size = new System.Drawing.Size(120, 147);
            this.lb_Class.TabIndex = 0;
            this.lb_Class.SelectedIndexChanged += new System.EventHandler(this.lb_Class_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(155, 38);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(112, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Selected LOINC Code";
            // 
            // tb_SelectedLOINC
            // 
            this.tb_SelectedLOINC.Enabled = false;
            this.tb_SelectedLOINC.Location = new System.Drawing.Point(283, 35);
            this.tb_SelectedLOINC.Name = "tb_SelectedLOINC";
            this.tb_SelectedLOINC.Size = new System.Drawing.Size(117, 20);
            this.tb_SelectedLOINC.TabIndex = 3;
            // 
            // btn_Accept
            // 
            this.btn_Accept.Location = new System.Drawing.Point(438, 33);
            this.btn_Accept.Name = "btn_Accept";
            this.btn_Accept.Size = new System.Drawing.Size(75, 23);
            this.btn_Accept.TabIndex = 4;
            this.btn_Accept.Text = "Accept";
            this.btn_Accept.UseVisualStyleBackColor = true;
            this.btn_Accept.Click += new System.EventHandler(this.btn_Accept_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(860, 33);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 5;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(537, 53);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(81, 13);
            this.label2.TabIndex = 6;
            this.label2.Text = "For xLab Result";
            // 
            // tb_xLabCode
            // 
            this.tb_xLabCode.Location = new System.Drawing.Point(624, 36);
            this.tb_xLabCode.Name = "tb_xLabCode";
            this.tb_xLabCode.Size = new System.Drawing.Size(77, 20);
            this.tb_xLabCode.TabIndex = 7;
            // 
            // tb_xLabName
            // 
            this.tb_xLabName.Location = new System.Drawing.Point(624, 62);
            this.tb_xLabName.Name = "tb_xLabName";
            this.tb_xLabName.Size = new System.Drawing.Size(196, 20);
            this.tb_xLabName.TabIndex = 8;
            // 
            // fg_LoincCodes
            // 
            this.fg_LoincCodes.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_LoincCodes.Location = new System.Drawing.Point(138, 85);
            this.fg_LoincCodes.Name = "fg_LoincCodes";
            this.fg_LoincCodes.Rows.DefaultSize = 19;
            this.fg_LoincCodes.Size = new System.Drawing.Size(797, 585);
            this.fg_LoincCodes.TabIndex = 1;
            // 
            // dLoinc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 682);
            this.Controls.Add(this.tb_xLabName);
            this.Controls.Add(this.tb_xLabCode);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Accept);
            this.Controls.Add(this.tb_SelectedLOINC);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fg_LoincCodes);
            this.Controls.Add(this.lb_Class);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dLoinc";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dLoinc";
            this.Shown += new System.EventHandler(this.dLoinc_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_LoincCodes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ListBox lb_Class;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tb_SelectedLOINC;
        private System.Windows.Forms.Button btn_Accept;
        private System.Windows.Forms.Button btn_Cancel;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_LoincCodes;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tb_xLabCode;
        private System.Windows.Forms.TextBox tb_xLabName;
    }
}
