/*
 * Starts the updater form with the command-line arguments and returns exitCondition, which the
 * form's button handlers set, as the process exit code.
 */
using System;
using System.Windows.Forms;

namespace Update20
{
    static class Program
    {
        public static int exitCondition = 0;
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static int Main(string[] args_)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Update20(args_));

            return exitCondition;
        }
    }
}
