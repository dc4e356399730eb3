// The screens name MenuColors inside namespace xLab; the class is xLabShared's.
global using MenuColors = xLabShared.MenuColors;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using xLab.Common;
using xLabShared;

namespace xLab
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new xLabMain());
            QSCommonEnv.emailHandler?.Stop();
        }

        /// <summary>
        /// The environment every screen reads: the data folder (%ProgramData%\TorsaLor\xLab), this
        /// client's identity (its Application.id, as UpdateGuid writes it), the loggers, the cached
        /// tables, whose readers wait on PersistentLoaded, the e-mail queue, and this client's label flags and printers.
        /// Runs once per process.
        /// </summary>
        public static void SetEnvironment()
        {
            if (BuildPersistent.PersistentLoaded.WaitOne(0))
                return;
            QSCommonEnv.programDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xLab");
            string idFile = Path.Combine(QSCommonEnv.programDataPath, "Application.id");
            if (File.Exists(idFile))
                QSCommonEnv.xLabGUID = File.ReadLines(idFile).FirstOrDefault()?.Trim();
            QSCommonEnv.xLog = xLogger.Instance;
            QSCommonEnv.ws_log = StartUp.gs_log;
            BuildPersistent.ReadAllPersistent();
            BuildPersistent.ReadPortalPersistent();
            BuildPersistent.ReadMicroPersistent();
            // The web portal's client database script and client list (the Web Portal screen).
            xLab.Common.WebPortalAccess.WebStartup.Initialize(StartUp.gs_log);
            BuildPersistent.PersistentLoaded.Set();
            // The e-mail queue (Inquiry's and Call Criticals' e-mails) sends through the first server read.
            QSCommonEnv.emailHandler = new eMailConnector(StartUp.gs_log);
            // This workstation's client row (InstallWsV20 registers it under the same GUID) holds
            // its flags (labels printed here or not) and its printers.
            var client = ClientModel.FromGuid(QSCommonEnv.xLabGUID);
            if (client != null)
            {
                QSCommonEnv.xClientFlags = client.xclient_flags ?? 0;
                QSCommonEnv.SetFacilityParameters(client.xclient_facility, client.xclient_labelprinter, client.xclient_printer);
            }
        }
    }
}
