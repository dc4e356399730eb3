namespace xLab
{
    partial class dCalcValData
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
            this.gb_AlphaResults = new System.Windows.Forms.GroupBox();
            this.fg_AlphaResult = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.btn_Done = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.fg_args = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.gb_AlphaResults.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_AlphaResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_args)).BeginInit();
            this.SuspendLayout();
            // 
            // gb_AlphaResults
            // 
            this.gb_AlphaResults.Controls.Add(this.fg_AlphaResult);
            this.gb_AlphaResults.Location = new System.Drawing.Point(544, 92);
            this.gb_AlphaResults.Name = "gb_AlphaResults";
            this.gb_AlphaResults.Size = new System.Drawing.Size(219, 253);
            this.gb_AlphaResults.TabIndex = 2;
            this.gb_AlphaResults.TabStop = false;
            // 
            // fg_AlphaResult
            // 
            this.fg_AlphaResult.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_AlphaResult.Location = new System.Drawing.Point(6, 19);
            this.fg_AlphaResult.Name = "fg_AlphaResult";
            this.fg_AlphaResult.Rows.DefaultSize = 19;
            this.fg_AlphaResult.Size = new System.Drawing.Size(188, 231);
            this.fg_AlphaResult.TabIndex = 1;
            this.fg_AlphaResult.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fg_AlphaResult_MouseUp);
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(635, 374);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 3;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new System.Drawing.Point(34, 374);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_Cancel.TabIndex = 4;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(31, 36);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(474, 42);
            this.label1.TabIndex = 5;
            this.label1.Text = "To test your calculation we will need values for all items.  Please enter\r\nthe appropriate values, then click 'Done'.  If you do not wish to test\r\nyour calculation, click 'Cancel'";
            // 
            // fg_args
            // 
            this.fg_args.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_args.Location = new System.Drawing.Point(12, 107);
            this.fg_args.Name = "fg_args";
            this.fg_args.Rows.DefaultSize = 19;
            this.fg_args.Size = new System.Drawing.Size(508, 235);
            this.fg_args.TabIndex = 0;
            this.fg_args.EnterCell += new System.EventHandler(this.fg_args_EnterCell);
            this.fg_args.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler(this.fg_args_AfterEdit);
            // 
            // dCalcValData
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(829, 427);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Done);
            this.Controls.Add(this.gb_AlphaResults);
            this.Controls.Add(this.fg_args);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "dCalcValData";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "dCalcValData";
            this.Shown += new System.EventHandler(this.dCalcValData_Shown);
            this.gb_AlphaResults.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.fg_AlphaResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fg_args)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid fg_AlphaResult;
        private System.Windows.Forms.GroupBox gb_AlphaResults;
        private System.Windows.Forms.Button btn_Done;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.Label label1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_args;
    }
}
