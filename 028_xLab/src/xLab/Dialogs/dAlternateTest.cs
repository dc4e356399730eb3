/*
 * Lets the user pick, for each test in a list, a replacement test on a destination workstation,
 * and writes the choices back into that list. When the form is shown it fills a grid with one row
 * per source test and gives the third column a combo of the workstation's tests. Each row starts
 * with the "Select Test" placeholder. Done will not close while any row still holds that
 * placeholder. Cancel empties the list instead.
 */
using C1.Win.C1FlexGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using xWidgets;
using prineTia.Framework;
using xLab.Common;

namespace xLab.Dialogs
{
    public  class dAlternateTest : Form
    {
        public WorkstationDto Workstation;
        private IContainer components;
        private C1FlexGrid fg_Tests;
        private Button btn_Cancel;
        private Button btn_Done;
        private Label lbl_SelectMessage;
        /// <summary>
        /// The constructor replaces this with the caller's list, so choices made here and the Clear
        /// on cancel are visible to the caller.
        /// </summary>
        public List<AltTests> AltTestlist = new List<AltTests>();
        public dAlternateTest(List<AltTests> srcTests, WorkstationDto destWorkstation_)
        {
            this.InitializeComponent();
            AltTestlist = srcTests;
            Workstation = destWorkstation_;
        }

        // Fill Source Test in First Row and widget combo with test of the new Workstastion
        private void dAlternateTest_Shown(object sender, EventArgs e)
        {
            lbl_SelectMessage.Text = "Select Alternant Tests For Workstation " + Workstation.Name;

            // Row 0 is left as the caption row, so data rows start at index 1, which both loops in
            // btn_Done_Click rely on.
            fg_Tests.Rows.Count = 1;
            fg_Tests.Cols.Count = 3;
            fg_Tests.Cols[0].Name = "srcTest";
            fg_Tests.Cols[1].Name = "srcName";
            fg_Tests.Cols[2].Name = "dstobject";
            fg_Tests.Cols[2].Editor = GetCb(Workstation);
           
            fg_Tests.Cols[0].Visible = false;
            fg_Tests.Rows[0][1] = "Source Test";
            fg_Tests.Rows[0][2] = "Destination Test";

            foreach (var test in AltTestlist)
            {
                Row r = fg_Tests.Rows.Add();
                // The hidden column keeps the TestsDto object itself, so Done can cast it back and
                // find the matching list entry.
                r[0] = test.SrcTest;
                r[1] = test.SrcTest.ts_code;  
                r[2] = "Select Test";
            }
            fg_Tests.AutoSizeCols();
            fg_Tests.ExtendLastCol = true;
        }
        private GenericComboBoxEx GetCb(WorkstationDto workstation)
        {
            ExCb tests;
            tests = TestModel.MakeCbTests(workstation);
            GenericComboBoxEx cb = new GenericComboBoxEx();
            ModelBs.SetComboEx(cb, tests, AutoCompleteMode.SuggestAppend);
            return cb;
        }
        // Validate combo has been selected
        private void btn_Done_Click(object sender, EventArgs e)
        {
            bool fexit = false;
            for (int i = 1; i < fg_Tests.Rows.Count; i++)
            {
                // A single placeholder row is enough to block closing.
                if (fg_Tests.Rows[i][2].OtoString() == "Select Test")
                {
                    fexit = true;
                    break;
                }
            }
            if (fexit== true)
            {
                MessageBox.Show("You have not selected an alternative for all tests", "WARNING");
                return;
            }
            for (int i = 1; i < fg_Tests.Rows.Count; i++)
            {
                // The cell's text is taken as a test code and resolved to a TestsDto.
                TestsDto test = TestModel.FromTcode(fg_Tests.Rows[i][2].OtoString(), false);
                TestsDto srcTest = (TestsDto)fg_Tests.Rows[i][0];
                // If two entries share the same source test, Find returns only the first, so later
                // duplicates keep their old AltTest.
                AltTests A =AltTestlist.Find(t => t.SrcTest == srcTest);
                A.AltTest= test;
            }
            Close();
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            // An empty list tells the caller the dialog was cancelled.
            AltTestlist.Clear();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.fg_Tests = new C1FlexGrid();
            this.btn_Cancel = new Button();
            this.btn_Done = new Button();
            this.lbl_SelectMessage = new Label();
            ((ISupportInitialize)this.fg_Tests).BeginInit();
            this.SuspendLayout();
            // 
            // fg_Tests
            // 
            this.fg_Tests.ColumnInfo = "10,1,0,0,0,-1,Columns:";
            this.fg_Tests.FocusRect = FocusRectEnum.None;
            this.fg_Tests.HighLight = HighLightEnum.Never;
            this.fg_Tests.Location = new Point(40, 83);
            this.fg_Tests.Name = "fg_Tests";
            this.fg_Tests.Size = new Size(430, 250);
            this.fg_Tests.TabIndex = 0;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.Location = new Point(40, 368);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new Size(75, 23);
            this.btn_Cancel.TabIndex = 1;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.UseVisualStyleBackColor = true;
            this.btn_Cancel.Click += new EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new Point(395, 368);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new Size(75, 23);
            this.btn_Done.TabIndex = 2;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new EventHandler(this.btn_Done_Click);
            // 
            // lbl_SelectMessage
            // 
            this.lbl_SelectMessage.AutoSize = true;
            this.lbl_SelectMessage.Location = new Point(39, 40);
            this.lbl_SelectMessage.Name = "lbl_SelectMessage";
            this.lbl_SelectMessage.Size = new Size(132, 13);
            this.lbl_SelectMessage.TabIndex = 3;
            this.lbl_SelectMessage.Text = "Select Alternant Tests For:";
            // 
            // dAlternateTest
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(515, 426);
            this.Controls.Add(this.lbl_SelectMessage);
            this.Controls.Add(this.btn_Done);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.fg_Tests);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "dAlternateTest";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "dAlternateTest";
            this.Shown += new EventHandler(this.dAlternateTest_Shown);
            ((ISupportInitialize)this.fg_Tests).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
    /// <summary>
    /// Pairs a source test with the alternative chosen for it; AltTest stays unset until Done
    /// succeeds.
    /// </summary>
    public class AltTests
    {
        public TestsDto SrcTest { get; set; }
        public TestsDto AltTest { get; set; }
        public AltTests() { }
    }
}
