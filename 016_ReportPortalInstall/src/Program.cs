/*
 * Runs a ReportPortalInstall form on the Windows Forms message loop until that form closes.
 */
using System;
using System.Windows.Forms;

namespace ReportPortalInstall
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ReportPortalInstall());
        }
    }
}
