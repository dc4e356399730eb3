/*
 * Asks the user to pick a priority for one test code: on Shown it labels the prompt with the code,
 * reloads priorities and fills the combo. OK then stores the chosen row's code in PriorityCode and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using xLab.Common;
using xWidgets;

namespace xLab
{
	/// <summary>
	/// Summary description for dOEselectPriority.
	/// </summary>
	public class dOEselectPriority : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components = null;
		private xWidgets.GenericComboBoxEx gcb_Priority;
		private Button btn_OK;
		private Label lbl_SelectPrompt;
		public string PriorityCode { get; set; }
		private string TestCode { get; set; }

		public dOEselectPriority(string testCode_)
		{
			InitializeComponent();
			TestCode = testCode_;
		}

		private void dOEselectPriority_Shown(object sender, System.EventArgs e)
		{
			this.lbl_SelectPrompt.Text = "Select Priority for: " + TestCode;
			// The list is reloaded each time the form is shown, before the combo is filled from
			// it.
			PriorityModel.ReadAll();
			ModelBs.SetComboEx(gcb_Priority, PriorityModel.MakeCbOptions(null),
				AutoCompleteMode.SuggestAppend);
		}

		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			// With nothing selected the dialog stays open and PriorityCode keeps its previous
			// value.
			if (gcb_Priority.SelectedRow == null)
			{
				gcb_Priority.Focus();
				return;
			}
			// The selected row must carry a "code" column.
			PriorityCode = gcb_Priority.SelectedRow["code"].ToString();
			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dOEselectPriority));
            this.gcb_Priority = new xWidgets.GenericComboBoxEx();
            this.btn_OK = new System.Windows.Forms.Button();
            this.lbl_SelectPrompt = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // gcb_Priority
            // 
            this.gcb_Priority.CodeWidth = 0;
            this.gcb_Priority.DisplayMember = "Text";
            this.gcb_Priority.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.gcb_Priority.FacilityColumn = null;
            this.gcb_Priority.FacilityId = null;
            this.gcb_Priority.FormattingEnabled = true;
            this.gcb_Priority.ItemHeight = 14;
            this.gcb_Priority.Location = new System.Drawing.Point(12, 43);
            this.gcb_Priority.Name = "gcb_Priority";
            this.gcb_Priority.NameWidth = 0;
            this.gcb_Priority.Opts = ((System.Collections.Generic.List<int>)(resources.GetObject("gcb_Priority.Opts")));
            this.gcb_Priority.SelectedRow = null;
            this.gcb_Priority.Size = new System.Drawing.Size(289, 20);
            this.gcb_Priority.Style = (DevComponents.DotNetBar.eDotNetBarStyle)9;
            this.gcb_Priority.TabIndex = 0;
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(226, 82);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(75, 23);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Text = "OK";
            this.btn_OK.UseVisualStyleBackColor = true;
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // lbl_SelectPrompt
            // 
            this.lbl_SelectPrompt.AutoSize = true;
            this.lbl_SelectPrompt.Location = new System.Drawing.Point(12, 18);
            this.lbl_SelectPrompt.Name = "lbl_SelectPrompt";
            this.lbl_SelectPrompt.Size = new System.Drawing.Size(35, 13);
            this.lbl_SelectPrompt.TabIndex = 2;
            this.lbl_SelectPrompt.Text = "label1";
            // 
            // dOEselectPriority
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(313, 131);
            this.ControlBox = false;
            this.Controls.Add(this.lbl_SelectPrompt);
            this.Controls.Add(this.btn_OK);
            this.Controls.Add(this.gcb_Priority);
            this.Name = "dOEselectPriority";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Shown += new System.EventHandler(this.dOEselectPriority_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
