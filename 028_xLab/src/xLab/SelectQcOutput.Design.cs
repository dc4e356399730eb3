/*
 * Declares and lays out the QC output picker's controls: a report-format combo, an output-target
 * combo, and a file-path row whose Browse button is wired to btn_browse_Click. The err provider
 * marks invalid controls, and Dispose releases the components container that owns it.
 */
using System;
using System.Windows.Forms;
using prineTia.Framework;
using xLab.Common;
using xLab.Enums;

namespace xLab
{
	partial class SelectQcOutput
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label lbl_browse;
		private System.Windows.Forms.TextBox tb_browse;
		private System.Windows.Forms.Button btn_browse;
		private System.Windows.Forms.ComboBox cb_OutPut;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.ComboBox cb_ReportFormat;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.ErrorProvider err;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.lbl_browse = new System.Windows.Forms.Label();
			this.tb_browse = new System.Windows.Forms.TextBox();
			this.btn_browse = new System.Windows.Forms.Button();
			this.cb_OutPut = new System.Windows.Forms.ComboBox();
			this.label7 = new System.Windows.Forms.Label();
			this.cb_ReportFormat = new System.Windows.Forms.ComboBox();
			this.label6 = new System.Windows.Forms.Label();
			this.err = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
			this.SuspendLayout();
			// 
			// lbl_browse
			// 
			this.lbl_browse.AutoSize = true;
			this.lbl_browse.Location = new System.Drawing.Point(315, 33);
			this.lbl_browse.Name = "lbl_browse";
			this.lbl_browse.Size = new System.Drawing.Size(48, 13);
			this.lbl_browse.TabIndex = 55;
			this.lbl_browse.Text = "File Path";
			// 
			// tb_browse
			// 
			this.tb_browse.Location = new System.Drawing.Point(399, 30);
			this.tb_browse.Name = "tb_browse";
			this.tb_browse.Size = new System.Drawing.Size(387, 20);
			this.tb_browse.TabIndex = 54;
			// 
			// btn_browse
			// 
			this.btn_browse.Location = new System.Drawing.Point(792, 28);
			this.btn_browse.Name = "btn_browse";
			this.btn_browse.Size = new System.Drawing.Size(75, 23);
			this.btn_browse.TabIndex = 53;
			this.btn_browse.Text = "Browse";
			this.btn_browse.UseVisualStyleBackColor = true;
			this.btn_browse.Click += new System.EventHandler(this.btn_browse_Click);
			// 
			// cb_OutPut
			// 
			this.cb_OutPut.FormattingEnabled = true;
			this.cb_OutPut.Location = new System.Drawing.Point(109, 30);
			this.cb_OutPut.Name = "cb_OutPut";
			this.cb_OutPut.Size = new System.Drawing.Size(189, 21);
			this.cb_OutPut.TabIndex = 52;
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(29, 33);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(54, 13);
			this.label7.TabIndex = 51;
			this.label7.Text = "Output to:";
			// 
			// cb_ReportFormat
			// 
			this.cb_ReportFormat.FormattingEnabled = true;
			this.cb_ReportFormat.Location = new System.Drawing.Point(109, 3);
			this.cb_ReportFormat.Name = "cb_ReportFormat";
			this.cb_ReportFormat.Size = new System.Drawing.Size(121, 21);
			this.cb_ReportFormat.TabIndex = 50;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(9, 6);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(74, 13);
			this.label6.TabIndex = 49;
			this.label6.Text = "Report Format";
			// 
			// err
			// 
			this.err.ContainerControl = this;
			// 
			// SelectQcOutput
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.lbl_browse);
			this.Controls.Add(this.tb_browse);
			this.Controls.Add(this.btn_browse);
			this.Controls.Add(this.cb_OutPut);
			this.Controls.Add(this.label7);
			this.Controls.Add(this.cb_ReportFormat);
			this.Controls.Add(this.label6);
			this.Name = "SelectQcOutput";
			this.Size = new System.Drawing.Size(874, 53);
			((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
