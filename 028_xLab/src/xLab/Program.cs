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
        }

        /// <summary>
        /// The environment every screen reads: the data folder (%ProgramData%\TorsaLor\xLab), this
        /// client's identity (its Application.id, as UpdateGuid writes it), the loggers, and the
        /// cached tables, whose readers wait on PersistenLoaded. Runs once per process.
        /// </summary>
        public static void SetEnvironment()
        {
            if (BuildPersistent.PersistenLoaded.WaitOne(0))
                return;
            QSCommonEnv.programDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xLab");
            string idFile = Path.Combine(QSCommonEnv.programDataPath, "Application.id");
            if (File.Exists(idFile))
                QSCommonEnv.xLabGUID = File.ReadLines(idFile).FirstOrDefault()?.Trim();
            QSCommonEnv.xLog = xLogger.Instance;
            QSCommonEnv.ws_log = StartUp.gs_log;
            BuildPersistent.ReadAllPersistent();
            BuildPersistent.PersistenLoaded.Set();
        }
    }
}
