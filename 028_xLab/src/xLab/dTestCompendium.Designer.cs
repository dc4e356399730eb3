namespace xLab
{
    partial class dTestCompendium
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
            this.btn_Export = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.fg_Compendium = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lbl_exportSuccess = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Compendium)).BeginInit();
            this.SuspendLayout();
            // 
            // btn_Export
            // 
            this.btn_Export.Location = new System.Drawing.Point(645, 112);
            this.btn_Export.Name = "btn_Export";
            this.btn_Export.Size = new System.Drawing.Size(122, 23);
            this.btn_Export.TabIndex = 2;
            this.btn_Export.Text = "Export to CSV File";
            this.btn_Export.UseVisualStyleBackColor = true;
            this.btn_Export.Click += new System.EventHandler(this.btn_Export_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Location = new System.Drawing.Point(645, 239);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 3;
            this.btn_Close.Text = "Close";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // fg_Compendium
            // 
            this.fg_Compendium.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Compendium.Location = new System.Drawing.Point(21, 109);
            this.fg_Compendium.Name = "fg_Compendium";
            this.fg_Compendium.Rows.DefaultSize = 19;
            this.fg_Compendium.Size = new System.Drawing.Size(591, 538);
            this.fg_Compendium.TabIndex = 0;
            // 
            // lbl_exportSuccess
            // 
            this.lbl_exportSuccess.AutoSize = true;
            this.lbl_exportSuccess.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_exportSuccess.Location = new System.Drawing.Point(648, 151);
            this.lbl_exportSuccess.Name = "lbl_exportSuccess";
            this.lbl_exportSuccess.Size = new System.Drawing.Size(231, 13);
            this.lbl_exportSuccess.TabIndex = 4;
            this.lbl_exportSuccess.Text = "Compendium.csv Successfully Exported";
            this.lbl_exportSuccess.Visible = false;
            // 
            // dTestCompendium
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1008, 672);
            this.Controls.Add(this.lbl_exportSuccess);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_Export);
            this.Controls.Add(this.fg_Compendium);
            this.Name = "dTestCompendium";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EMR Test Compendium";
            ((System.ComponentModel.ISupportInitialize)(this.fg_Compendium)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private C1.Win.C1FlexGrid.C1FlexGrid fg_Compendium;
        private System.Windows.Forms.Button btn_Export;
        private System.Windows.Forms.Button btn_Close;
        private System.Windows.Forms.Label lbl_exportSuccess;
    }
}
