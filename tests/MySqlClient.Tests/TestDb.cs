/*
 * Creates one pair of uniquely named databases and one settings folder for the whole db
 * collection, and removes both on Dispose. The constructor writes the settings file and sets
 * XQUERYCLIENT in this process before the databases exist, so every proxy made afterwards reads
 * that file. Exec, Scalar and Column each open a fresh connection with no default database. Their
 * SQL therefore prefixes tables with the database name.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MySqlConnector;
using Xunit;

/// <summary>
/// The tests' own main and portal databases on the local MariaDB, and the xQueryClient.xml that
/// points MySqlClient at them (through XQUERYCLIENT, before the first proxy is made).
/// </summary>
public sealed class TestDb : IDisposable
{
    /// <summary>
    /// Twelve hex digits of a GUID keep the name unique yet short; Portal only appends a suffix.
    /// </summary>
    public readonly string Main = "test_mysqlclient_" + Guid.NewGuid().ToString("N").Substring(0, 12);
    public string Portal => Main + "_portal";
    public readonly string Folder = Path.Combine(Path.GetTempPath(), "mysqlclient-tests-" + Guid.NewGuid().ToString("N"));
    public string Settings => Path.Combine(Folder, "xQueryClient.xml");

    public TestDb()
    {
        Directory.CreateDirectory(Folder);
        File.WriteAllText(Settings, $"<xQueryClient><db><url>127.0.0.1</url><port>3306</port><user>xlab</user><password>xlab</password>" +
            $"<database>{Main}</database><portal>{Portal}</portal><attachments>{Folder}</attachments></db></xQueryClient>");
        Environment.SetEnvironmentVariable("XQUERYCLIENT", Settings);
        // Both statements are sent in one command, separated by a semicolon.
        Exec($"CREATE DATABASE {Main}; CREATE DATABASE {Portal}");
    }

    public static void Exec(string sql)
    {
        using (var cn = new MySqlConnection("server=127.0.0.1;port=3306;uid=xlab;pwd=xlab"))
        using (var cmd = new MySqlCommand(sql, cn))
        {
            cn.Open();
            cmd.ExecuteNonQuery();
        }
    }

    public static object Scalar(string sql)
    {
        using (var cn = new MySqlConnection("server=127.0.0.1;port=3306;uid=xlab;pwd=xlab"))
        using (var cmd = new MySqlCommand(sql, cn))
        {
            cn.Open();
            return cmd.ExecuteScalar();
        }
    }

    public static List<string> Column(string sql)
    {
        var values = new List<string>();
        using (var cn = new MySqlConnection("server=127.0.0.1;port=3306;uid=xlab;pwd=xlab"))
        using (var cmd = new MySqlCommand(sql, cn))
        {
            cn.Open();
            using (var reader = cmd.ExecuteReader())
                while (reader.Read()) values.Add(reader.GetString(0));
        }
        return values;
    }

    public void Dispose()
    {
        // IF EXISTS lets Dispose succeed even when a database is already gone.
        Exec($"DROP DATABASE IF EXISTS {Main}; DROP DATABASE IF EXISTS {Portal}");
        Directory.Delete(Folder, true);
    }
}

/// <summary>
/// Every class marked [Collection("db")] shares one TestDb instance, and those classes do not run
/// in parallel with each other.
/// </summary>
[CollectionDefinition("db")]
public class DbCollection : ICollectionFixture<TestDb>
{
}
