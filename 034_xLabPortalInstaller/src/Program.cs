/*
 * Starts the portal installer by running its window as the application's main form.
 */
using System;
using System.Windows.Forms;

namespace xLabPortalInstaller
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new xLabPortalInstaller());
        }
    }
}
