namespace CommonLib
{
    partial class VisitSelector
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
	this.fg_Visits = new C1.Win.C1FlexGrid.C1FlexGrid();
	this.lbl_Choose = new System.Windows.Forms.Label();
	((System.ComponentModel.ISupportInitialize)(this.fg_Visits)).BeginInit();
	this.SuspendLayout();
	// 
	// fg_Visits
	// 
	this.fg_Visits.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
	this.fg_Visits.Location = new System.Drawing.Point(12, 46);
	this.fg_Visits.Name = "fg_Visits";
	this.fg_Visits.Rows.DefaultSize = 19;
	this.fg_Visits.Size = new System.Drawing.Size(459, 232);
	this.fg_Visits.TabIndex = 0;
	this.fg_Visits.KeyDown += new System.Windows.Forms.KeyEventHandler(this.fg_Visits_KeyDown);
	// 
	// lbl_Choose
	// 
	this.lbl_Choose.AutoSize = true;
	this.lbl_Choose.Location = new System.Drawing.Point(12, 27);
	this.lbl_Choose.Name = "lbl_Choose";
	this.lbl_Choose.Size = new System.Drawing.Size(119, 13);
	this.lbl_Choose.TabIndex = 1;
	this.lbl_Choose.Text = "Choose visit or New for ";
	// 
	// VisitSelector
	// 
	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
	this.ClientSize = new System.Drawing.Size(483, 290);
	this.Controls.Add(this.lbl_Choose);
	this.Controls.Add(this.fg_Visits);
	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
	this.Name = "VisitSelector";
	this.Text = "VisitSelector";
	this.Load += new System.EventHandler(this.VisitSelector_Load);
	this.Shown += new System.EventHandler(this.VisitSelector_Shown);
	((System.ComponentModel.ISupportInitialize)(this.fg_Visits)).EndInit();
	this.ResumeLayout(false);
	this.PerformLayout();

        }
    
        #endregion

        private C1.Win.C1FlexGrid.C1FlexGrid fg_Visits;
        private System.Windows.Forms.Label lbl_Choose;
    }
}
