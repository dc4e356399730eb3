using System;
using System.Windows.Forms;
using xLab.Common;
using xLabShared;

namespace InstallWsV20
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            // The models log their database errors here.
            QSCommonEnv.xLog = xLogger.Instance;
            Application.Run(new InstallWsV20());
        }
    }
}
