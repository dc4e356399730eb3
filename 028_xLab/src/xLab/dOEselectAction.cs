/*
 * Lets the user choose one action for an order-entry test: remove it, allow priority selection or
 * disallow it, plus whether ordering needs approval. The constructor preselects the radio buttons
 * and checkbox from the passed test data and stores three visibility flags, which the Shown
 * handler then applies. OK turns the checked radio button into Action, copies the checkbox into
 * RequireApproval and closes the form, so callers read both fields after the dialog ends.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;

namespace xLab
{
	/// <summary>
	/// Summary description for dOEselectAction.
	/// </summary>
	public class dOEselectAction : System.Windows.Forms.Form
	{
		private System.Windows.Forms.RadioButton rb_AllowPriority;
		private System.Windows.Forms.RadioButton rb_RemoveTest;
		private System.Windows.Forms.Button btn_OK;
		private System.Windows.Forms.RadioButton rb_DisallowPriority;
		private System.Windows.Forms.CheckBox ckb_RequireApproval;
		/// <summary>
		/// Read only in the constructor to seed the controls.
		/// </summary>
		private OETestDto			dto;
		private bool				m_ShowRemove;
		private bool				m_ShowPriority = true;
		private bool				m_ShowRequireApproval;
		public	bool				RequireApproval;
				
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public eOeSelectAction Action { get; set; }

        public dOEselectAction(OETestDto dto_, bool fShowRemove, bool fShowPriority, bool fShowRequire)
        {
            dto = dto_;
            InitializeComponent();

			// With a null dto no radio button starts checked and the checkbox keeps its designer
			// state, unchecked.
			if (dto_ != null)
			{
				if (dto.xoe_allowpriority)
				{
					rb_AllowPriority.Checked = true;
				}
				else
				{
					rb_DisallowPriority.Checked = true;
				}
				ckb_RequireApproval.Checked = dto.xoe_requires_approval;
			}

			m_ShowRemove = fShowRemove;
			m_ShowPriority = fShowPriority;
			m_ShowRequireApproval = fShowRequire;
        }

		/// <summary>
		/// Visibility is applied here from the flags saved by the constructor, and only hidden, so
		/// a hidden control keeps its checked state and still feeds btn_OK_Click.
		/// </summary>
		private void dOEselectAction_Shown(object sender, System.EventArgs e)
		{
			if (m_ShowRemove)
			{
				rb_RemoveTest.Visible = true;
			}
			else
			{
				rb_RemoveTest.Visible = false;
			}

			if (m_ShowPriority)
			{
				rb_AllowPriority.Visible = true;
				rb_DisallowPriority.Visible = true;
			}
			else
			{
				rb_AllowPriority.Visible = false;
				rb_DisallowPriority.Visible = false;
			}

			if (m_ShowRequireApproval)
			{
				ckb_RequireApproval.Visible = true;
			}
			else
			{
				ckb_RequireApproval.Visible = false;
			}
		}

		/// <summary>
		/// RemoveTest is tested first, then AllowPriority; anything else, including no radio
		/// checked at all, gives DisallowPriority.
		/// </summary>
		private void btn_OK_Click(object sender, System.EventArgs e)
		{
			if (rb_RemoveTest.Checked)
			{
				Action = eOeSelectAction.RemoveTest;
			}
			else if (rb_AllowPriority.Checked)
			{
				Action = eOeSelectAction.AllowPriority;
			}
			else
			{
				Action = eOeSelectAction.DisallowPriority;
			}

			// Copied even when the checkbox is hidden, so it then returns the dto's value
			// unchanged.
			RequireApproval = ckb_RequireApproval.Checked;

			Close();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
			this.rb_AllowPriority = new System.Windows.Forms.RadioButton();
			this.rb_RemoveTest = new System.Windows.Forms.RadioButton();
			this.btn_OK = new System.Windows.Forms.Button();
			this.rb_DisallowPriority = new System.Windows.Forms.RadioButton();
			this.ckb_RequireApproval = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// rb_AllowPriority
			// 
			this.rb_AllowPriority.AutoSize = true;
			this.rb_AllowPriority.Location = new System.Drawing.Point(25, 22);
			this.rb_AllowPriority.Name = "rb_AllowPriority";
			this.rb_AllowPriority.Size = new System.Drawing.Size(131, 17);
			this.rb_AllowPriority.TabIndex = 0;
			this.rb_AllowPriority.TabStop = true;
			this.rb_AllowPriority.Text = "Allow Priority Selection";
			this.rb_AllowPriority.UseVisualStyleBackColor = true;
			// 
			// rb_RemoveTest
			// 
			this.rb_RemoveTest.AutoSize = true;
			this.rb_RemoveTest.Location = new System.Drawing.Point(25, 68);
			this.rb_RemoveTest.Name = "rb_RemoveTest";
			this.rb_RemoveTest.Size = new System.Drawing.Size(89, 17);
			this.rb_RemoveTest.TabIndex = 1;
			this.rb_RemoveTest.TabStop = true;
			this.rb_RemoveTest.Text = "Remove Test";
			this.rb_RemoveTest.UseVisualStyleBackColor = true;
			// 
			// btn_OK
			// 
			this.btn_OK.Location = new System.Drawing.Point(12, 152);
			this.btn_OK.Name = "btn_OK";
			this.btn_OK.Size = new System.Drawing.Size(75, 23);
			this.btn_OK.TabIndex = 2;
			this.btn_OK.Text = "OK";
			this.btn_OK.UseVisualStyleBackColor = true;
			this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
			// 
			// rb_DisallowPriority
			// 
			this.rb_DisallowPriority.AutoSize = true;
			this.rb_DisallowPriority.Location = new System.Drawing.Point(25, 45);
			this.rb_DisallowPriority.Name = "rb_DisallowPriority";
			this.rb_DisallowPriority.Size = new System.Drawing.Size(145, 17);
			this.rb_DisallowPriority.TabIndex = 3;
			this.rb_DisallowPriority.TabStop = true;
			this.rb_DisallowPriority.Text = "Disallow Priority Selection";
			this.rb_DisallowPriority.UseVisualStyleBackColor = true;
			// 
			// ckb_RequireApproval
			// 
			this.ckb_RequireApproval.AutoSize = true;
			this.ckb_RequireApproval.Location = new System.Drawing.Point(25, 106);
			this.ckb_RequireApproval.Name = "ckb_RequireApproval";
			this.ckb_RequireApproval.Size = new System.Drawing.Size(149, 17);
			this.ckb_RequireApproval.TabIndex = 4;
			this.ckb_RequireApproval.Text = "Require Approval to Order";
			this.ckb_RequireApproval.UseVisualStyleBackColor = true;
			// 
			// dOEselectAction
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(214, 187);
			this.ControlBox = false;
			this.Controls.Add(this.ckb_RequireApproval);
			this.Controls.Add(this.rb_DisallowPriority);
			this.Controls.Add(this.btn_OK);
			this.Controls.Add(this.rb_RemoveTest);
			this.Controls.Add(this.rb_AllowPriority);
			this.Name = "dOEselectAction";
			this.ShowIcon = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Shown += new System.EventHandler(this.dOEselectAction_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion
	}

	/// <summary>What dOEselectAction's OK chose for an order-entry test.</summary>
	public enum eOeSelectAction { RemoveTest, AllowPriority, DisallowPriority }
}
