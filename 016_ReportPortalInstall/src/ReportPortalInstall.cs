/*
 * Runs a Windows Forms wizard that installs a web portal server on the local machine. Load sets
 * every source and target path, Confirm checks the domain, certificate and password input and
 * shows the Proceed button when nothing failed, and Proceed then runs the install off the UI
 * thread. That run clones two folder pairs, adds a firewall rule for the chosen port and writes
 * the settings JSON. For a custom domain it also copies the certificate and stores an encrypted
 * password, and it ends by installing and starting a Windows service. Worker output reaches the
 * log box and progress bar only through InvokeIfRequired, and the fields Confirm sets carry its
 * results into Proceed.
 */
using AsyncTypes;
using DirectoryClone;
using Extensions;
using LoggingAndProgress;
using ManagerTextStyle;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using WebPortal.Types.Crypto;
using prineTia.Framework;
using xLab.Enums;

namespace ReportPortalInstall
{
    /// <summary>
    /// Tabs run in the order Server Details, Look and Feel, Login Page Content, Next Steps; only
    /// the first tab's Proceed does install work, while the logo choices only update their text
    /// boxes and previews.
    /// </summary>
    public class ReportPortalInstall : Form
    {
        public ReportPortalInstall()
        {
            // Creates every control, the tooltip and the error provider, and wires the click and
            // Load handlers, so all control fields stay null until it has run.
            InitializeComponent();
        }

        /// <summary>
        /// Has no target controls until Proceed attaches rtb_Progress and Pb_Download, so
        /// CloneProgress and the logging lambdas depend on Proceed having set it up first.
        /// </summary>
        LogProg m_LogP = new LogProg();
        /// <summary>
        /// Source and destination pairs that Proceed clones in list order, so the app folder is
        /// copied before the data folder.
        /// </summary>
        List<xCopyApps> m_CopyApps = new List<xCopyApps>();
        private string m_TorsaLor;
        private string m_TorsaLor_ReportPortal;
        private string m_ReportPortal_app;
        private string m_ReportPortal_data;
        private string m_ReportPortal_Appsettings_json;
        private string m_ReportPortal_Appsettings_Production_json;
        private string m_ReportPortal_Redistributables;
        private string m_ReportPortal_Source_app;
        private string m_ReportPortal_Source_Data;
        private string m_CertificatePath;
        private string m_CertificateFileName;
        private string m_ReportPortal_Script;
        /// <summary>
        /// True when Confirm found the assigned-domain suffix; the bundled certificate in the data
        /// folder is then used, and Proceed skips the certificate copy, the password encryption and
        /// appsettings.json.
        /// </summary>
        private bool fenvelixDomain;
        /// <summary>
        /// Reset at the start of each Confirm and set by any failing check; it decides whether
        /// Proceed becomes available.
        /// </summary>
        private bool hasError;
        /// <summary>
        /// Created by Proceed on rtb_Progress; its Error, Info, Default and Success members are
        /// passed with each log line.
        /// </summary>
        private TextStyleManager tsm;

