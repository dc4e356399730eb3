using System;
using System.Windows.Forms;

namespace MySqlBackup
{
	static class Program
	{
		/// <summary>
		///  The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			// Blocks until the backup form is closed.
			Application.Run(new BackUpMySql());
		}
	}
}
