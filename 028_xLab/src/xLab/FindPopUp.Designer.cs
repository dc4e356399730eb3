using System.ComponentModel;

namespace xLab
{
    partial class FindPopUp
    {
        private IContainer components = null;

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
            label1 = new System.Windows.Forms.Label();
            fg = new C1.Win.C1FlexGrid.C1FlexGrid();
            lbl_InqPrompt = new System.Windows.Forms.Label();
            fg.BeginInit();
            SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, 0);
            label1.ForeColor = System.Drawing.SystemColors.MenuHighlight;
            label1.Location = new System.Drawing.Point(216, 222);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(38, 13);
            label1.TabIndex = 1;
            label1.Text = "Close";
            label1.Visible = false;
            label1.Click += new System.EventHandler(label1_Click);
            // 
            // fg
            // 
            fg.ColumnInfo = "10,1,0,0,0,95,Columns:0{Visible:False;}\t";
            fg.HighLight = C1.Win.C1FlexGrid.HighLightEnum.Never;
            fg.Location = new System.Drawing.Point(13, 22);
            fg.AllowDragging = C1.Win.C1FlexGrid.AllowDraggingEnum.None;
            fg.AllowEditing = false;
            fg.AllowSorting = C1.Win.C1FlexGrid.AllowSortingEnum.None;
            fg.Name = "fg";
            fg.Rows.DefaultSize = 19;
            fg.Size = new System.Drawing.Size(240, 177);
            fg.TabIndex = 2;
            fg.MouseDown += new System.Windows.Forms.MouseEventHandler(fg_MouseDown);
            // 
            // lbl_InqPrompt
            // 
            lbl_InqPrompt.AutoSize = true;
            lbl_InqPrompt.Location = new System.Drawing.Point(18, 214);
            lbl_InqPrompt.Name = "lbl_InqPrompt";
            lbl_InqPrompt.Size = new System.Drawing.Size(35, 13);
            lbl_InqPrompt.TabIndex = 3;
            lbl_InqPrompt.Text = "label2";
            lbl_InqPrompt.Visible = false;
            // 
            // FindPopUp
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(277, 244);
            Controls.Add(lbl_InqPrompt);
            Controls.Add(fg);
            Controls.Add(label1);
            Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FindPopUp";
            ShowIcon = false;
            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            Text = "Find";
            Load += new System.EventHandler(form_Load);
            fg.EndInit();
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private C1.Win.C1FlexGrid.C1FlexGrid fg;
        private System.Windows.Forms.Label lbl_InqPrompt;
    }
}
