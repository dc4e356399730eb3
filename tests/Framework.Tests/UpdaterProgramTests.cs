/*
 * Starts the UpdateGuid and UpdateModel executables as child processes and checks their exit codes
 * and the files and SQLite databases they change. TempFolder gives a test an empty product folder
 * under CommonApplicationData and puts the machine's folders back on Dispose. MakeDb creates an
 * info table holding a model row, and Info reads one value back by name. Each test prepares its
 * folder or database, runs the program through Run, and then inspects the result.
 */
using System;
using System.Diagnostics;
using System.IO;
using Microsoft.Data.Sqlite;
using Xunit;

/// <summary>
/// Runs UpdateGuid and UpdateModel as the processes they are (their Main ends with
/// Environment.Exit) on folders and databases made here. The product folders are the fixed
/// ones the programs read under CommonApplicationData (/usr/share under Mono).
/// </summary>
public class UpdaterProgramTests
{
    static readonly string CommonData = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

    static int Run(string exe, params string[] args)
    {
        string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, exe);
        // Under Mono the exe runs through the mono launcher, with its quoted path as the first
        // argument; otherwise it starts directly. Arguments are joined with spaces and not quoted,
        // so each one must be free of spaces.
        bool mono = Type.GetType("Mono.Runtime") != null;
        var psi = new ProcessStartInfo(mono ? "mono" : path, (mono ? "\"" + path + "\" " : "") + string.Join(" ", args))
        {
            UseShellExecute = false,
            RedirectStandardOutput = true,
        };
        // MONO_IOMAP=all has Mono resolve paths without regard to case, so the programs find their
        // folders on Mono whichever spelling is used.
        psi.EnvironmentVariables["MONO_IOMAP"] = "all";
        using (var p = Process.Start(psi))
        {
            // Standard output is read to the end before WaitForExit, so a full output pipe cannot
            // block the child process.
            p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            return p.ExitCode;
        }
    }

    /// <summary>
    /// Gives the test an empty folder: an existing one is moved aside and put back on Dispose;
    /// new folders above it are removed again while they are empty (other programs may share
    /// them).
    /// </summary>
    sealed class TempFolder : IDisposable
    {
        readonly System.Collections.Generic.List<string> m_created = new System.Collections.Generic.List<string>();
        readonly string m_saved;
        public readonly string Path;

        public TempFolder(params string[] parts)
        {
            Path = CommonData;
            foreach (var part in parts)
            {
                // Walks down from CommonData and inserts each missing level at the front, so
                // m_created ends deepest first; for example, with TorsaLor present and xEmr
                // missing, m_created holds only the xEmr path.
                Path = System.IO.Path.Combine(Path, part);
                if (!Directory.Exists(Path)) m_created.Insert(0, Path);
            }
            // Only when every level already existed is the leaf an existing folder; it is then
            // moved aside under a unique .saved- suffix and an empty folder is made in its place.
            if (m_created.Count == 0)
                Directory.Move(Path, m_saved = Path + ".saved-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path);
        }

        public void Dispose()
        {
            // The leaf is deleted with its contents, then the saved folder is moved back. Because
            // m_created is deepest first, a parent is checked only after its children are gone,
            // and it is kept if anything else now lives in it.
            Directory.Delete(Path, true);
            if (m_saved != null) Directory.Move(m_saved, Path);
            foreach (var dir in m_created)
                if (dir != Path && Directory.GetFileSystemEntries(dir).Length == 0) Directory.Delete(dir);
        }
    }

    static string MakeDb(string path, string model)
    {
        // Pooling=False makes Dispose close the database file, so the child process can open it
        // and the test can delete it afterwards.
        using (var c = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            c.Open();
            var cmd = c.CreateCommand();
            cmd.CommandText = "CREATE TABLE info (name TEXT PRIMARY KEY, value TEXT, description TEXT); INSERT INTO info VALUES ('model', $m, 'model of the product')";
            cmd.Parameters.AddWithValue("$m", model);
            cmd.ExecuteNonQuery();
        }
        return path;
    }

    static string Info(string path, string name)
    {
        using (var c = new SqliteConnection("Data Source=" + path + ";Pooling=False"))
        {
            c.Open();
            var cmd = c.CreateCommand();
            cmd.CommandText = "SELECT value FROM info WHERE name = $n";
            cmd.Parameters.AddWithValue("$n", name);
            // The as cast gives null when no row matches, which lets the argument test show that
            // no guid was written.
            return cmd.ExecuteScalar() as string;
        }
    }

    [Fact]
    public void UpdateGuid_xLab_writes_a_new_guid_into_Application_id()
    {
        using (var folder = new TempFolder("TORSALOR", "xLab"))
        {
            string idFile = Path.Combine(folder.Path, "Application.id");
            // Starting from old shows that the file is rewritten, not only created.
            File.WriteAllText(idFile, "old");

            Assert.Equal(0, Run("UpdateGuid.exe", "xLab"));

            Guid written;
            Assert.True(Guid.TryParseExact(File.ReadAllText(idFile).Trim(), "D", out written));
        }
    }

    [Fact]
    public void UpdateGuid_with_a_database_path_stores_a_new_guid_in_that_database()
    {
        string db = MakeDb(Path.Combine(Path.GetTempPath(), "cfg-" + Guid.NewGuid().ToString("N") + ".db"), "xEmr");
        try
        {
            // Two runs against the same database must store two different values.
            Assert.Equal(0, Run("UpdateGuid.exe", "any", db));
            string first = Info(db, "guid");
            Assert.Equal(0, Run("UpdateGuid.exe", "any", db));

            Assert.NotEqual(first, Info(db, "guid"));
            Guid g;
            Assert.True(Guid.TryParse(Info(db, "guid"), out g));
            // The model row stays as it was.
            Assert.Equal("xEmr", Info(db, "model"));
        }
        finally
        {
            File.Delete(db);
        }
    }

    [Fact]
    public void UpdateModel_xEmrPlus_switches_the_model_of_the_xEmr_database()
    {
        using (var folder = new TempFolder("TorsaLor", "xEmr"))
        {
            string db = MakeDb(Path.Combine(folder.Path, "xEmr.db"), "xEmr");

            Assert.Equal(0, Run("UpdateModel.exe", "xEmrPlus"));

            Assert.Equal("xEmrPlus", Info(db, "model"));
        }
    }

    [Fact]
    public void Wrong_arguments_exit_with_the_documented_codes_and_change_nothing()
    {
        using (var folder = new TempFolder("TorsaLor", "xEmr"))
        {
            string db = MakeDb(Path.Combine(folder.Path, "xEmr.db"), "xEmr");

            Assert.Equal(1, Run("UpdateGuid.exe"));
            // The lowercase xlab and xemrplus differ from the accepted names only in case, and
            // each is rejected with its own code.
            Assert.Equal(4, Run("UpdateGuid.exe", "xlab"));
            Assert.Equal(1, Run("UpdateModel.exe", "xEmr", "xEmrPlus"));
            Assert.Equal(2, Run("UpdateModel.exe", "xemrplus"));

            Assert.Equal("xEmr", Info(db, "model"));
            Assert.Null(Info(db, "guid"));
        }
    }
}
