/*
 * Checks at startup that a named Windows service exists and whether a schema called portal is on
 * the local MySQL server, then backs up databases one after another when the user clicks the
 * backup button. Choosing a target folder with Browse is what enables that button. Before each
 * dump, the database's table count from INFORMATION_SCHEMA becomes the progress bar maximum. The
 * BackUp object reports progress through the IBackupCallBack methods, which advance the bar and
 * append selected lines to the rich text box. The first failed dump ends the whole run.
 */
using BackUpMySqlDb;
using Extensions;
using ManagerTextStyle;
using MySql.Conn;
using System;
using System.Data;
using System.Windows.Forms;
using prineTia.Framework;

namespace MySqlBackup
{
	public partial class BackUpMySql : Form, IBackupCallBack
	{
		public BackUpMySql()
		{
			InitializeComponent();
			tsm = new TextStyleManager(rtb_progress);
		}

		public BackUpMySql(string filePath_, bool fUI = true)
		{
		}

		/// <summary>
		/// Runs once the form is first displayed. If the service is missing, the process exits with
		/// code 1. Otherwise it builds the connection string on m_MySqlPortI and sets fHasPortal
		/// when the schema query returns any row.
		/// </summary>
		private void BackUpMySql_Shown(object sender, EventArgs e)
		{
			// look for xLab database. If not found, kill it.
			if ( !ServiceInstaller.ServiceIsInstalled("MYSQL_TORSALOR") )
			{
				MessageBox.Show("xLab Database is not on this computer", "ERROR");
				Environment.Exit(1);
			}
			m_PortalDbCn = $"server=127.0.0.1;port={m_MySqlPortI};uid= xLab;pwd=YOUR_PASSWORD";

			// check if portal exists
			string sql = @"
SELECT SCHEMA_NAME
  FROM INFORMATION_SCHEMA.SCHEMATA
 WHERE SCHEMA_NAME = 'portal'";
			DataTable dt = MySqlCon.dtQuery(m_PortalDbCn, sql);
			if ( dt.Rows.Count > 0 )
			{
				fHasPortal = true;
			}
		}

		private readonly TextStyleManager tsm;
		private bool fHasPortal = false;

		#region rtb messages

		/// <summary>
		/// Marshals to the control's thread and applies the default style before the requested one,
		/// so a style from an earlier message does not carry over. It then appends the text and
		/// scrolls to the end.
		/// </summary>
		private void rtbAdd(string text_, TextStyle style, bool newline = true)
		{
			rtb_progress.InvokeIfRequired(rtb =>
			{
				tsm.Apply(rtb_progress, tsm.Default);
				tsm.Apply(rtb_progress, style);
				rtb.AppendText(text_);
				if ( newline ) rtb.AppendText(Environment.NewLine);
				rtb.ScrollToCaret();
				rtb.Refresh();
			});
		}
		#endregion

		private static string SqlLiteral(string value)
		{
			// Backslashes are escaped before quotes; doing quotes first would double the backslash
			// added for each quote. Example: a'b becomes a\'b, and null becomes empty.
			return (value ?? string.Empty).Replace("\\", "\\\\").Replace("'", "\\'");
		}