        /// <summary>
        /// Sets the tooltips and computes each path once; the later handlers only read these fields
        /// and never rebuild them.
        /// </summary>
        private void ReportPortalInstall_Load(object sender, EventArgs e)
        {
            tt.SetToolTip(tb_Domain, "Enter the Domain Name that will point to this Web Server.\r\nIf using the Domain Name assiged to you by TorsaLor, (yourname_.apvportal.example) then enter it here.\r\nIf you are using your own Domain Name, enter it here and be sure you also select your Domain's PFX Certificate." );
            tt.SetToolTip(tb_Certificute, "If you are using a TorsaLor assigned Domain you shoud leave this blank,\r\notherwise you will need your Domain's PFX Certificate File" );
            tt.SetToolTip(ntb_ServerPort, "This is the port your Web Portal Server will listen on.\r\nAP-Visions default port is 9000.  If your system requires a different port, enter it here");
            tt.SetToolTip(tb_Password, "If you are using an TorsaLor assigned Domain you should leve this blank,\r\notherwise enter your Domain PFX Certificate password");
            tt.SetToolTip(tb_Confirm, "Please confirm your Domain PFX Certificate Password");
            tt.SetToolTip(tb_LogoPath, "Select the large Logo you wish to appear on your ReportPortal Header.\r\nLogo will be scaled to 250 px by 125px.\r\nIf you do not choose a Small Logo, this image will be scaled to 50px by 25px as the small logo");
            tt.SetToolTip(tb_SmallLogo, "Select the small logo you wish to appear on your Web Portal Pages.\r\nThis logo will be scaled to 50px by 25px.");
            tt.SetToolTip(rtb_Header, "Change the text between the html tags. \r\nChanging the Header and Footer background colors and the Font Text colors is done by editing the custom.css Style Sheet located\r\nat C:\\ProgramData\\TorsaLor\\ReportPortal\\app\\wwwroot\\css\\custom.css");
            tt.SetToolTip(rtb_Content, "Change the text between the html tags.\r\nChanging the Header and Footer background colors and the Font Text colors is done by editing the custom.css Style Sheet located\r\nat C:\\ProgramData\\TorsaLor\\ReportPortal\\app\\wwwroot\\css\\custom.css");

            // Every path sits under CommonApplicationData, e.g. app resolves to
            // C:\ProgramData\TorsaLor\ReportPortal\app on a default Windows setup. The sources
            // come from TorsaLor\Version20\ReportPortal\ReportPortal, and the targets are
            // TorsaLor\ReportPortal\app and \data.
            m_TorsaLor = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor" );
            m_TorsaLor_ReportPortal = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "ReportPortal");
            m_ReportPortal_app = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "ReportPortal", "app");
            m_ReportPortal_data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "ReportPortal", "data");
            // Both settings files live inside the target app folder, so they can only be written
            // after the app clone has finished.
            m_ReportPortal_Appsettings_json = Path.Combine(m_ReportPortal_app, "appsettings.json");
            m_ReportPortal_Appsettings_Production_json = Path.Combine(m_ReportPortal_app,"appsettings.Production.json");
            m_ReportPortal_Redistributables = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "Version20", "ReportPortal", "ReportPortal");
            m_ReportPortal_Source_app = Path.Combine(m_ReportPortal_Redistributables, "app");
            m_ReportPortal_Source_Data = Path.Combine(m_ReportPortal_Redistributables, "data");
            
        }

        private void btn_Browse_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "PFX Files (*.pfx)|*.pfx";
            ofd.FilterIndex = 0;
            // Only .pfx files are offered; cancelling the dialog leaves the certificate box
            // unchanged.
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                tb_Certificute.Text = ofd.FileName;
            }
        }

        private void btn_Confirm_Click(object sender, EventArgs e)
        {
            fenvelixDomain = false;
            hasError = false;
            // An empty domain is flagged, but checking goes on, so all problems are marked in one
            // pass.
            if( String.IsNullOrWhiteSpace( tb_Domain.Text ) )
            { err.SetError( tb_Domain, "You must provide a Domain Name"); hasError = true; }

            // A domain that contains the assigned suffix anywhere selects the bundled certificate
            // file in the data folder and overwrites the certificate box with that path; any other
            // domain takes the path the user typed.
            if( tb_Domain.Text.Contains(".apvportal.example"))
            {
                m_CertificateFileName = "apvportal_com.pfx";
                m_CertificatePath = Path.Combine( m_ReportPortal_data, m_CertificateFileName );
                tb_Certificute.Text = m_CertificatePath;
                fenvelixDomain = true;
            }
            else
            {
                m_CertificatePath = tb_Certificute.Text;
                // An empty certificate box gives an empty file name here, and the emptiness check
                // below then flags it.
                m_CertificateFileName = Path.GetFileName(m_CertificatePath);
                fenvelixDomain = false;
            }

            // Only custom domains need a certificate and a password; with the assigned suffix the
            // password boxes are not checked.
            if( !fenvelixDomain)
            {
                if( String.IsNullOrWhiteSpace(tb_Certificute.Text) )
                { err.SetError(tb_Certificute, "A Certificute is required"); hasError = true; }

                // The confirm box is compared only when a password exists, so an empty password
                // gives one error rather than two.
                if (String.IsNullOrWhiteSpace(tb_Password.Text))
                { err.SetError(tb_Password, "A Certificate Password is required"); hasError = true; }
                else if( tb_Password.Text != tb_Confirm.Text )
                    { err.SetError(tb_Confirm, "Passwords do not match" ); hasError = true; }
            }

            // Proceed is shown only when every check passed. btn_Next_Click does not re-check, so
            // it relies on the certificate path, file name and fenvelixDomain set here.
            if (!hasError)
            {
                // The chained assignment sets all four properties to true: the progress bar, the
                // log box and Proceed become visible, and Proceed is enabled.
                Pb_Download.Visible = rtb_Progress.Visible = btn_Next.Visible = btn_Next.Enabled = true;
            }
            else
            {
                // A failed recheck disables Proceed even if an earlier Confirm had enabled it.
                btn_Next.Enabled = false;
            }
        }

        /// <summary>
        /// The Next and Done buttons of the tabs go on to the following tab.
        /// </summary>
        private void btn_LookAndFeel_Click(object sender, EventArgs e)
        {
            // Each press moves one tab on, from 0 to 1, 1 to 2, or 2 to 3; the last tab uses
            // Finish instead, so the index never passes the last tab.
            tabControl1.SelectedIndex++;
        }

        /// <summary>
        /// Both logo Browse buttons: the chosen image goes into the box beside the button and into
        /// its preview.
        /// </summary>
        private void btn_LogoBrowse_Click(object sender, EventArgs e)
        {
            // btn_LogoBrowse and btn_BrowseSmLogo share this handler; any sender other than the
            // small-logo button fills the large-logo controls.
            bool small = sender == btn_BrowseSmLogo;
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Image Files (*.png;*.jpg;*.gif;*.bmp)|*.png;*.jpg;*.gif;*.bmp";
            if (ofd.ShowDialog() == DialogResult.OK)
            {
                (small ? tb_SmallLogo : tb_LogoPath).Text = ofd.FileName;
                (small ? pb_SmallLogo : pb_logo).ImageLocation = ofd.FileName;
            }
        }

        private void btn_Finish_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The steps run strictly in order, and every failure except the firewall rule stops the
        /// rest; those stops re-enable Proceed after the settings step, certificate copy or service
        /// calls fail, so a retry is possible.
        /// </summary>
        private async void btn_Next_Click(object sender, EventArgs e)
        {
            //Disable the Proceed Button
            btn_Next.Enabled = false;
            // The tab's Next button is disabled as well, so the user cannot leave the Server tab
            // while the install runs.
            btn_LookAndFeel.Enabled = false;

            //Setup Progress and LogProg
            m_LogP.rtb_Progress = rtb_Progress;
            m_LogP.Pb = Pb_Download;
            // The logging lambdas below read tsm, so it must exist before the worker task starts.
            tsm = new TextStyleManager(rtb_Progress);

            //Setup files to copy;
            m_CopyApps.Add( new xCopyApps { SourcePath = m_ReportPortal_Source_app, DestPath = m_ReportPortal_app});
            m_CopyApps.Add(new xCopyApps { SourcePath = m_ReportPortal_Source_Data, DestPath = m_ReportPortal_data });

            //Disable the Server Panel
            gb_Configure.Enabled = false;

            // Task.Run keeps the form responsive; a return inside the lambda ends only this task,
            // and the awaiting handler then just finishes.
            await Task.Run( async () =>
            {
                foreach (var cd in m_CopyApps)
                {
                    // A pair that fails to clone stops the install before the firewall, settings
                    // and service steps; progress for each pair goes to CloneProgress.
                    if (!await CloneDirectory.CloneDirAsync(cd.SourcePath, cd.DestPath, CloneProgress))
                    {
                        this.InvokeIfRequired( code => { m_LogP.rtbAdd("Failed Copying the TorsaLor Program Directory to " + m_ReportPortal_Source_app, tsm.Error); });
                        return;
                    }
                }

                //Create Firewall Rule
                this.InvokeIfRequired( code => { m_LogP.rtbAdd("Creating Firewall Rule for Port " + ntb_ServerPort.Text, tsm.Info); });
                // A failed rule is only logged with a hint to add it by hand, and the install
                // carries on.
                if( !AddFirewallRule.AddFireWallRule( ntb_ServerPort.Value.Value, "ReportPortalServer"))
                    this.InvokeIfRequired(code => { m_LogP.rtbAdd("Failed to add Firewall Rule for Port " + ntb_ServerPort.Text, tsm.Error);
                                                    m_LogP.rtbAdd("You will need to manually add the Firewall Rule", tsm.Error);});


                // appsettings.Production.json receives the port text for both kinds of domain; on
                // failure CreateJson.JsonError is logged, Proceed is re-enabled and the run stops.
                if (!CreateJson.CreateProductionJson( m_ReportPortal_Appsettings_Production_json, ntb_ServerPort.Text))
                {
                    this.InvokeIfRequired(code => { m_LogP.rtbAdd("Exception creating appsettings:" + Environment.NewLine + CreateJson.JsonError, tsm.Error); btn_Next.Enabled = true; });

                    return;
                }

                if( !fenvelixDomain )
                {
                    // Only the encrypted form of the typed password is passed on to
                    // appsettings.json below.
                    var encryptedPassword = GetEncryptedPassword(tb_Password.Text);


                    this.InvokeIfRequired( code => { m_LogP.rtbAdd("Creating Web Portal Server Application Settings", tsm.Info); m_LogP.rtbAdd("Encrypting Password", tsm.Default); });
                    this.InvokeIfRequired( code => { m_LogP.rtbAdd("Writing Certificate", tsm.Default); });
                    try
                    {
                        // Overwrite is true, so a retry can replace a certificate left in the data
                        // folder by an earlier run.
                        File.Copy(m_CertificatePath, Path.Combine(m_ReportPortal_data, m_CertificateFileName), true);
                    }
                    catch (Exception ex)
                    {
                        this.InvokeIfRequired(code => { m_LogP.rtbAdd("Exception Writing Certificate:" + Environment.NewLine + ex.Message, tsm.Error); btn_Next.Enabled = true; });
                        return;
                    }

                    this.InvokeIfRequired( code => { m_LogP.rtbAdd("Creating appsettings.Production JSON", tsm.Default); });
                    // The file name alone is passed because the copy above placed the certificate
                    // in the data folder.
                    if (!CreateJson.CreateAppSettingsJson( m_ReportPortal_Appsettings_json, m_CertificateFileName, encryptedPassword, true))
                    {
                        this.InvokeIfRequired(code => { m_LogP.rtbAdd("Exception creating appsettings:" + Environment.NewLine + CreateJson.JsonError, tsm.Error); btn_Next.Enabled = true; });

                        return;
                    }
                }


                // The service runs an executable from the cloned app folder, which is why the
                // clone has to succeed before this step.
                var execUI = Path.Combine(m_ReportPortal_app, "WebPortal.UI.exe");

                this.InvokeIfRequired(code => { m_LogP.rtbAdd("Installing ReportPortal Service", false); });

                try
                {
                    // Any exception is logged, re-enables Proceed and stops the run before the
                    // start step.
                    ServiceInstaller.Install(  "ReportPortal2", "FENVELIX ReportPortal2", execUI, "--service", false);
                }
                catch (Exception ex )
                {
                    this.InvokeIfRequired(code => { m_LogP.rtbAdd("Exception Installing ReportPortal Service:" + Environment.NewLine + ex.Message, tsm.Error); btn_Next.Enabled = true; });
                    return;
                }

                this.InvokeIfRequired(code => { m_LogP.rtbAdd("ReportPortal Service Installed", tsm.Success); });

                this.InvokeIfRequired(code => { m_LogP.rtbAdd("Starting ReportPortal Service", tsm.Info); });

                try
                {
                    // Uses the same service name given to Install, so changing one means changing
                    // the other.
                    ServiceInstaller.StartService("ReportPortal2");
                }
                catch (Exception ex)
                {
                    this.InvokeIfRequired(code => { m_LogP.rtbAdd("Exception Starting ReportPortal Service:" + Environment.NewLine + ex.Message, tsm.Error); btn_Next.Enabled = true;  });
                    return;
                }

                // On success Proceed stays disabled, so the install cannot be started twice from
                // this form.
                this.InvokeIfRequired(code => { m_LogP.rtbAdd("ReportPortal Service Started", tsm.Success); });


            });

        }

        /// <summary>
        /// Returns Rijndael.Encrypt's result for the password under the secret held in this method;
        /// reversing it needs that same secret.
        /// </summary>
        private string GetEncryptedPassword(string rawPassword_)
        {
            var password = rawPassword_;
            var secret = "<encryption-key>";

            return Rijndael.Encrypt(password, secret );
        }

        #region Supporting Methods


        /// <summary>
        /// Maps clone callbacks to the log and progress bar. START resets the bar using v1.
        /// PROCESSING and END each advance it by one and log the message, while ERROR only
        /// logs. v2 is not used.
        /// </summary>
        private void CloneProgress(State state, string msg, long v1, long v2)
        {
            // Any State value not listed falls through the switch and is ignored; for example, if
            // START reports 120, then 119 PROCESSING calls and one END add 120 increments.
            switch( state )
            {
                case State.START:
                    this.InvokeIfRequired( code => { m_LogP.ResetProgress((int)v1); });
                    break;

                case State.PROCESSING:
                    this.InvokeIfRequired(code => { m_LogP.IncProgress(); m_LogP.rtbAdd(msg, false); });
                    break;

                case State.END:
                    this.InvokeIfRequired(code => { m_LogP.IncProgress(); m_LogP.rtbAdd(msg, false); });
                    break;

                case State.ERROR:
                    this.InvokeIfRequired(code => { m_LogP.rtbAdd(msg, false); });
                    break;


            }

        }

        /// <summary>
        /// Plain source and destination pair; Proceed fills both paths before any cloning starts.
        /// </summary>
        public class xCopyApps
        {
            public string SourcePath { get; set; }
            public string DestPath { get; set; }

            public xCopyApps()
            { }
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds the tooltip and the error provider, so Dispose releases them with the form.
        /// </summary>
        private IContainer components = null;
        private TabControl tabControl1;
        private TabPage tab_Server;
        private Button btn_LookAndFeel;
        private GroupBox gb_Update;
        private Label label10;
        private GroupBox gb_Configure;
        private Button btn_Confirm;
        private TextBox tb_Confirm;
        private Label label7;
        private TextBox tb_Password;
        private Label label6;
        /// <summary>
        /// Starts as 8443; Proceed reads its Text for the log and the production JSON, and its
        /// Value for the firewall rule.
        /// </summary>
        private xWidgets.numericTextBox ntb_ServerPort;
        private Label lbl_CheckForErrors;
        private Button btn_Browse;
        private TextBox tb_Certificute;
        private TextBox tb_Domain;
        private Label label5;
        private Label label3;
        private Label label2;
        private RichTextBox rtb_Progress;
        private ProgressBar Pb_Download;
        private Button btn_Next;
        private TabPage tab_LookAndFeel;
        private Button btn_HtmlText;
        private GroupBox gb_LookAndFeel;
        private Button btn_BrowseSmLogo;
        private TextBox tb_SmallLogo;
        private Label label11;
        private Label label16;
        private Label label14;
        private PictureBox pb_SmallLogo;
        private GroupBox gb_Content;
        private RichTextBox rtb_Content;
        private GroupBox gb_Header;
        private TextBox rtb_Header;
        private PictureBox pb_logo;
        private Button btn_LogoBrowse;
        private TextBox tb_LogoPath;
        private Label label8;
        private TabPage tab_loginContent;
        private Button btn_Done;
        private TabPage tab_NextSteps;
        private Button btn_Finish;
        private Label lbl_NextSteps;
        private PictureBox pictureBox1;
        private ToolTip tt;
        private ErrorProvider err;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while the controls are added and resumed at the end, so each
        /// container lays out once; Load is wired here, which is why the paths exist before any
        /// button can be pressed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ReportPortalInstall));
            this.tabControl1 = new TabControl();
            this.tab_Server = new TabPage();
            this.btn_LookAndFeel = new Button();
            this.gb_Update = new GroupBox();
            this.label10 = new Label();
            this.gb_Configure = new GroupBox();
            this.btn_Confirm = new Button();
            this.tb_Confirm = new TextBox();
            this.label7 = new Label();
            this.tb_Password = new TextBox();
            this.label6 = new Label();
            this.ntb_ServerPort = new xWidgets.numericTextBox();
            this.lbl_CheckForErrors = new Label();
            this.btn_Browse = new Button();
            this.tb_Certificute = new TextBox();
            this.tb_Domain = new TextBox();
            this.label5 = new Label();
            this.label3 = new Label();
            this.label2 = new Label();
            this.rtb_Progress = new RichTextBox();
            this.Pb_Download = new ProgressBar();
            this.btn_Next = new Button();
            this.tab_LookAndFeel = new TabPage();
            this.btn_HtmlText = new Button();
            this.gb_LookAndFeel = new GroupBox();
            this.btn_BrowseSmLogo = new Button();
            this.tb_SmallLogo = new TextBox();
            this.label11 = new Label();
            this.label16 = new Label();
            this.label14 = new Label();
            this.pb_SmallLogo = new PictureBox();
            this.gb_Content = new GroupBox();
            this.rtb_Content = new RichTextBox();
            this.gb_Header = new GroupBox();
            this.rtb_Header = new TextBox();
            this.pb_logo = new PictureBox();
            this.btn_LogoBrowse = new Button();
            this.tb_LogoPath = new TextBox();
            this.label8 = new Label();
            this.tab_loginContent = new TabPage();
            this.btn_Done = new Button();
            this.tab_NextSteps = new TabPage();
            this.btn_Finish = new Button();
            this.lbl_NextSteps = new Label();
            this.pictureBox1 = new PictureBox();
            this.tt = new ToolTip(this.components);
            this.err = new ErrorProvider(this.components);
            this.tabControl1.SuspendLayout();
            this.tab_Server.SuspendLayout();
            this.gb_Update.SuspendLayout();
            this.gb_Configure.SuspendLayout();
            this.tab_LookAndFeel.SuspendLayout();
            this.gb_LookAndFeel.SuspendLayout();
            ((ISupportInitialize)(this.pb_SmallLogo)).BeginInit();
            this.gb_Content.SuspendLayout();
            this.gb_Header.SuspendLayout();
            ((ISupportInitialize)(this.pb_logo)).BeginInit();
            this.tab_loginContent.SuspendLayout();
            this.tab_NextSteps.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.err)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tab_Server);
            this.tabControl1.Controls.Add(this.tab_LookAndFeel);
            this.tabControl1.Controls.Add(this.tab_loginContent);
            this.tabControl1.Controls.Add(this.tab_NextSteps);
            this.tabControl1.Location = new Point(7, 101);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new Size(1000, 595);
            this.tabControl1.TabIndex = 18;
            // 
            // tab_Server
            // 
            this.tab_Server.Controls.Add(this.btn_LookAndFeel);
            this.tab_Server.Controls.Add(this.gb_Update);
            this.tab_Server.Controls.Add(this.gb_Configure);
            this.tab_Server.Controls.Add(this.rtb_Progress);
            this.tab_Server.Controls.Add(this.Pb_Download);
            this.tab_Server.Controls.Add(this.btn_Next);
            this.tab_Server.Location = new Point(4, 22);
            this.tab_Server.Name = "tab_Server";
            this.tab_Server.Padding = new Padding(3);
            this.tab_Server.Size = new Size(992, 569);
            this.tab_Server.TabIndex = 0;
            this.tab_Server.Text = "Server Details";
            this.tab_Server.UseVisualStyleBackColor = true;
            // 
            // btn_LookAndFeel
            // 
            this.btn_LookAndFeel.Location = new Point(910, 439);
            this.btn_LookAndFeel.Name = "btn_LookAndFeel";
            this.btn_LookAndFeel.Size = new Size(75, 23);
            this.btn_LookAndFeel.TabIndex = 17;
            this.btn_LookAndFeel.Text = "Next";
            this.btn_LookAndFeel.UseVisualStyleBackColor = true;
            this.btn_LookAndFeel.Click += new EventHandler(this.btn_LookAndFeel_Click);
            // 
            // gb_Update
            // 
            this.gb_Update.Controls.Add(this.label10);
            this.gb_Update.Location = new Point(6, 6);
            this.gb_Update.Name = "gb_Update";
            this.gb_Update.Size = new Size(958, 54);
            this.gb_Update.TabIndex = 16;
            this.gb_Update.TabStop = false;
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = Color.FromArgb(255, 128, 0);
            this.label10.Location = new Point(13, 16);
            this.label10.Name = "label10";
            this.label10.Size = new Size(206, 17);
            this.label10.TabIndex = 2;
            this.label10.Text = "Install Report Portal Server";
            // 
            // gb_Configure
            // 
            this.gb_Configure.Controls.Add(this.btn_Confirm);
            this.gb_Configure.Controls.Add(this.tb_Confirm);
            this.gb_Configure.Controls.Add(this.label7);
            this.gb_Configure.Controls.Add(this.tb_Password);
            this.gb_Configure.Controls.Add(this.label6);
            this.gb_Configure.Controls.Add(this.ntb_ServerPort);
            this.gb_Configure.Controls.Add(this.lbl_CheckForErrors);
            this.gb_Configure.Controls.Add(this.btn_Browse);
            this.gb_Configure.Controls.Add(this.tb_Certificute);
            this.gb_Configure.Controls.Add(this.tb_Domain);
            this.gb_Configure.Controls.Add(this.label5);
            this.gb_Configure.Controls.Add(this.label3);
            this.gb_Configure.Controls.Add(this.label2);
            this.gb_Configure.Location = new Point(6, 66);
            this.gb_Configure.Name = "gb_Configure";
            this.gb_Configure.Size = new Size(958, 135);
            this.gb_Configure.TabIndex = 14;
            this.gb_Configure.TabStop = false;
            // 
            // btn_Confirm
            // 
            this.btn_Confirm.Location = new Point(860, 94);
            this.btn_Confirm.Name = "btn_Confirm";
            this.btn_Confirm.Size = new Size(75, 23);
            this.btn_Confirm.TabIndex = 27;
            this.btn_Confirm.Text = "Confirm";
            this.btn_Confirm.UseVisualStyleBackColor = true;
            this.btn_Confirm.Click += new EventHandler(this.btn_Confirm_Click);
            // 
            // tb_Confirm
            // 
            this.tb_Confirm.Location = new Point(582, 68);
            this.tb_Confirm.Name = "tb_Confirm";
            this.tb_Confirm.Size = new Size(301, 20);
            this.tb_Confirm.TabIndex = 20;
            this.tb_Confirm.UseSystemPasswordChar = true;
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = Color.SteelBlue;
            this.label7.Location = new Point(465, 71);
            this.label7.Name = "label7";
            this.label7.Size = new Size(111, 13);
            this.label7.TabIndex = 19;
            this.label7.Text = "Confirm Password:";
            // 
            // tb_Password
            // 
            this.tb_Password.Location = new Point(138, 64);
            this.tb_Password.Name = "tb_Password";
            this.tb_Password.Size = new Size(301, 20);
            this.tb_Password.TabIndex = 18;
            this.tb_Password.UseSystemPasswordChar = true;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = Color.SteelBlue;
            this.label6.Location = new Point(5, 67);
            this.label6.Name = "label6";
            this.label6.Size = new Size(127, 13);
            this.label6.TabIndex = 17;
            this.label6.Text = "Certificate Password:";
            // 
            // ntb_ServerPort
            // 
            this.ntb_ServerPort.Location = new Point(187, 90);
            this.ntb_ServerPort.Maximum = 0;
            this.ntb_ServerPort.Name = "ntb_ServerPort";
            this.ntb_ServerPort.Size = new Size(100, 20);
            this.ntb_ServerPort.TabIndex = 15;
            this.ntb_ServerPort.Text = "8443";
            this.ntb_ServerPort.TextAlign = HorizontalAlignment.Left;
            // 
            // lbl_CheckForErrors
            // 
            this.lbl_CheckForErrors.AutoSize = true;
            this.lbl_CheckForErrors.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_CheckForErrors.ForeColor = Color.Red;
            this.lbl_CheckForErrors.Location = new Point(13, 16);
            this.lbl_CheckForErrors.Name = "lbl_CheckForErrors";
            this.lbl_CheckForErrors.Size = new Size(52, 17);
            this.lbl_CheckForErrors.TabIndex = 13;
            this.lbl_CheckForErrors.Text = "label6";
            this.lbl_CheckForErrors.Visible = false;
            // 
            // btn_Browse
            // 
            this.btn_Browse.Location = new Point(840, 39);
            this.btn_Browse.Name = "btn_Browse";
            this.btn_Browse.Size = new Size(75, 23);
            this.btn_Browse.TabIndex = 10;
            this.btn_Browse.Text = "Browse";
            this.btn_Browse.UseVisualStyleBackColor = true;
            this.btn_Browse.Click += new EventHandler(this.btn_Browse_Click);
            // 
            // tb_Certificute
            // 
            this.tb_Certificute.Location = new Point(521, 41);
            this.tb_Certificute.Name = "tb_Certificute";
            this.tb_Certificute.Size = new Size(301, 20);
            this.tb_Certificute.TabIndex = 9;
            // 
            // tb_Domain
            // 
            this.tb_Domain.Location = new Point(138, 38);
            this.tb_Domain.Name = "tb_Domain";
            this.tb_Domain.Size = new Size(249, 20);
            this.tb_Domain.TabIndex = 8;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = Color.SteelBlue;
            this.label5.Location = new Point(15, 93);
            this.label5.Name = "label5";
            this.label5.Size = new Size(166, 13);
            this.label5.TabIndex = 5;
            this.label5.Text = "Report Portal Server Port #:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = Color.SteelBlue;
            this.label3.Location = new Point(411, 44);
            this.label3.Name = "label3";
            this.label3.Size = new Size(104, 13);
            this.label3.TabIndex = 3;
            this.label3.Text = "Certificute (PFX):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.SteelBlue;
            this.label2.Location = new Point(43, 41);
            this.label2.Name = "label2";
            this.label2.Size = new Size(89, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Domain Name:";
            // 
            // rtb_Progress
            // 
            this.rtb_Progress.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.rtb_Progress.Location = new Point(6, 227);
            this.rtb_Progress.Name = "rtb_Progress";
            this.rtb_Progress.Size = new Size(958, 195);
            this.rtb_Progress.TabIndex = 13;
            this.rtb_Progress.Text = "";
            // 
            // Pb_Download
            // 
            this.Pb_Download.Anchor = AnchorStyles.Left;
            this.Pb_Download.Location = new Point(6, 207);
            this.Pb_Download.Name = "Pb_Download";
            this.Pb_Download.Size = new Size(958, 14);
            this.Pb_Download.TabIndex = 15;
            // 
            // btn_Next
            // 
            this.btn_Next.Location = new Point(6, 439);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new Size(75, 23);
            this.btn_Next.TabIndex = 12;
            this.btn_Next.Text = "Proceed";
            this.btn_Next.UseVisualStyleBackColor = true;
            this.btn_Next.Click += new EventHandler(this.btn_Next_Click);
            // 
            // tab_LookAndFeel
            // 
            this.tab_LookAndFeel.Controls.Add(this.btn_HtmlText);
            this.tab_LookAndFeel.Controls.Add(this.gb_LookAndFeel);
            this.tab_LookAndFeel.Location = new Point(4, 22);
            this.tab_LookAndFeel.Name = "tab_LookAndFeel";
            this.tab_LookAndFeel.Padding = new Padding(3);
            this.tab_LookAndFeel.Size = new Size(992, 569);
            this.tab_LookAndFeel.TabIndex = 1;
            this.tab_LookAndFeel.Text = "Look and Feel";
            this.tab_LookAndFeel.UseVisualStyleBackColor = true;
            // 
            // btn_HtmlText
            // 
            this.btn_HtmlText.Location = new Point(905, 540);
            this.btn_HtmlText.Name = "btn_HtmlText";
            this.btn_HtmlText.Size = new Size(75, 23);
            this.btn_HtmlText.TabIndex = 6;
            this.btn_HtmlText.Text = "Next";
            this.btn_HtmlText.UseVisualStyleBackColor = true;
            this.btn_HtmlText.Click += new EventHandler(this.btn_LookAndFeel_Click);
            // 
            // gb_LookAndFeel
            // 
            this.gb_LookAndFeel.Controls.Add(this.btn_BrowseSmLogo);
            this.gb_LookAndFeel.Controls.Add(this.tb_SmallLogo);
            this.gb_LookAndFeel.Controls.Add(this.label11);
            this.gb_LookAndFeel.Controls.Add(this.label16);
            this.gb_LookAndFeel.Controls.Add(this.label14);
            this.gb_LookAndFeel.Controls.Add(this.pb_SmallLogo);
            this.gb_LookAndFeel.Controls.Add(this.gb_Content);
            this.gb_LookAndFeel.Controls.Add(this.gb_Header);
            this.gb_LookAndFeel.Controls.Add(this.pb_logo);
            this.gb_LookAndFeel.Controls.Add(this.btn_LogoBrowse);
            this.gb_LookAndFeel.Controls.Add(this.tb_LogoPath);
            this.gb_LookAndFeel.Controls.Add(this.label8);
            this.gb_LookAndFeel.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.gb_LookAndFeel.ForeColor = Color.SteelBlue;
            this.gb_LookAndFeel.Location = new Point(6, 6);
            this.gb_LookAndFeel.Name = "gb_LookAndFeel";
            this.gb_LookAndFeel.Size = new Size(974, 528);
            this.gb_LookAndFeel.TabIndex = 16;
            this.gb_LookAndFeel.TabStop = false;
            this.gb_LookAndFeel.Text = "Look and Feel";
            // 
            // btn_BrowseSmLogo
            // 
            this.btn_BrowseSmLogo.Location = new Point(552, 73);
            this.btn_BrowseSmLogo.Name = "btn_BrowseSmLogo";
            this.btn_BrowseSmLogo.Size = new Size(75, 23);
            this.btn_BrowseSmLogo.TabIndex = 15;
            this.btn_BrowseSmLogo.Text = "Browse";
            this.btn_BrowseSmLogo.UseVisualStyleBackColor = true;
            this.btn_BrowseSmLogo.Click += new EventHandler(this.btn_LogoBrowse_Click);
            // 
            // tb_SmallLogo
            // 
            this.tb_SmallLogo.Location = new Point(98, 75);
            this.tb_SmallLogo.Name = "tb_SmallLogo";
            this.tb_SmallLogo.Size = new Size(448, 20);
            this.tb_SmallLogo.TabIndex = 14;
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = Color.SteelBlue;
            this.label11.Location = new Point(17, 78);
            this.label11.Name = "label11";
            this.label11.Size = new Size(73, 13);
            this.label11.TabIndex = 13;
            this.label11.Text = "Small Logo:";
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.Location = new Point(652, 237);
            this.label16.Name = "label16";
            this.label16.Size = new Size(73, 13);
            this.label16.TabIndex = 12;
            this.label16.Text = "Small Logo:";
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = Color.SteelBlue;
            this.label14.Location = new Point(741, 34);
            this.label14.Name = "label14";
            this.label14.Size = new Size(75, 13);
            this.label14.TabIndex = 10;
            this.label14.Text = "Large Logo:";
            // 
            // pb_SmallLogo
            // 
            this.pb_SmallLogo.Location = new Point(653, 253);
            this.pb_SmallLogo.Name = "pb_SmallLogo";
            this.pb_SmallLogo.Size = new Size(224, 117);
            this.pb_SmallLogo.TabIndex = 9;
            this.pb_SmallLogo.TabStop = false;
            // 
            // gb_Content
            // 
            this.gb_Content.Controls.Add(this.rtb_Content);
            this.gb_Content.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.gb_Content.ForeColor = Color.SteelBlue;
            this.gb_Content.Location = new Point(10, 323);
            this.gb_Content.Name = "gb_Content";
            this.gb_Content.Size = new Size(598, 199);
            this.gb_Content.TabIndex = 5;
            this.gb_Content.TabStop = false;
            this.gb_Content.Text = "Login Content";
            // 
            // rtb_Content
            // 
            this.rtb_Content.Location = new Point(11, 25);
            this.rtb_Content.Name = "rtb_Content";
            this.rtb_Content.Size = new Size(576, 168);
            this.rtb_Content.TabIndex = 0;
            this.rtb_Content.Text = "";
            // 
            // gb_Header
            // 
            this.gb_Header.Controls.Add(this.rtb_Header);
            this.gb_Header.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.gb_Header.ForeColor = Color.SteelBlue;
            this.gb_Header.Location = new Point(21, 142);
            this.gb_Header.Name = "gb_Header";
            this.gb_Header.Size = new Size(587, 175);
            this.gb_Header.TabIndex = 4;
            this.gb_Header.TabStop = false;
            this.gb_Header.Text = "Header";
            // 
            // rtb_Header
            // 
            this.rtb_Header.Location = new Point(10, 19);
            this.rtb_Header.Multiline = true;
            this.rtb_Header.Name = "rtb_Header";
            this.rtb_Header.Size = new Size(566, 143);
            this.rtb_Header.TabIndex = 0;
            // 
            // pb_logo
            // 
            this.pb_logo.Location = new Point(653, 50);
            this.pb_logo.Name = "pb_logo";
            this.pb_logo.Size = new Size(315, 153);
            this.pb_logo.TabIndex = 3;
            this.pb_logo.TabStop = false;
            // 
            // btn_LogoBrowse
            // 
            this.btn_LogoBrowse.Location = new Point(552, 24);
            this.btn_LogoBrowse.Name = "btn_LogoBrowse";
            this.btn_LogoBrowse.Size = new Size(75, 23);
            this.btn_LogoBrowse.TabIndex = 2;
            this.btn_LogoBrowse.Text = "Browse";
            this.btn_LogoBrowse.UseVisualStyleBackColor = true;
            this.btn_LogoBrowse.Click += new EventHandler(this.btn_LogoBrowse_Click);
            // 
            // tb_LogoPath
            // 
            this.tb_LogoPath.Location = new Point(98, 26);
            this.tb_LogoPath.Name = "tb_LogoPath";
            this.tb_LogoPath.Size = new Size(448, 20);
            this.tb_LogoPath.TabIndex = 1;
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = Color.SteelBlue;
            this.label8.Location = new Point(17, 29);
            this.label8.Name = "label8";
            this.label8.Size = new Size(75, 13);
            this.label8.TabIndex = 0;
            this.label8.Text = "Large Logo:";
            // 
            // tab_loginContent
            // 
            this.tab_loginContent.Controls.Add(this.btn_Done);
            this.tab_loginContent.Location = new Point(4, 22);
            this.tab_loginContent.Name = "tab_loginContent";
            this.tab_loginContent.Size = new Size(992, 569);
            this.tab_loginContent.TabIndex = 3;
            this.tab_loginContent.Text = "Login Page Content";
            this.tab_loginContent.UseVisualStyleBackColor = true;
            // 
            // btn_Done
            // 
            this.btn_Done.Location = new Point(905, 531);
            this.btn_Done.Name = "btn_Done";
            this.btn_Done.Size = new Size(75, 23);
            this.btn_Done.TabIndex = 1;
            this.btn_Done.Text = "Done";
            this.btn_Done.UseVisualStyleBackColor = true;
            this.btn_Done.Click += new EventHandler(this.btn_LookAndFeel_Click);
            // 
            // tab_NextSteps
            // 
            this.tab_NextSteps.Controls.Add(this.btn_Finish);
            this.tab_NextSteps.Controls.Add(this.lbl_NextSteps);
            this.tab_NextSteps.Location = new Point(4, 22);
            this.tab_NextSteps.Name = "tab_NextSteps";
            this.tab_NextSteps.Padding = new Padding(3);
            this.tab_NextSteps.Size = new Size(992, 569);
            this.tab_NextSteps.TabIndex = 2;
            this.tab_NextSteps.Text = "Next Steps";
            this.tab_NextSteps.UseVisualStyleBackColor = true;
            // 
            // btn_Finish
            // 
            this.btn_Finish.Location = new Point(849, 512);
            this.btn_Finish.Name = "btn_Finish";
            this.btn_Finish.Size = new Size(75, 23);
            this.btn_Finish.TabIndex = 1;
            this.btn_Finish.Text = "Finish";
            this.btn_Finish.UseVisualStyleBackColor = true;
            this.btn_Finish.Click += new EventHandler(this.btn_Finish_Click);
            // 
            // lbl_NextSteps
            // 
            this.lbl_NextSteps.AutoSize = true;
            this.lbl_NextSteps.Font = new Font("Microsoft Sans Serif", 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.lbl_NextSteps.Location = new Point(30, 42);
            this.lbl_NextSteps.Name = "lbl_NextSteps";
            this.lbl_NextSteps.Size = new Size(52, 17);
            this.lbl_NextSteps.TabIndex = 0;
            this.lbl_NextSteps.Text = "label9";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.InitialImage = global::ReportPortalInstall.Properties.Resources.PatientPortalInstallLogo;
            this.pictureBox1.Location = new Point(9, 2);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(500, 86);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pictureBox1.TabIndex = 19;
            this.pictureBox1.TabStop = false;
            // 
            // tt
            // 
            this.tt.AutomaticDelay = 100;
            this.tt.AutoPopDelay = 15000;
            this.tt.InitialDelay = 100;
            this.tt.IsBalloon = true;
            this.tt.ReshowDelay = 20;
            // 
            // err
            // 
            this.err.ContainerControl = this;
            // 
            // ReportPortalInstall
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1008, 729);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.tabControl1);
            this.Name = "ReportPortalInstall";
            this.Text = "Form1";
            this.Load += new EventHandler(this.ReportPortalInstall_Load);
            this.tabControl1.ResumeLayout(false);
            this.tab_Server.ResumeLayout(false);
            this.gb_Update.ResumeLayout(false);
            this.gb_Update.PerformLayout();
            this.gb_Configure.ResumeLayout(false);
            this.gb_Configure.PerformLayout();
            this.tab_LookAndFeel.ResumeLayout(false);
            this.gb_LookAndFeel.ResumeLayout(false);
            this.gb_LookAndFeel.PerformLayout();
            ((ISupportInitialize)(this.pb_SmallLogo)).EndInit();
            this.gb_Content.ResumeLayout(false);
            this.gb_Header.ResumeLayout(false);
            this.gb_Header.PerformLayout();
            ((ISupportInitialize)(this.pb_logo)).EndInit();
            this.tab_loginContent.ResumeLayout(false);
            this.tab_NextSteps.ResumeLayout(false);
            this.tab_NextSteps.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.err)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
