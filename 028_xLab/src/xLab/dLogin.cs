/*
 * Checks the typed login and password against the users UserModel reads and, on a match, fills
 * QSCommonEnv with that user's identity, facility, date format and permissions before ending the
 * dialog with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using xLab.Common;

namespace xLab
{
    /// <summary>
    /// Log in against table users: the login (ULogin) and the password as UserModel reads it
    /// (decrypted when stored encrypted). A user marked "do not use" cannot log in. On success the
    /// user goes into the environment and the group's menu rights are read.
    /// </summary>
    public class dLogin : Form
    {
        private TextBox tb_Login;
        private TextBox tb_Password;
        private Label lbl_Message;

        public dLogin()
        {
            InitializeComponent();
        }

        private void btn_OK_Click(object sender, EventArgs e)
        {
            UserDto user;
            try
            {
                // The login is trimmed and matched without regard to case, the password exactly as
                // typed; Find gives the first matching user or null.
                user = UserModel.ReadUsers(false).Find(u => string.Equals(u.ULogin, tb_Login.Text.Trim(), StringComparison.OrdinalIgnoreCase) && u.Password == tb_Password.Text);
            }
            catch (Exception ex)
            {
                // A failed read shows its message and leaves the dialog open for another try.
                lbl_Message.Text = ex.Message;
                return;
            }
            if (user == null)
            {
                lbl_Message.Text = "Invalid login or password";
                tb_Password.Clear();
                tb_Password.Focus();
                return;
            }
            QSCommonEnv.CurrentUser = user;
            QSCommonEnv.mUID = user.UID;
            QSCommonEnv.mUser = user.ucode;
            QSCommonEnv.mGroup = user.ugroup;
            QSCommonEnv.mStartupID = user.ustartup;
            QSCommonEnv.Facility = user.facility;
            QSCommonEnv.SetDateTimeFormat(user.facility);
            // Runs last, after the user, group and facility are already in QSCommonEnv.
            QSCommonEnv.SetPermissions();
            // Setting DialogResult closes the modal dialog; OK is only returned here, Cancel comes
            // from btn_Cancel.
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            tb_Login = new TextBox { Name = "tb_Login", Location = new Point(100, 20), Size = new Size(180, 20), TabIndex = 0 };
            tb_Password = new TextBox { Name = "tb_Password", Location = new Point(100, 50), Size = new Size(180, 20), TabIndex = 1, PasswordChar = '*' };
            lbl_Message = new Label { Name = "lbl_Message", Location = new Point(20, 80), Size = new Size(260, 20), ForeColor = Color.Red };
            Button btn_OK = new Button { Name = "btn_OK", Text = "OK", Location = new Point(124, 108), Size = new Size(75, 23), TabIndex = 2 };
            Button btn_Cancel = new Button { Name = "btn_Cancel", Text = "Cancel", Location = new Point(205, 108), Size = new Size(75, 23), TabIndex = 3, DialogResult = DialogResult.Cancel };
            btn_OK.Click += new EventHandler(btn_OK_Click);
            Controls.Add(new Label { Text = "Login", Location = new Point(20, 23), AutoSize = true });
            Controls.Add(new Label { Text = "Password", Location = new Point(20, 53), AutoSize = true });
            Controls.AddRange(new Control[] { tb_Login, tb_Password, lbl_Message, btn_OK, btn_Cancel });
            AcceptButton = btn_OK;
            CancelButton = btn_Cancel;
            ClientSize = new Size(300, 145);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "dLogin";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "xLab Login";
        }
    }
}
