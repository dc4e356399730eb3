namespace xUpdate.Framework
{
    partial class xUpdateControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.rtb_progress = new System.Windows.Forms.RichTextBox();
            this.SuspendLayout();
            // 
            // progressBar
            // 
            this.progressBar.Location = new System.Drawing.Point(7, 222);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(886, 23);
            this.progressBar.TabIndex = 26;
            // 
            // rtb_progress
            // 
            this.rtb_progress.Location = new System.Drawing.Point(7, 22);
            this.rtb_progress.Name = "rtb_progress";
            this.rtb_progress.Size = new System.Drawing.Size(886, 194);
            this.rtb_progress.TabIndex = 25;
            this.rtb_progress.Text = "";
            // 
            // xUpdateControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.rtb_progress);
            this.Name = "xUpdateControl";
            this.Size = new System.Drawing.Size(901, 266);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.RichTextBox rtb_progress;
    }
}
