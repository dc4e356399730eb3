namespace MySqlBackup
{
	partial class BackUpMySql
	{
		/// <summary>
		///  Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		///  Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if ( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		///  Required method for Designer support - do not modify
		///  the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackUpMySql));
			this.btnDump = new System.Windows.Forms.Button();
			this.rtb_progress = new System.Windows.Forms.RichTextBox();
			this.tb_Path = new System.Windows.Forms.TextBox();
			this.btn_Browse = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// btnDump
			// 
			this.btnDump.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDump.Enabled = false;
			this.btnDump.Location = new System.Drawing.Point(680, 478);
			this.btnDump.Name = "btnDump";
			this.btnDump.Size = new System.Drawing.Size(94, 23);
			this.btnDump.TabIndex = 0;
			this.btnDump.Text = "Backup";
			this.btnDump.UseVisualStyleBackColor = true;
			this.btnDump.Click += new System.EventHandler(this.btnDump_Click);
			// 
			// rtb_progress
			// 
			this.rtb_progress.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.rtb_progress.Location = new System.Drawing.Point(3, 81);
			this.rtb_progress.Name = "rtb_progress";
			this.rtb_progress.Size = new System.Drawing.Size(791, 349);
			this.rtb_progress.TabIndex = 2;
			this.rtb_progress.Text = "";
			// 
			// tb_Path
			// 
			this.tb_Path.Location = new System.Drawing.Point(99, 23);
			this.tb_Path.MaxLength = 260;
			this.tb_Path.Name = "tb_Path";
			this.tb_Path.Size = new System.Drawing.Size(575, 20);
			this.tb_Path.TabIndex = 3;
			// 
			// btn_Browse
			// 
			this.btn_Browse.Location = new System.Drawing.Point(713, 23);
			this.btn_Browse.Name = "btn_Browse";
			this.btn_Browse.Size = new System.Drawing.Size(75, 23);
			this.btn_Browse.TabIndex = 4;
			this.btn_Browse.Text = "Browse";
			this.btn_Browse.UseVisualStyleBackColor = true;
			this.btn_Browse.Click += new System.EventHandler(this.btn_Browse_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(99, 52);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(575, 14);
			this.progressBar1.TabIndex = 5;
			// 
			// BackUpMySql
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(800, 513);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.btn_Browse);
			this.Controls.Add(this.tb_Path);
			this.Controls.Add(this.rtb_progress);
			this.Controls.Add(this.btnDump);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "BackUpMySql";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TorsaLor Database Backup";
			this.Shown += new System.EventHandler(this.BackUpMySql_Shown);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		private System.Windows.Forms.Button btnDump;
		private System.Windows.Forms.RichTextBox rtb_progress;
		private System.Windows.Forms.TextBox tb_Path;
		private System.Windows.Forms.Button btn_Browse;
		private System.Windows.Forms.ProgressBar progressBar1;
		private int m_MySqlPortI = 3306;
		private string m_PortalDbCn = string.Empty;
	}
}
