namespace InstallWsV20
{
    partial class InstallWsV20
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
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InstallWsV20));
            gb_Server = new System.Windows.Forms.GroupBox();
            btn_ServerNext = new System.Windows.Forms.Button();
            ntb_DsPort = new xWidgets.numericTextBox();
            label2 = new System.Windows.Forms.Label();
            ntb_DbPort = new xWidgets.numericTextBox();
            label24 = new System.Windows.Forms.Label();
            tb_Url = new System.Windows.Forms.TextBox();
            label23 = new System.Windows.Forms.Label();
            gb_Login = new System.Windows.Forms.GroupBox();
            label42 = new System.Windows.Forms.Label();
            label43 = new System.Windows.Forms.Label();
            tb_LoginPassword = new System.Windows.Forms.TextBox();
            tb_LoginUser = new System.Windows.Forms.TextBox();
            label44 = new System.Windows.Forms.Label();
            label45 = new System.Windows.Forms.Label();
            btn_Login = new System.Windows.Forms.Button();
            err = new System.Windows.Forms.ErrorProvider(components);
            btn_Finish = new System.Windows.Forms.Button();
            btn_Cancel = new System.Windows.Forms.Button();
            rtb_TestConnection = new System.Windows.Forms.RichTextBox();
            gb_UserStation = new System.Windows.Forms.GroupBox();
            gcb_Facilities = new xWidgets.GenericComboBoxEx();
            label35 = new System.Windows.Forms.Label();
            label36 = new System.Windows.Forms.Label();
            label37 = new System.Windows.Forms.Label();
            btn_WSDone = new System.Windows.Forms.Button();
            label38 = new System.Windows.Forms.Label();
            label39 = new System.Windows.Forms.Label();
            tb_WorkstationCode = new System.Windows.Forms.TextBox();
            label40 = new System.Windows.Forms.Label();
            tb_WorkstationName = new System.Windows.Forms.TextBox();
            label41 = new System.Windows.Forms.Label();
            btn_Done = new System.Windows.Forms.Button();
            pb_Progress = new System.Windows.Forms.ProgressBar();
            label1 = new System.Windows.Forms.Label();
            gb_Server.SuspendLayout();
            gb_Login.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)err).BeginInit();
            gb_UserStation.SuspendLayout();
            SuspendLayout();
            // 
            // gb_Server
            // 
            gb_Server.Controls.Add(label1);
            gb_Server.Controls.Add(btn_ServerNext);
            gb_Server.Controls.Add(ntb_DsPort);
            gb_Server.Controls.Add(label2);
            gb_Server.Controls.Add(ntb_DbPort);
            gb_Server.Controls.Add(label24);
            gb_Server.Controls.Add(tb_Url);
            gb_Server.Controls.Add(label23);
            gb_Server.Location = new System.Drawing.Point(113, 694);
            gb_Server.Name = "gb_Server";
            gb_Server.Size = new System.Drawing.Size(111, 18);
            gb_Server.TabIndex = 1;
            gb_Server.TabStop = false;
            gb_Server.Text = "Server Information";
            gb_Server.Visible = false;
            // 
            // btn_ServerNext
            // 
            btn_ServerNext.Location = new System.Drawing.Point(263, 140);
            btn_ServerNext.Name = "btn_ServerNext";
            btn_ServerNext.Size = new System.Drawing.Size(75, 23);
            btn_ServerNext.TabIndex = 103;
            btn_ServerNext.Text = "Next";
            btn_ServerNext.UseVisualStyleBackColor = true;
            btn_ServerNext.Click += btn_ServerNext_Click;
            // 
            // ntb_DsPort
            // 
            ntb_DsPort.Location = new System.Drawing.Point(135, 117);
            ntb_DsPort.Maximum = 0;
            ntb_DsPort.Name = "ntb_DsPort";
            ntb_DsPort.Size = new System.Drawing.Size(100, 20);
            ntb_DsPort.TabIndex = 97;
            ntb_DsPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(6, 120);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(123, 13);
            label2.TabIndex = 96;
            label2.Text = "System DataServer Port:";
            // 
            // ntb_DbPort
            // 
            ntb_DbPort.Location = new System.Drawing.Point(135, 91);
            ntb_DbPort.Maximum = 0;
            ntb_DbPort.Name = "ntb_DbPort";
            ntb_DbPort.Size = new System.Drawing.Size(100, 20);
            ntb_DbPort.TabIndex = 95;
            ntb_DbPort.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // label24
            // 
            label24.AutoSize = true;
            label24.Location = new System.Drawing.Point(29, 94);
            label24.Name = "label24";
            label24.Size = new System.Drawing.Size(100, 13);
            label24.TabIndex = 94;
            label24.Text = "System Server Port:";
            // 
            // tb_Url
            // 
            tb_Url.Location = new System.Drawing.Point(135, 65);
            tb_Url.Name = "tb_Url";
            tb_Url.Size = new System.Drawing.Size(213, 20);
            tb_Url.TabIndex = 92;
            tb_Url.TextChanged += Item_TextChanged;
            // 
            // label23
            // 
            label23.AutoSize = true;
            label23.Location = new System.Drawing.Point(26, 68);
            label23.Name = "label23";
            label23.Size = new System.Drawing.Size(103, 13);
            label23.TabIndex = 93;
            label23.Text = "System Server URL:";
            // 
            // gb_Login
            // 
            gb_Login.Controls.Add(label42);
            gb_Login.Controls.Add(label43);
            gb_Login.Controls.Add(tb_LoginPassword);
            gb_Login.Controls.Add(tb_LoginUser);
            gb_Login.Controls.Add(label44);
            gb_Login.Controls.Add(label45);
            gb_Login.Controls.Add(btn_Login);
            gb_Login.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            gb_Login.Location = new System.Drawing.Point(260, 694);
            gb_Login.Name = "gb_Login";
            gb_Login.Size = new System.Drawing.Size(58, 16);
            gb_Login.TabIndex = 92;
            gb_Login.TabStop = false;
            gb_Login.Text = "Log In";
            gb_Login.Visible = false;
            // 
            // label42
            // 
            label42.AutoSize = true;
            label42.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            label42.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label42.ForeColor = System.Drawing.Color.DarkRed;
            label42.Location = new System.Drawing.Point(55, 17);
            label42.Name = "label42";
            label42.Size = new System.Drawing.Size(347, 28);
            label42.TabIndex = 10;
            label42.Text = "We have detected that you are adding an additional\r\nUser Workstation to your xLab System.";
            label42.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label43
            // 
            label43.AutoSize = true;
            label43.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label43.Location = new System.Drawing.Point(19, 66);
            label43.Name = "label43";
            label43.Size = new System.Drawing.Size(402, 26);
            label43.TabIndex = 9;
            label43.Text = "Please Log In with your xLab System Adminstrator User and Password\r\n(Contact your xLab Administrator if you need assistance)";
            // 
            // tb_LoginPassword
            // 
            tb_LoginPassword.Location = new System.Drawing.Point(105, 162);
            tb_LoginPassword.Name = "tb_LoginPassword";
            tb_LoginPassword.PasswordChar = '*';
            tb_LoginPassword.Size = new System.Drawing.Size(132, 21);
            tb_LoginPassword.TabIndex = 1;
            // 
            // tb_LoginUser
            // 
            tb_LoginUser.Location = new System.Drawing.Point(106, 136);
            tb_LoginUser.Name = "tb_LoginUser";
            tb_LoginUser.Size = new System.Drawing.Size(131, 21);
            tb_LoginUser.TabIndex = 0;
            // 
            // label44
            // 
            label44.AutoSize = true;
            label44.Location = new System.Drawing.Point(39, 165);
            label44.Name = "label44";
            label44.Size = new System.Drawing.Size(66, 13);
            label44.TabIndex = 1;
            label44.Text = "Password:";
            // 
            // label45
            // 
            label45.AutoSize = true;
            label45.Location = new System.Drawing.Point(49, 139);
            label45.Name = "label45";
            label45.Size = new System.Drawing.Size(56, 13);
            label45.TabIndex = 0;
            label45.Text = "User ID:";
            // 
            // btn_Login
            // 
            btn_Login.Location = new System.Drawing.Point(287, 188);
            btn_Login.Name = "btn_Login";
            btn_Login.Size = new System.Drawing.Size(75, 23);
            btn_Login.TabIndex = 2;
            btn_Login.Text = "Login";
            btn_Login.UseVisualStyleBackColor = true;
            btn_Login.Click += btn_Login_Click;
            // 
            // err
            // 
            err.ContainerControl = this;
            // 
            // btn_Finish
            // 
            btn_Finish.Location = new System.Drawing.Point(922, 694);
            btn_Finish.Name = "btn_Finish";
            btn_Finish.Size = new System.Drawing.Size(75, 23);
            btn_Finish.TabIndex = 94;
            btn_Finish.Text = "Finish";
            btn_Finish.UseVisualStyleBackColor = true;
            btn_Finish.Click += btn_Finish_Click;
            // 
            // btn_Cancel
            // 
            btn_Cancel.Location = new System.Drawing.Point(10, 694);
            btn_Cancel.Name = "btn_Cancel";
            btn_Cancel.Size = new System.Drawing.Size(75, 23);
            btn_Cancel.TabIndex = 95;
            btn_Cancel.Text = "Cancel";
            btn_Cancel.UseVisualStyleBackColor = true;
            btn_Cancel.Click += btn_Cancel_Click;
            // 
            // rtb_TestConnection
            // 
            rtb_TestConnection.Location = new System.Drawing.Point(10, 273);
            rtb_TestConnection.Name = "rtb_TestConnection";
            rtb_TestConnection.Size = new System.Drawing.Size(987, 403);
            rtb_TestConnection.TabIndex = 105;
            rtb_TestConnection.Text = "";
            rtb_TestConnection.Visible = false;
            // 
            // gb_UserStation
            // 
            gb_UserStation.Controls.Add(gcb_Facilities);
            gb_UserStation.Controls.Add(label35);
            gb_UserStation.Controls.Add(label36);
            gb_UserStation.Controls.Add(label37);
            gb_UserStation.Controls.Add(btn_WSDone);
            gb_UserStation.Controls.Add(label38);
            gb_UserStation.Controls.Add(label39);
            gb_UserStation.Controls.Add(tb_WorkstationCode);
            gb_UserStation.Controls.Add(label40);
            gb_UserStation.Controls.Add(tb_WorkstationName);
            gb_UserStation.Controls.Add(label41);
            gb_UserStation.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
            gb_UserStation.Location = new System.Drawing.Point(12, 12);
            gb_UserStation.Name = "gb_UserStation";
            gb_UserStation.Size = new System.Drawing.Size(945, 226);
            gb_UserStation.TabIndex = 107;
            gb_UserStation.TabStop = false;
            gb_UserStation.Text = "New Workstation";
            // 
            // gcb_Facilities
            // 
            gcb_Facilities.CodeWidth = 0;
            gcb_Facilities.DisplayMember = "Text";
            gcb_Facilities.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            gcb_Facilities.FacilityColumn = null;
            gcb_Facilities.FacilityId = null;
            gcb_Facilities.FormattingEnabled = true;
            gcb_Facilities.ItemHeight = 16;
            gcb_Facilities.Location = new System.Drawing.Point(410, 159);
            gcb_Facilities.Name = "gcb_Facilities";
            gcb_Facilities.NameWidth = 0;
            gcb_Facilities.Opts = (System.Collections.Generic.List<int>)resources.GetObject("gcb_Facilities.Opts");
            gcb_Facilities.SelectedRow = null;
            gcb_Facilities.Size = new System.Drawing.Size(408, 22);
            gcb_Facilities.Style = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            gcb_Facilities.TabIndex = 11;
            // 
            // label35
            // 
            label35.AutoSize = true;
            label35.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label35.Location = new System.Drawing.Point(345, 162);
            label35.Name = "label35";
            label35.Size = new System.Drawing.Size(59, 13);
            label35.TabIndex = 8;
            label35.Text = "Facility:";
            // 
            // label36
            // 
            label36.AutoSize = true;
            label36.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label36.Location = new System.Drawing.Point(9, 162);
            label36.Name = "label36";
            label36.Size = new System.Drawing.Size(307, 13);
            label36.TabIndex = 7;
            label36.Text = "At what facility does this Workstation reside? ";
            // 
            // label37
            // 
            label37.AutoSize = true;
            label37.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label37.Location = new System.Drawing.Point(436, 66);
            label37.Name = "label37";
            label37.Size = new System.Drawing.Size(392, 26);
            label37.TabIndex = 6;
            label37.Text = "Workstation Description is a long (up to 60 characters)\r\ndescription of this Workstation like 'Main Lab Draw Station'";
            // 
            // btn_WSDone
            // 
            btn_WSDone.Location = new System.Drawing.Point(864, 190);
            btn_WSDone.Name = "btn_WSDone";
            btn_WSDone.Size = new System.Drawing.Size(75, 23);
            btn_WSDone.TabIndex = 2;
            btn_WSDone.Text = "Next";
            btn_WSDone.UseVisualStyleBackColor = true;
            btn_WSDone.Click += btn_WSDone_Click;
            // 
            // label38
            // 
            label38.AutoSize = true;
            label38.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label38.Location = new System.Drawing.Point(6, 66);
            label38.Name = "label38";
            label38.Size = new System.Drawing.Size(398, 39);
            label38.TabIndex = 5;
            label38.Text = "Workstation Code is a short (up to 12 characters) name you\r\nassign to this Workstation.  Used intutive codes like:\r\nChem, Hema, Draw1, etc.";
            // 
            // label39
            // 
            label39.AutoSize = true;
            label39.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            label39.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label39.ForeColor = System.Drawing.Color.DarkRed;
            label39.Location = new System.Drawing.Point(7, 28);
            label39.Name = "label39";
            label39.Size = new System.Drawing.Size(402, 28);
            label39.TabIndex = 4;
            label39.Text = "Please enter a User Workstation Code and Name to uniquely\r\nidentify this User Workstation. ";
            label39.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tb_WorkstationCode
            // 
            tb_WorkstationCode.Location = new System.Drawing.Point(176, 120);
            tb_WorkstationCode.MaxLength = 12;
            tb_WorkstationCode.Name = "tb_WorkstationCode";
            tb_WorkstationCode.Size = new System.Drawing.Size(100, 21);
            tb_WorkstationCode.TabIndex = 0;
            tb_WorkstationCode.Tag = "Workstation Code";
            // 
            // label40
            // 
            label40.AutoSize = true;
            label40.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label40.Location = new System.Drawing.Point(9, 123);
            label40.Name = "label40";
            label40.Size = new System.Drawing.Size(161, 13);
            label40.TabIndex = 2;
            label40.Text = "xLab Workstation Code:";
            // 
            // tb_WorkstationName
            // 
            tb_WorkstationName.Location = new System.Drawing.Point(527, 120);
            tb_WorkstationName.MaxLength = 60;
            tb_WorkstationName.Name = "tb_WorkstationName";
            tb_WorkstationName.Size = new System.Drawing.Size(404, 21);
            tb_WorkstationName.TabIndex = 1;
            tb_WorkstationName.Tag = "Workstation Description";
            // 
            // label41
            // 
            label41.AutoSize = true;
            label41.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label41.Location = new System.Drawing.Point(436, 123);
            label41.Name = "label41";
            label41.Size = new System.Drawing.Size(85, 13);
            label41.TabIndex = 0;
            label41.Text = "Description:";
            // 
            // btn_Done
            // 
            btn_Done.Location = new System.Drawing.Point(800, 694);
            btn_Done.Name = "btn_Done";
            btn_Done.Size = new System.Drawing.Size(75, 23);
            btn_Done.TabIndex = 108;
            btn_Done.Text = "Done";
            btn_Done.UseVisualStyleBackColor = true;
            btn_Done.Click += btn_Done_Click;
            // 
            // pb_Progress
            // 
            pb_Progress.Location = new System.Drawing.Point(10, 244);
            pb_Progress.Name = "pb_Progress";
            pb_Progress.Size = new System.Drawing.Size(979, 23);
            pb_Progress.TabIndex = 109;
            pb_Progress.Visible = false;
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            label1.Location = new System.Drawing.Point(8, 18);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(664, 26);
            label1.TabIndex = 105;
            label1.Text = resources.GetString("label1.Text");
            // 
            // InstallWsV20
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(1008, 729);
            ControlBox = false;
            Controls.Add(pb_Progress);
            Controls.Add(btn_Done);
            Controls.Add(gb_UserStation);
            Controls.Add(rtb_TestConnection);
            Controls.Add(btn_Cancel);
            Controls.Add(btn_Finish);
            Controls.Add(gb_Login);
            Controls.Add(gb_Server);
            Name = "InstallWsV20";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "New xLab Workstation";
            Load += InstallWsV20_Load;
            gb_Server.ResumeLayout(false);
            gb_Server.PerformLayout();
            gb_Login.ResumeLayout(false);
            gb_Login.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)err).EndInit();
            gb_UserStation.ResumeLayout(false);
            gb_UserStation.PerformLayout();
            ResumeLayout(false);
        }

        #endregion
        private System.Windows.Forms.GroupBox gb_Server;
        private System.Windows.Forms.Label label24;
        private System.Windows.Forms.TextBox tb_Url;
        private System.Windows.Forms.Label label23;
        private xWidgets.numericTextBox ntb_DsPort;
        private System.Windows.Forms.Label label2;
        private xWidgets.numericTextBox ntb_DbPort;
        private System.Windows.Forms.Button btn_ServerNext;
        private System.Windows.Forms.GroupBox gb_Login;
        private System.Windows.Forms.Label label42;
        private System.Windows.Forms.Label label43;
        private System.Windows.Forms.TextBox tb_LoginPassword;
        private System.Windows.Forms.TextBox tb_LoginUser;
        private System.Windows.Forms.Label label44;
        private System.Windows.Forms.Label label45;
        private System.Windows.Forms.Button btn_Login;
        private System.Windows.Forms.ErrorProvider err;
        private System.Windows.Forms.Button btn_Finish;
        private System.Windows.Forms.Button btn_Cancel;
        private System.Windows.Forms.RichTextBox rtb_TestConnection;
        private System.Windows.Forms.GroupBox gb_UserStation;
        private System.Windows.Forms.Label label35;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.Label label37;
        private System.Windows.Forms.Button btn_WSDone;
        private System.Windows.Forms.Label label38;
        private System.Windows.Forms.Label label39;
        private System.Windows.Forms.TextBox tb_WorkstationCode;
        private System.Windows.Forms.Label label40;
        private System.Windows.Forms.TextBox tb_WorkstationName;
        private System.Windows.Forms.Label label41;
        private System.Windows.Forms.Button btn_Done;
        private System.Windows.Forms.ProgressBar pb_Progress;
        private xWidgets.GenericComboBoxEx gcb_Facilities;
        private System.Windows.Forms.Label label1;
    }
}
