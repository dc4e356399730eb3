namespace xLab
{
    partial class cICD9
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose ( bool disposing )
        {
            if ( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Component Designer generated code

        private void InitializeComponent ()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fg_icd = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.lbl_Feedback = new System.Windows.Forms.Label();
            this.menuStrip1.SuspendLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.fg_icd ) ).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStrip1.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.saveToolStripMenuItem} );
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point( 0, 0 );
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size( 55, 24 );
            this.menuStrip1.TabIndex = 49;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.Size = new System.Drawing.Size( 43, 20 );
            this.saveToolStripMenuItem.Text = "Save";
            this.saveToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.saveToolStripMenuItem.Click += new System.EventHandler( this.saveToolStripMenuItem_Click );
            // 
            // fg_icd
            // 
            this.fg_icd.AllowAddNew = true;
            this.fg_icd.AllowDelete = true;
            this.fg_icd.ColumnInfo = "10,1,0,0,0,95,Columns:";
            this.fg_icd.Location = new System.Drawing.Point( 28, 91 );
            this.fg_icd.Name = "fg_icd";
            this.fg_icd.Rows.DefaultSize = 19;
            this.fg_icd.Size = new System.Drawing.Size( 960, 606 );
            this.fg_icd.TabIndex = 50;
            this.fg_icd.BeforeEdit += new C1.Win.C1FlexGrid.RowColEventHandler( this.fg_icd_BeforeEdit );
            this.fg_icd.AfterEdit += new C1.Win.C1FlexGrid.RowColEventHandler( this.fg_icd_AfterEdit );
            this.fg_icd.ValidateEdit += new C1.Win.C1FlexGrid.ValidateEditEventHandler( this.fg_icd_ValidateEdit );
            // 
            // lbl_Feedback
            // 
            this.lbl_Feedback.AutoSize = true;
            this.lbl_Feedback.Font = new System.Drawing.Font( "Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ( (byte)( 0 ) ) );
            this.lbl_Feedback.Location = new System.Drawing.Point( 25, 62 );
            this.lbl_Feedback.Name = "lbl_Feedback";
            this.lbl_Feedback.Size = new System.Drawing.Size( 47, 15 );
            this.lbl_Feedback.TabIndex = 51;
            this.lbl_Feedback.Text = "label1";
            this.lbl_Feedback.Visible = false;
            // 
            // cICD9
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add( this.lbl_Feedback );
            this.Controls.Add( this.fg_icd );
            this.Controls.Add( this.menuStrip1 );
            this.Name = "cICD9";
            this.Size = new System.Drawing.Size( 1024, 720 );
            this.menuStrip1.ResumeLayout( false );
            this.menuStrip1.PerformLayout();
            ( (System.ComponentModel.ISupportInitialize)( this.fg_icd ) ).EndInit();
            this.ResumeLayout( false );
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem saveToolStripMenuItem;
        private C1.Win.C1FlexGrid.C1FlexGrid fg_icd;
        private System.Windows.Forms.Label lbl_Feedback;
    }
}
