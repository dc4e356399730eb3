using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace xLab
{
    public partial class ErrorLog : Form
    {
        private System.ComponentModel.IContainer components;

        [DebuggerStepThrough]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }


        [DebuggerStepThrough]
        void InitializeComponent()
        {
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.clearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.resetStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.closeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fg_Error = new C1.Win.C1FlexGrid.C1FlexGrid();
            this.menuStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Error)).BeginInit();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Dock = DockStyle.None;
            this.menuStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;

            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { clearToolStripMenuItem,
            resetStatusToolStripMenuItem,
            closeToolStripMenuItem});
            this.menuStrip1.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.menuStrip1.Location = new System.Drawing.Point(9, 9);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(211, 24);
            this.menuStrip1.TabIndex = 18;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // clearToolStripMenuItem
            // 
            this.clearToolStripMenuItem.Name = "clearToolStripMenuItem";
            this.clearToolStripMenuItem.Size = new System.Drawing.Size(69, 20);
            this.clearToolStripMenuItem.Text = "Clear Log";
            this.clearToolStripMenuItem.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.clearToolStripMenuItem.Click += new System.EventHandler(this.ClearLog_Click);
            // 
            // resetStatusToolStripMenuItem
            // 
            this.resetStatusToolStripMenuItem.Name = "resetStatusToolStripMenuItem";
            this.resetStatusToolStripMenuItem.Size = new System.Drawing.Size(82, 20);
            this.resetStatusToolStripMenuItem.Text = "Reset Status";
            this.resetStatusToolStripMenuItem.Click += new System.EventHandler(this.ResetStatus_Click);
            // 
            // closeToolStripMenuItem
            // 
            this.closeToolStripMenuItem.Name = "closeToolStripMenuItem";
            this.closeToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
            this.closeToolStripMenuItem.Text = "Close";
            this.closeToolStripMenuItem.Click += new System.EventHandler(this.Close_Click);
            // 
            // fg_Error
            // 
            this.fg_Error.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t1{Style:\"TextAlign:GeneralCenter;\";}\t";
            this.fg_Error.Location = new System.Drawing.Point(23, 96);
            this.fg_Error.Name = "fg_Error";
            this.fg_Error.Rows.DefaultSize = 19;
            this.fg_Error.Size = new System.Drawing.Size(915, 525);
            this.fg_Error.TabIndex = 0;
            // 
            // ErrorLog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(984, 662);
            this.Controls.Add(this.menuStrip1); 
            this.Controls.Add(this.fg_Error);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.Name = "ErrorLog";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ErrorLog";
            this.Load += new System.EventHandler(this.ErrorLog_Load);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.fg_Error)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private C1.Win.C1FlexGrid.C1FlexGrid fg_Error;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem clearToolStripMenuItem;
        private ToolStripMenuItem resetStatusToolStripMenuItem;
        private ToolStripMenuItem closeToolStripMenuItem;
    }
}
