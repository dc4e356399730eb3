/*
 * Starts the updater by enabling visual styles, then runs the UpdateWP2 form until it closes.
 */
using System;
using System.Windows.Forms;

namespace WP2Updater
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new UpdateWP2());
        }
    }
}
