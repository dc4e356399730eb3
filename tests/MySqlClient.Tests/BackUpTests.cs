/*
 * Runs BackUp.RunScriptDb against the shared test database. The test class itself is the
 * IBackupCallBack, collecting output lines and errors. A first script creates and fills a table;
 * it must succeed, and its statement must be echoed back. A second script inserts into an unknown
 * table; it must return false and report that table name as an error.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using BackUpMySqlDb;
using Xunit;

/// <summary>BackUp.RunScriptDb, as the version 19 update (015) runs its migration scripts.</summary>
[Collection("db")]
public class BackUpTests : IBackupCallBack
{
    readonly TestDb m_db;
    readonly List<string> m_lines = new List<string>();
    readonly List<string> m_errors = new List<string>();

    public BackUpTests(TestDb db_)
    {
        m_db = db_;
    }

    /// <summary>
    /// Each callback locks its own list in case calls arrive from a thread other than the test's.
    /// </summary>
    void IBackupCallBack.OnError(string message) { lock (m_errors) m_errors.Add(message); }

    void IBackupCallBack.OnDataReceived(string message, bool fVerbose) { lock (m_lines) m_lines.Add(message); }

    [Fact]
    public async Task Runs_a_script_on_the_database_and_fails_on_a_bad_statement()
    {
        string script = Path.Combine(m_db.Folder, "v19.sql");
        File.WriteAllText(script, "CREATE TABLE versions (ver_major INT);\nINSERT INTO versions VALUES (19);\n");
        var bu = new BackUp(this, true);
        // The script file is overwritten in place, so both runs read the same path.
        Assert.True(await bu.RunScriptDb(m_db.Main, script));
        Assert.Equal("19", TestDb.Scalar($"SELECT ver_major FROM {m_db.Main}.versions").ToString());
        Assert.Contains(m_lines, l => l.Contains("INSERT INTO versions VALUES (19)"));

        File.WriteAllText(script, "INSERT INTO no_such_table VALUES (1);\n");
        Assert.False(await bu.RunScriptDb(m_db.Main, script));
        Assert.Contains(m_errors, e => e.Contains("no_such_table"));
    }
}
