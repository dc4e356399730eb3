namespace xLab
{
    partial class dWorklistLabels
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
            this.lbl_PrintFor = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_SelectAll = new System.Windows.Forms.Button();
            this.btn_DeselectAll = new System.Windows.Forms.Button();
            this.fg_ReDownload = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.btn_PrintLabels = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReDownload)).BeginInit();
            this.SuspendLayout();
            // 
            // lbl_PrintFor
            // 
            this.lbl_PrintFor.AutoSize = true;
            this.lbl_PrintFor.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_PrintFor.Location = new System.Drawing.Point(12, 9);
            this.lbl_PrintFor.Name = "lbl_PrintFor";
            this.lbl_PrintFor.Size = new System.Drawing.Size(121, 16);
            this.lbl_PrintFor.TabIndex = 0;
            this.lbl_PrintFor.Text = "Print Labels For:";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 66);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(172, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Select Continers to Print Lables for:";
            // 
            // btn_SelectAll
            // 
            this.btn_SelectAll.Location = new System.Drawing.Point(221, 61);
            this.btn_SelectAll.Name = "btn_SelectAll";
            this.btn_SelectAll.Size = new System.Drawing.Size(75, 23);
            this.btn_SelectAll.TabIndex = 3;
            this.btn_SelectAll.Text = "Select All";
            this.btn_SelectAll.UseVisualStyleBackColor = true;
            this.btn_SelectAll.Click += new System.EventHandler(this.btn_SelectAll_Click);
            // 
            // btn_DeselectAll
            // 
            this.btn_DeselectAll.Location = new System.Drawing.Point(378, 61);
            this.btn_DeselectAll.Name = "btn_DeselectAll";
            this.btn_DeselectAll.Size = new System.Drawing.Size(75, 23);
            this.btn_DeselectAll.TabIndex = 8;
            this.btn_DeselectAll.Text = "Deselect All";
            this.btn_DeselectAll.UseVisualStyleBackColor = true;
            this.btn_DeselectAll.Click += new System.EventHandler(this.btn_DeselectAll_Click);
            // 
            // fg_ReDownload
            // 
            this.fg_ReDownload.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_ReDownload.Location = new System.Drawing.Point(31, 103);
            this.fg_ReDownload.Name = "fg_ReDownload";
            this.fg_ReDownload.Rows.DefaultSize = 19;
            this.fg_ReDownload.Size = new System.Drawing.Size(846, 523);
            this.fg_ReDownload.TabIndex = 9;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(31, 670);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 10;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_PrintLabels
            // 
            this.btn_PrintLabels.Location = new System.Drawing.Point(802, 670);
            this.btn_PrintLabels.Name = "btn_PrintLabels";
            this.btn_PrintLabels.Size = new System.Drawing.Size(75, 23);
            this.btn_PrintLabels.TabIndex = 11;
            this.btn_PrintLabels.Text = "Print Labels";
            this.btn_PrintLabels.UseVisualStyleBackColor = true;
            this.btn_PrintLabels.Click += new System.EventHandler(this.btn_PrintLabels_Click);
            // 
            // dWorklistLabels
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(909, 729);
            this.Controls.Add(this.btn_PrintLabels);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.fg_ReDownload);
            this.Controls.Add(this.btn_DeselectAll);
            this.Controls.Add(this.btn_SelectAll);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.lbl_PrintFor);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dWorklistLabels";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dWorklistLabels";
            this.Shown += new System.EventHandler(this.dWorklistLabels_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.fg_ReDownload)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lbl_PrintFor;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_SelectAll;
        private System.Windows.Forms.Button btn_DeselectAll;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_ReDownload;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Button btn_PrintLabels;
    }
}
