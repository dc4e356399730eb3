namespace CommonLib
{
    partial class FunctionSelector
    {
        private System.ComponentModel.IContainer components = null;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Functions;
        private System.Windows.Forms.ToolTip TT;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button button1;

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
            this.components = new System.ComponentModel.Container();
            this.TT = new System.Windows.Forms.ToolTip(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.fg_Functions = new C1.Win.C1FlexGrid.C1FlexGrid();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Functions)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(29, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(257, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select xLab Function, Hover Mouse to see full usage";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(293, 416);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "Cancel";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // fg_Functions
            // 
            this.fg_Functions.AllowEditing = false;
            this.fg_Functions.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            this.fg_Functions.Location = new System.Drawing.Point(28, 60);
            this.fg_Functions.Name = "fg_Functions";
            this.fg_Functions.Rows.DefaultSize = 19;
            this.fg_Functions.Size = new System.Drawing.Size(449, 344);
            this.fg_Functions.TabIndex = 0;
            // 
            // FunctionSelector
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 451);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.fg_Functions);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FunctionSelector";
            this.Text = "FunctionSelector";
            this.Load += new System.EventHandler(this.FunctionSelector_Load);
            ((System.ComponentModel.ISupportInitialize)(this.fg_Functions)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
