/*
 * Builds a Windows Forms user control with a bold title, a one-item menu strip and a two-tab
 * control. The destination tab holds a patient finder with empty selections; the source tab starts
 * empty.
 */
#region

using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CommonControls;
using Syncfusion.Windows.Forms.Tools;

#endregion

namespace xLab
{
	public class BatchMergePatients : UserControl
	{
        private IContainer components;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem clearF2ToolStripMenuItem;
        private Label label2;
        private TabControlAdv tabControlAdv1;
        private TabPageAdv Tab_Destination;
        private Label label3;
        private xFindPatient xFindPatientDestination;
        private TabPageAdv Tab_Source;

        #region Constructors and Destructors

        public BatchMergePatients()
        {
            InitializeComponent();
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            // Child components are released only on an explicit Dispose; the finalizer path leaves
            // them.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout stays suspended until every child has been placed, and the tab control's
        /// BeginInit/EndInit brackets its own setup.
        /// </summary>
        private void InitializeComponent()
        {
            menuStrip1 = new MenuStrip();
            clearF2ToolStripMenuItem = new ToolStripMenuItem();
            label2 = new Label();
            tabControlAdv1 = new TabControlAdv();
            Tab_Destination = new TabPageAdv();
            Tab_Source = new TabPageAdv();
            xFindPatientDestination = new xFindPatient();
            label3 = new Label();
            menuStrip1.SuspendLayout();
            ((ISupportInitialize)tabControlAdv1).BeginInit();
            tabControlAdv1.SuspendLayout();
            Tab_Destination.SuspendLayout();
            SuspendLayout();
            // 
            // menuStrip1
            // 
            menuStrip1.Dock = DockStyle.None;
            menuStrip1.GripStyle = ToolStripGripStyle.Visible;
            menuStrip1.Items.AddRange(new ToolStripItem[] { clearF2ToolStripMenuItem });
            menuStrip1.LayoutStyle = ToolStripLayoutStyle.HorizontalStackWithOverflow;
            menuStrip1.Location = new Point(0, 0);
            menuStrip1.Name = "menuStrip1";
            menuStrip1.Size = new Size(87, 24);
            menuStrip1.TabIndex = 28;
            menuStrip1.Text = "menuStrip1";
            // 
            // clearF2ToolStripMenuItem
            // 
            clearF2ToolStripMenuItem.Name = "clearF2ToolStripMenuItem";
            clearF2ToolStripMenuItem.Size = new Size(75, 20);
            clearF2ToolStripMenuItem.Text = "Clear (F11)";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Font = new Font("Microsoft Sans Serif", 12f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label2.Location = new Point(29, 34);
            label2.Name = "label2";
            label2.Size = new Size(182, 20);
            label2.TabIndex = 30;
            label2.Text = "Batch Merge Patients";
            // 
            // tabControlAdv1
            // 
            tabControlAdv1.BeforeTouchSize = new Size(911, 477);
            tabControlAdv1.Controls.Add(Tab_Destination);
            tabControlAdv1.Controls.Add(Tab_Source);
            tabControlAdv1.Location = new Point(37, 80);
            tabControlAdv1.Name = "tabControlAdv1";
            tabControlAdv1.Size = new Size(911, 477);
            tabControlAdv1.TabIndex = 31;
            // 
            // Tab_Destination
            // 
            Tab_Destination.Controls.Add(label3);
            Tab_Destination.Controls.Add(xFindPatientDestination);
            Tab_Destination.Image = null;
            Tab_Destination.ImageSize = new Size(16, 16);
            Tab_Destination.Location = new Point(1, 25);
            Tab_Destination.Name = "Tab_Destination";
            Tab_Destination.ShowCloseButton = true;
            Tab_Destination.Size = new Size(908, 450);
            Tab_Destination.TabIndex = 1;
            Tab_Destination.Text = "Destination Patient";
            Tab_Destination.ThemesEnabled = false;
            // 
            // Tab_Source
            // 
            Tab_Source.Image = null;
            Tab_Source.ImageSize = new Size(16, 16);
            Tab_Source.Location = new Point(1, 25);
            Tab_Source.Name = "Tab_Source";
            Tab_Source.ShowCloseButton = true;
            Tab_Source.Size = new Size(908, 450);
            Tab_Source.TabIndex = 2;
            Tab_Source.Text = "Source Patients";
            Tab_Source.ThemesEnabled = false;
            // 
            // xFindPatientDestination
            // 
            xFindPatientDestination.BackColor = Color.Transparent;
            xFindPatientDestination.ForeColor = SystemColors.Control;
            xFindPatientDestination.Location = new Point(7, 87);
            xFindPatientDestination.Name = "xFindPatientDestination";
            xFindPatientDestination.selectedAccession = "";
            xFindPatientDestination.selectedMRN = "";
            xFindPatientDestination.selectedType = default(xFindPatientType);
            xFindPatientDestination.Size = new Size(888, 252);
            xFindPatientDestination.TabIndex = 30;
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Font = new Font("Microsoft Sans Serif", 10.25f, FontStyle.Bold, GraphicsUnit.Point, 0);
            label3.Location = new Point(4, 12);
            label3.Name = "label3";
            label3.Size = new Size(496, 17);
            label3.TabIndex = 31;
            label3.Text = "Destination Patient is the Patient Record others will be Merged Into";
            // 
            // BatchMergePatients
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(tabControlAdv1);
            Controls.Add(label2);
            Controls.Add(menuStrip1);
            Name = "BatchMergePatients";
            Size = new Size(1024, 710);
            menuStrip1.ResumeLayout(false);
            menuStrip1.PerformLayout();
            ((ISupportInitialize)tabControlAdv1).EndInit();
            tabControlAdv1.ResumeLayout(false);
            Tab_Destination.ResumeLayout(false);
            Tab_Destination.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