		/// <summary>
		/// Dumps the fixed main database, then, when fHasPortal is set, portal and each client
		/// database listed in portal.clients except _Def, all through one BackUp instance.
		/// </summary>
		private async void btnDump_Click(object sender, EventArgs e)
		{
			btn_Browse.Enabled = false;
			string dbName = @"xLab";
			TextStyle style = tsm.Default;
			rtbAdd("----Backing up " + dbName, style);

			// now get the number of tables to backup
			string sql = $@"
SELECT COUNT(*) AS TOTALNUMBEROFTABLES
    FROM INFORMATION_SCHEMA.TABLES
    WHERE TABLE_SCHEMA = '{dbName}';";
			DataTable dt = MySqlCon.dtQuery(m_PortalDbCn, sql);
			if ( dt.Rows.Count == 0 )
			{
				btn_Browse.Enabled = true;
				return;
			}
			progressBar1.Minimum = 0;
			// The maximum equals the table count, and the callbacks raise Value by one per
			// reported table; for example, 12 tables give a maximum of 12.
			progressBar1.Maximum = dt.Rows[0].ToInt("TOTALNUMBEROFTABLES").Value;
			progressBar1.Value = 0;

			// Stays disabled after the run; only a successful Browse re-enables it.
			btnDump.Enabled = false;

			BackUp backup = new BackUp(this, false);
			if ( !await backup.DumpDbCompressed(dbName, tb_Path.Text) )
			{
				style = tsm.Error;
				rtbAdd("Backing up " + dbName + " FAILED!", style);
				btn_Browse.Enabled = true;
				return;
			}

			// now the portal
			if ( fHasPortal )
			{
				dbName = "portal";
				rtbAdd("----Backing up " + dbName, style);

				// get the number of tables
				string sql2 = $@"
SELECT COUNT(*) AS TOTALNUMBEROFTABLES
    FROM INFORMATION_SCHEMA.TABLES
    WHERE TABLE_SCHEMA = '{dbName}';";
				DataTable dt2 = MySqlCon.dtQuery(m_PortalDbCn, sql2);
				if ( dt2.Rows.Count == 0 )
				{
					btn_Browse.Enabled = true;
					return;
				}
				progressBar1.Minimum = 0;
				progressBar1.Maximum = dt2.Rows[0].ToInt("TOTALNUMBEROFTABLES").Value;
				progressBar1.Value = 0;

				if ( !await backup.DumpDbCompressed(dbName, tb_Path.Text))
				{
					style = tsm.Error;
					rtbAdd("Backing up " + dbName + " FAILED!", style);
					btn_Browse.Enabled = true;
					return;
				}

				// backup the client databases
				string defName = "_Def";
				string sql3 = $@"
SELECT
    `db_name`
FROM
    `portal`.`clients`
WHERE
    `db_name` != '{defName}'";
				DataTable dt3 = MySqlCon.dtQuery(m_PortalDbCn, sql3);
				foreach ( DataRow row in dt3.Rows )
				{
					dbName = row.ToDbString("db_name");
					rtbAdd("----Backing up " + dbName, style);

					// get the number of tables
					string sql4 = $@"
SELECT COUNT(*) AS TOTALNUMBEROFTABLES
    FROM INFORMATION_SCHEMA.TABLES
    WHERE TABLE_SCHEMA = '{SqlLiteral(dbName)}';";
					DataTable dt4 = MySqlCon.dtQuery(m_PortalDbCn, sql4);
					if ( dt4.Rows.Count == 0 )
					{
						// A client database with no count row is skipped instead of ending the
						// run.
						continue;
					}

					progressBar1.Minimum = 0;
					progressBar1.Maximum = dt4.Rows[0].ToInt("TOTALNUMBEROFTABLES").Value;
					progressBar1.Value = 0;

					if ( !await backup.DumpDbCompressed(dbName, tb_Path.Text) )
					{
						style = tsm.Error;
						rtbAdd("Backing up " + dbName + " FAILED!", style);
						btn_Browse.Enabled = true;
						return;
					}
				}
			}

			rtbAdd("BACKUP COMPLETE!", tsm.Success);

			// Clearing the path means the next run needs a new folder from Browse.
			tb_Path.Text = string.Empty;
			btn_Browse.Enabled = true;
		}

		private void btn_Browse_Click(object sender, EventArgs e)
		{
			using (FolderBrowserDialog fbd = new FolderBrowserDialog())
			{
				fbd.ShowNewFolderButton = true;
				fbd.Description = "Select folder where your backup(s) will be saved";
				if ( fbd.ShowDialog() == DialogResult.OK )
				{
					tb_Path.Text = fbd.SelectedPath;
					btnDump.Enabled = true;
				}
			}
		}

		void IBackupCallBack.OnError(string message)
		{
			this.InvokeIfRequired(code =>
			{
				rtbAdd(message, tsm.Error);
			});
		}

		/// <summary>
		/// In verbose mode every message advances the bar and is shown. Otherwise only lines
		/// containing "retrieving rows" advance it, and only the four message kinds below are
		/// displayed, matched case-insensitively; all others are dropped.
		/// </summary>
		void IBackupCallBack.OnDataReceived(string message, bool fVerbose)
		{
			this.InvokeIfRequired(code =>
			{
				if ( fVerbose )
				{
					progressBar1.Value += 1;

					rtbAdd(message, tsm.Default);
					return;
				}
				else if ( message.ToLower().Contains("retrieving rows") )
				{
					progressBar1.Value += 1;
				}
				string msg = message.ToLower();
				if ( msg.Contains("retrieving table structure for table") )
				{
					rtbAdd(message, tsm.Default);
					return;
				}
				else if ( msg.Contains("creating archive") )
				{
					rtbAdd(message, tsm.Default);
					return;
				}
				else if ( msg.Contains("connecting to") )
				{
					rtbAdd(message, tsm.Default);
					return;
				}
				else if ( msg.Contains("disconnecting from") )
				{
					rtbAdd(message, tsm.Default);
					return;
				}
			});
		}
	}
}
