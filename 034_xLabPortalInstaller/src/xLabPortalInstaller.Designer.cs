namespace xLabPortalInstaller
{
    partial class xLabPortalInstaller
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(xLabPortalInstaller));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label1 = new System.Windows.Forms.Label();
            this.gb_Start = new System.Windows.Forms.GroupBox();
            this.btn_StartCancel = new System.Windows.Forms.Button();
            this.btn_StartNext = new System.Windows.Forms.Button();
            this.gb_Setup = new System.Windows.Forms.GroupBox();
            this.tb_LicenseKey = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.brn_SetupCancel = new System.Windows.Forms.Button();
            this.btn_SetupNext = new System.Windows.Forms.Button();
            this.ntb_DataBase = new xWidgets.numericTextBox();
            this.tb_Database = new System.Windows.Forms.TextBox();
            this.ntb_DataServer = new xWidgets.numericTextBox();
            this.tb_DataServer = new System.Windows.Forms.TextBox();
            this.tb_Domain = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tt = new System.Windows.Forms.ToolTip(this.components);
            this.lbl_AlreadyInstalled = new System.Windows.Forms.Label();
            this.err = new System.Windows.Forms.ErrorProvider(this.components);
            this.gb_Install = new System.Windows.Forms.GroupBox();
            this.btn_Done = new System.Windows.Forms.Button();
            this.rtb_Progress = new System.Windows.Forms.RichTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.gb_Start.SuspendLayout();
            this.gb_Setup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).BeginInit();
            this.gb_Install.SuspendLayout();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(0, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(800, 145);
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(6, 26);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(493, 119);
            this.label1.TabIndex = 1;
            this.label1.Text = @"The installation of your xLab Web Portal will be performed by this program.
During the installation you will need to know the location on the internet
for your Web Portal, DataServer and database.  In additional you will 
require your license key for your web portal.

You will need to enter these before installing your Web Portal for xLab.

All infromation will be checked before the installation of your Web Portal
continues.

Click <Next> to start the installation process.";
            // 
            // gb_Start
            // 
            this.gb_Start.Controls.Add(this.btn_StartCancel);
            this.gb_Start.Controls.Add(this.btn_StartNext);
            this.gb_Start.Controls.Add(this.label1);
            this.gb_Start.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Start.Location = new System.Drawing.Point(301, 587);
            this.gb_Start.Name = "gb_Start";
            this.gb_Start.Size = new System.Drawing.Size(59, 18);
            this.gb_Start.TabIndex = 2;
            this.gb_Start.TabStop = false;
            this.gb_Start.Text = "Start";
            // 
            // btn_StartCancel
            // 
            this.btn_StartCancel.Location = new System.Drawing.Point(9, 379);
            this.btn_StartCancel.Name = "btn_StartCancel";
            this.btn_StartCancel.Size = new System.Drawing.Size(75, 23);
            this.btn_StartCancel.TabIndex = 3;
            this.btn_StartCancel.Text = "Cancel";
            this.btn_StartCancel.UseVisualStyleBackColor = true;
            this.btn_StartCancel.Click += new System.EventHandler(this.btn_StartCancel_Click);
            // 
            // btn_StartNext
            // 
            this.btn_StartNext.Location = new System.Drawing.Point(704, 379);
            this.btn_StartNext.Name = "btn_StartNext";
            this.btn_StartNext.Size = new System.Drawing.Size(75, 23);
            this.btn_StartNext.TabIndex = 2;
            this.btn_StartNext.Text = "Next";
            this.btn_StartNext.UseVisualStyleBackColor = true;
            this.btn_StartNext.Click += new System.EventHandler(this.btn_StartNext_Click);
            // 
            // gb_Setup
            // 
            this.gb_Setup.Controls.Add(this.tb_LicenseKey);
            this.gb_Setup.Controls.Add(this.label2);
            this.gb_Setup.Controls.Add(this.brn_SetupCancel);
            this.gb_Setup.Controls.Add(this.btn_SetupNext);
            this.gb_Setup.Controls.Add(this.ntb_DataBase);
            this.gb_Setup.Controls.Add(this.tb_Database);
            this.gb_Setup.Controls.Add(this.ntb_DataServer);
            this.gb_Setup.Controls.Add(this.tb_DataServer);
            this.gb_Setup.Controls.Add(this.tb_Domain);
            this.gb_Setup.Controls.Add(this.label6);
            this.gb_Setup.Controls.Add(this.label7);
            this.gb_Setup.Controls.Add(this.label5);
            this.gb_Setup.Controls.Add(this.label4);
            this.gb_Setup.Controls.Add(this.label3);
            this.gb_Setup.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.gb_Setup.Location = new System.Drawing.Point(19, 192);
            this.gb_Setup.Name = "gb_Setup";
            this.gb_Setup.Size = new System.Drawing.Size(757, 389);
            this.gb_Setup.TabIndex = 3;
            this.gb_Setup.TabStop = false;
            this.gb_Setup.Text = "Setup";
            // 
            // tb_LicenseKey
            // 
            this.tb_LicenseKey.Location = new System.Drawing.Point(215, 271);
            this.tb_LicenseKey.Name = "tb_LicenseKey";
            this.tb_LicenseKey.Size = new System.Drawing.Size(415, 23);
            this.tb_LicenseKey.TabIndex = 11;
            this.tb_LicenseKey.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.label2.Location = new System.Drawing.Point(62, 274);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(147, 17);
            this.label2.TabIndex = 13;
            this.label2.Text = "Client License Key:";
            // 
            // brn_SetupCancel
            // 
            this.brn_SetupCancel.Location = new System.Drawing.Point(6, 370);
            this.brn_SetupCancel.Name = "brn_SetupCancel";
            this.brn_SetupCancel.Size = new System.Drawing.Size(75, 23);
            this.brn_SetupCancel.TabIndex = 12;
            this.brn_SetupCancel.Text = "Cancel";
            this.brn_SetupCancel.UseVisualStyleBackColor = true;
            this.brn_SetupCancel.Click += new System.EventHandler(this.btn_SetupCancel_Click);
            // 
            // btn_SetupNext
            // 
            this.btn_SetupNext.Location = new System.Drawing.Point(709, 370);
            this.btn_SetupNext.Name = "btn_SetupNext";
            this.btn_SetupNext.Size = new System.Drawing.Size(75, 23);
            this.btn_SetupNext.TabIndex = 11;
            this.btn_SetupNext.Text = "Next";
            this.btn_SetupNext.UseVisualStyleBackColor = true;
            this.btn_SetupNext.Click += new System.EventHandler(this.btn_SetupNext_Click);
            // 
            // ntb_DataBase
            // 
            this.ntb_DataBase.Location = new System.Drawing.Point(215, 207);
            this.ntb_DataBase.Maximum = 0;
            this.ntb_DataBase.MaxLength = 5;
            this.ntb_DataBase.Name = "ntb_DataBase";
            this.ntb_DataBase.Size = new System.Drawing.Size(100, 23);
            this.ntb_DataBase.TabIndex = 10;
            this.ntb_DataBase.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ntb_DataBase.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // tb_Database
            // 
            this.tb_Database.Location = new System.Drawing.Point(215, 164);
            this.tb_Database.Name = "tb_Database";
            this.tb_Database.Size = new System.Drawing.Size(472, 23);
            this.tb_Database.TabIndex = 9;
            this.tb_Database.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // ntb_DataServer
            // 
            this.ntb_DataServer.Location = new System.Drawing.Point(215, 121);
            this.ntb_DataServer.Maximum = 0;
            this.ntb_DataServer.Name = "ntb_DataServer";
            this.ntb_DataServer.Size = new System.Drawing.Size(100, 23);
            this.ntb_DataServer.TabIndex = 8;
            this.ntb_DataServer.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.ntb_DataServer.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // tb_DataServer
            // 
            this.tb_DataServer.Location = new System.Drawing.Point(215, 77);
            this.tb_DataServer.Name = "tb_DataServer";
            this.tb_DataServer.Size = new System.Drawing.Size(286, 23);
            this.tb_DataServer.TabIndex = 7;
            this.tb_DataServer.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // tb_Domain
            // 
            this.tb_Domain.Location = new System.Drawing.Point(215, 30);
            this.tb_Domain.Name = "tb_Domain";
            this.tb_Domain.Size = new System.Drawing.Size(472, 23);
            this.tb_Domain.TabIndex = 6;
            this.tb_Domain.TextChanged += new System.EventHandler(this._TextChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.label6.Location = new System.Drawing.Point(77, 210);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(132, 17);
            this.label6.TabIndex = 5;
            this.label6.Text = "DataBase Port #:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.label7.Location = new System.Drawing.Point(90, 167);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(119, 17);
            this.label7.TabIndex = 4;
            this.label7.Text = "DataBase URL:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.label5.Location = new System.Drawing.Point(65, 124);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(144, 17);
            this.label5.TabIndex = 3;
            this.label5.Text = "DataServer Port #:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.label4.Location = new System.Drawing.Point(78, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(131, 17);
            this.label4.TabIndex = 2;
            this.label4.Text = "DataServer URL:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.DeepSkyBlue;
            this.label3.Location = new System.Drawing.Point(6, 33);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(203, 17);
            this.label3.TabIndex = 1;
            this.label3.Text = "Web Server Domain Name:";
            // 
            // tt
            // 
            this.tt.AutomaticDelay = 100;
            this.tt.AutoPopDelay = 15000;
            this.tt.InitialDelay = 100;
            this.tt.IsBalloon = true;
            this.tt.ReshowDelay = 20;
            // 
            // lbl_AlreadyInstalled
            // 
            this.lbl_AlreadyInstalled.AutoSize = true;
            this.lbl_AlreadyInstalled.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_AlreadyInstalled.ForeColor = System.Drawing.Color.Red;
            this.lbl_AlreadyInstalled.Location = new System.Drawing.Point(28, 172);
            this.lbl_AlreadyInstalled.Name = "lbl_AlreadyInstalled";
            this.lbl_AlreadyInstalled.Size = new System.Drawing.Size(480, 17);
            this.lbl_AlreadyInstalled.TabIndex = 4;
            this.lbl_AlreadyInstalled.Text = "Web Portal for xLab has already been installed on this computer.";
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // gb_Install
            // 
            this.gb_Install.Controls.Add(this.btn_Done);
            this.gb_Install.Controls.Add(this.rtb_Progress);
            this.gb_Install.Location = new System.Drawing.Point(31, 579);
            this.gb_Install.Name = "gb_Install";
            this.gb_Install.Size = new System.Drawing.Size(58, 23);
            this.gb_Install.TabIndex = 5;
            this.gb_Install.TabStop = false;
            this.gb_Install.Text = "Install";
            this.gb_Install.Visible = false;
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new System.Drawing.Point(688, 371);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new System.Drawing.Size(75, 23);
            this.btn_Done.TabIndex = 1;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new System.EventHandler(this.btn_Done_Click);
            // 
            // rtb_Progress
            // 
            this.rtb_Progress.Location = new System.Drawing.Point(11, 28);
            this.rtb_Progress.Name = "rtb_Progress";
            this.rtb_Progress.Size = new System.Drawing.Size(734, 327);
            this.rtb_Progress.TabIndex = 0;
            this.rtb_Progress.Text = "";
            // 
            // xLabPortalInstaller
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 614);
            this.Controls.Add(this.gb_Install);
            this.Controls.Add(this.lbl_AlreadyInstalled);
            this.Controls.Add(this.gb_Setup);
            this.Controls.Add(this.gb_Start);
            this.Controls.Add(this.pictureBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "xLabPortalInstaller";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "xLab Web Portal Installation";
            this.Load += new System.EventHandler(this.xLabPortalInstaller_Load);
            this.Shown += new System.EventHandler(this.xLabPortalInstaller_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.gb_Start.ResumeLayout(false);
            this.gb_Start.PerformLayout();
            this.gb_Setup.ResumeLayout(false);
            this.gb_Setup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.err)).EndInit();
            this.gb_Install.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox gb_Start;
        private System.Windows.Forms.Button btn_StartCancel;
        private System.Windows.Forms.Button btn_StartNext;
        private System.Windows.Forms.GroupBox gb_Setup;
        private System.Windows.Forms.Button brn_SetupCancel;
        private System.Windows.Forms.Button btn_SetupNext;
        private xWidgets.numericTextBox ntb_DataBase;
        private System.Windows.Forms.TextBox tb_Database;
        private xWidgets.numericTextBox ntb_DataServer;
        private System.Windows.Forms.TextBox tb_DataServer;
        private System.Windows.Forms.TextBox tb_Domain;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ToolTip tt;
        private System.Windows.Forms.TextBox tb_LicenseKey;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lbl_AlreadyInstalled;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.GroupBox gb_Install;
        private System.Windows.Forms.RichTextBox rtb_Progress;
        private System.Windows.Forms.Button btn_Done;
    }
}
