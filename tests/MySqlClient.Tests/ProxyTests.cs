/*
 * Drives MySqlClientProxy against the databases that the shared TestDb fixture creates and names
 * in its settings file. The first test covers several points: parameter binding, which database
 * each constructor selects, new insert ids, and the failure values that callers rely on. The
 * second test stores an attachment and reads it back from the attachments folder.
 */
using System;
using System.Data;
using System.IO;
using MySqlClient;
using prineTia.Framework;
using Xunit;

[Collection("db")]
public class ProxyTests
{
    readonly TestDb m_db;

    public ProxyTests(TestDb db_)
    {
        m_db = db_;
    }

    [Fact]
    public void Binds_values_as_parameters_picks_the_database_and_returns_new_ids()
    {
        TestDb.Exec($"CREATE TABLE {m_db.Main}.people (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(60));" +
                    $"CREATE TABLE {m_db.Portal}.db_schema (version VARCHAR(10)); INSERT INTO {m_db.Portal}.db_schema VALUES ('2.1')");
        // Quotes, a backslash, a semicolon and a comment marker; bound as a parameter, the string
        // must be stored and read back unchanged.
        string tricky = "O'Neil \\' \"x\"; DROP TABLE people; --";
        using (var dbSQL = new MySqlClientProxy())
        {
            Assert.Equal(m_db.Main, dbSQL.GetScalarString("SELECT DATABASE()"));

            int first = dbSQL.Insert("INSERT INTO people SET name = " + dbSQL.SetAndAdd("@Name", tricky, dbSQL));
            // Parameters are cleared before each reuse of @Name, so the next statement binds only
            // its own value.
            dbSQL.ClearParameters();
            // With MakeNull, the empty string is stored as NULL, which the IS NULL count below
            // confirms.
            int second = dbSQL.Insert("INSERT INTO people SET name = " + dbSQL.SetAndAdd("@Name", "", dbSQL, eStringAfiOptions.MakeNull));
            Assert.True(first > 0);
            // The auto-increment ids are consecutive, so the second insert returns first + 1.
            Assert.Equal(first + 1, second);

            dbSQL.ClearParameters();
            DataTable dt = dbSQL.DtQuery("SELECT id, name FROM people WHERE name = " + dbSQL.SetAndAdd("@Name", tricky, dbSQL));
            Assert.Equal(first, Convert.ToInt32(dt.Rows[0]["id"]));
            Assert.Equal(tricky, dt.Rows[0]["name"]);
            Assert.Equal(1, dbSQL.GetScalarInt("SELECT COUNT(*) FROM people WHERE name IS NULL"));

            // What callers test for: -1 / false for a failed statement, -1 / "" for no row.
            Assert.Equal(-1, dbSQL.Insert("INSERT INTO nosuchtable SET a = 1"));
            Assert.False(dbSQL.Update("UPDATE nosuchtable SET a = 1"));
            Assert.Equal(-1, dbSQL.GetScalarInt("SELECT id FROM people WHERE id = 0"));
            Assert.Equal(string.Empty, dbSQL.GetScalarString("SELECT name FROM people WHERE id = 0"));
        }

        // The literal "portal" selects the portal database from the settings. Passing that
        // database's name directly selects the same one.
        using (var portal = new MySqlClientProxy("portal"))
            Assert.Equal(m_db.Portal, portal.GetScalarString("SELECT DATABASE()"));
        using (var client = new MySqlClientProxy(m_db.Portal))
            Assert.Equal(m_db.Portal, client.GetScalarString("SELECT DATABASE()"));

        // As WebPortalModel.ReadClientVersion: placeholders beside a dot are names.
        using (var context = new MySqlClientProxy())
        {
            context.SetAndAdd("@Db", m_db.Portal);
            context.SetAndAdd("@Table", "db_schema");
            // Beside a dot the placeholders are substituted as names, so the query reads db_schema
            // in the portal database.
            Assert.Equal("2.1", context.GetScalarString("SELECT `version` FROM @Db.@Table"));
        }
    }

    [Fact]
    public void Attachments_are_stored_under_the_attachment_folder()
    {
        byte[] pdf = { 37, 80, 68, 70, 0, 255 };
        const string file = "/ProgramData/TorsaLor/lfs/atts/0a/1b/S100.pdf";
        using (var cRes = new MySqlClientProxy())
        {
            // The rooted path is stored beneath the attachments folder from the settings, as the
            // File.Exists check under m_db.Folder shows.
            Assert.True(cRes.PushAttachment(file, new MemoryStream(pdf)));
            Assert.Equal(pdf, cRes.PullAttachment(file));
        }
        Assert.True(File.Exists(Path.Combine(m_db.Folder, "ProgramData", "TorsaLor", "lfs", "atts", "0a", "1b", "S100.pdf")));
    }
}
