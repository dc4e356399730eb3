using System;
using System.Windows.Forms;

namespace TallaVik
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            // Must be called before any form is created, or it throws.
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new MeldeTec());
        }
    }
}
