using System;
using System.Diagnostics;
using System.IO;
using Xunit;

/// <summary>
/// A test's own xLab database on the local MariaDB, made by db/load.sh, and the xQueryClient.xml
/// in the test's folder that points MySqlClient at it (through XQUERYCLIENT, before the first
/// proxy is made). Linked into the test projects that load the database.
/// </summary>
public static class TestDatabase
{
    /// <summary>The repository's root, the folder above the test's that holds db/load.sh.</summary>
    public static string Root
    {
        get
        {
            string root = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(root, "db", "load.sh")))
                root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
            return root;
        }
    }

    public static void Load(string name_, string folder_)
    {
        Directory.CreateDirectory(folder_);
        string settings = Path.Combine(folder_, "xQueryClient.xml");
        File.WriteAllText(settings, $"<xQueryClient><db><database>{name_}</database><attachments>{folder_}</attachments></db></xQueryClient>");
        Environment.SetEnvironmentVariable("XQUERYCLIENT", settings);
        // Mono's file dialogs open on the Desktop when the folder they last showed (~/.mono/mwf_config)
        // is gone, and refuse every file while that folder is missing too: the test's folder stands for it.
        Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", folder_);
        using (var p = Process.Start(new ProcessStartInfo("bash", $"\"{Path.Combine(Root, "db", "load.sh")}\" --xlab {name_}") { UseShellExecute = false }))
        {
            p.WaitForExit();
            Assert.Equal(0, p.ExitCode);
        }
    }
}
