/*
 * Runs DSDBUpdate.exe under mono as a child process and checks its exit code and the row it writes
 * to the xdataserver table. The constructor ensures the table exists and empties it, so Rows
 * counts only what the run under test inserted. FileAt places the identifier and settings files,
 * and DataServerFolder provides the folder. Their Dispose methods put the machine back as it was.
 * XQUERYCLIENT points the child at the test database settings.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// Runs DSDBUpdate as the process it is (it ends with Environment.Exit). It reads the
/// identifier from CommonApplicationData\TORSALOR\xDataServer and the settings from
/// CommonApplicationData/TorsaLor/xDataServer: one folder on Windows, two under Mono's /usr/share.
/// </summary>
[Collection("db")]
public class DsdbUpdateTests
{
    static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
    static readonly string IdFile = Path.Combine(CommonData, "TORSALOR", "xDataServer", "Application.id");
    static readonly string XmlFile = Path.Combine(CommonData, "TorsaLor", "xDataServer", "xDataServer.xml");

    readonly TestDb m_db;

    public DsdbUpdateTests(TestDb db_)
    {
        m_db = db_;
        // xunit builds a new instance for every test, so IF NOT EXISTS lets each later test reuse
        // the table, and the DELETE resets the count to zero.
        TestDb.Exec($"CREATE TABLE IF NOT EXISTS {m_db.Main}.xdataserver (xds_id INT NOT NULL AUTO_INCREMENT, xds_guid VARCHAR(255), xds_ip VARCHAR(255)," +
                    " xds_port VARCHAR(255), xds_name VARCHAR(255), xds_tls TINYINT(1) DEFAULT 0, xds_dtcreated DATETIME, PRIMARY KEY (xds_id));" +
                    $"DELETE FROM {m_db.Main}.xdataserver");
    }

    int Run(string settings_, params string[] args)
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DSDBUpdate.exe");
        // The executable path is quoted to survive spaces; the arguments are joined unquoted.
        var psi = new ProcessStartInfo("mono", "\"" + path + "\" " + string.Join(" ", args))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        // MONO_IOMAP=all makes Mono resolve paths case-insensitively and accept backslashes.
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        psi.EnvironmentVariables["XQUERYCLIENT"] = settings_;
        using (var p = Process.Start(psi))
        {
            // Reading all output before WaitForExit keeps a full stdout pipe from blocking the
            // child and hanging the wait.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode;
        }
    }

    /// <summary>Puts a file in place (or takes it away) and restores what was there.</summary>
    sealed class FileAt : IDisposable
    {
        readonly string m_path;
        readonly byte[] m_saved;

        public FileAt(string path_, string text_)
        {
            m_path = path_;
            // Keeps the previous bytes, or null when no file existed. A null text_ means the file
            // must be absent during the test.
            m_saved = File.Exists(path_) ? File.ReadAllBytes(path_) : null;
            if (text_ == null) File.Delete(path_);
            else File.WriteAllText(path_, text_);
        }

        public void Dispose()
        {
            // Writes back the saved bytes, or deletes the file when there were none, so nested
            // usings unwind in reverse order.
            if (m_saved != null) File.WriteAllBytes(m_path, m_saved);
            else File.Delete(m_path);
        }
    }

    /// <summary>
    /// The xDataServer folder under both spellings: on Windows they name one folder, so here
    /// TORSALOR is made a link to TorsaLor when missing; what was made is removed again.
    /// </summary>
    sealed class DataServerFolder : IDisposable
    {
        static readonly string Upper = Path.Combine(CommonData, "TORSALOR");
        /// <summary>
        /// Decided once per instance. It is true only when no TORSALOR entry existed, so Dispose
        /// removes only a link this instance created.
        /// </summary>
        readonly bool m_link = !Directory.Exists(Upper);
        readonly string m_made;

        public DataServerFolder()
        {
            string dir = Path.GetDirectoryName(XmlFile);
            // Walks upward while levels are missing, so m_made ends as the highest missing folder.
            // It stays null when the folder already existed. For example, with only CommonData
            // present, m_made becomes CommonData's direct child.
            for (string d = dir; !Directory.Exists(d); d = Path.GetDirectoryName(d))
                m_made = d;
            Directory.CreateDirectory(dir);
            if (m_link)
                Process.Start("ln", "-s TorsaLor \"" + Upper + "\"").WaitForExit();
        }

        public void Dispose()
        {
            if (m_link) File.Delete(Upper);
            // Deletes upward from the xDataServer folder, stopping at the first non-empty level or
            // once above m_made. Only levels created in the constructor can be removed, and none
            // are removed when m_made is null.
            for (string d = Path.GetDirectoryName(XmlFile); m_made != null && d.Length >= m_made.Length && Directory.GetFileSystemEntries(d).Length == 0; d = Path.GetDirectoryName(d))
                Directory.Delete(d);
        }
    }

    int Rows => Convert.ToInt32(TestDb.Scalar($"SELECT COUNT(*) FROM {m_db.Main}.xdataserver"));

    [Fact]
    public void Registers_the_data_server_from_its_identifier_and_settings()
    {
        // As the portal installer (034) writes xDataServer.xml.
        using (new DataServerFolder())
        using (new FileAt(IdFile, "5b0c2a1e-7f3d-4e55-9d1a-0c9e2b7a4f11\r\nsecond line\r\n"))
        using (new FileAt(XmlFile, "<xDataServer><ds><dsip>10.0.0.5</dsip><dsport>10001</dsport><dsmaxlog>4</dsmaxlog>" +
                                   "<params><loglevel>Info</loglevel></params></ds><db><url>10.0.0.6</url><port>3306</port></db></xDataServer>"))
        {
            // The run happens inside the usings, so both files are restored before the rows are
            // checked.
            Assert.Equal(0, Run(m_db.Settings, "x"));
        }
        Assert.Equal(1, Rows);
        // xds_tls keeps its default of 0. The time filter matches only a row created within the
        // last five minutes.
        Assert.Equal("5b0c2a1e-7f3d-4e55-9d1a-0c9e2b7a4f11|10.0.0.5|10001|XLABDS|0", TestDb.Scalar(
            $"SELECT CONCAT_WS('|', xds_guid, xds_ip, xds_port, xds_name, xds_tls) FROM {m_db.Main}.xdataserver WHERE xds_dtcreated > NOW() - INTERVAL 5 MINUTE"));
    }

    [Fact]
    public void Exits_2_without_identifier_and_3_when_the_server_is_unreachable()
    {
        string unreachable = Path.Combine(m_db.Folder, "unreachable.xml");
        File.WriteAllText(unreachable, $"<xQueryClient><db><port>1</port><database>{m_db.Main}</database></db></xQueryClient>");
        using (new DataServerFolder())
        using (new FileAt(XmlFile, null))
        {
            using (new FileAt(IdFile, null))
                Assert.Equal(2, Run(m_db.Settings, "x"));
            using (new FileAt(IdFile, "5b0c2a1e"))
                Assert.Equal(3, Run(unreachable, "x"));
        }
        // Neither failing run may leave a row behind.
        Assert.Equal(0, Rows);
    }
}
