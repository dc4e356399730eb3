// Stand-in for Ghostscript.NET's GhostscriptVersionInfo, GhostscriptLicense, GhostscriptStdIO and
// GhostscriptAPICallException. Here the "library" is the gs program: DllPath is its path, and the
// version and search path are what the program reports.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Ghostscript.NET
{
    [Flags]
    public enum GhostscriptLicense
    {
        GPL = 1,
        AFPL = 2
    }

    public class GhostscriptVersionInfo
    {
        public GhostscriptVersionInfo(string dllPath)
        {
            DllPath = dllPath;
        }

        public string DllPath { get; private set; }
        public string LibPath { get; private set; }
        public Version Version { get; private set; }

        /// <summary>Finds the gs program on PATH; the licence arguments have no meaning for it.</summary>
        public static GhostscriptVersionInfo GetLastInstalledVersion(GhostscriptLicense licenseType, GhostscriptLicense licensePriority)
        {
            foreach (string dir in (Environment.GetEnvironmentVariable("PATH") ?? "").Split(Path.PathSeparator))
                foreach (string name in new[] { "gs", "gswin64c.exe", "gswin32c.exe" })
                {
                    string path = Path.Combine(dir, name);
                    if (!File.Exists(path)) continue;
                    var vi = new GhostscriptVersionInfo(path);
                    vi.Version = new Version(Run(path, "--version").Trim());
                    // "gs -h" lists the search path on the indented lines after "Search path:".
                    string help = Run(path, "-h");
                    var dirs = new List<string>();
                    foreach (string line in help.Substring(help.IndexOf("Search path:") + 12).Split('\n').Skip(1))
                    {
                        if (line.Length == 0 || !char.IsWhiteSpace(line[0])) break;
                        dirs.AddRange(line.Split(':').Select(d => d.Trim()).Where(d => d.Length > 0));
                    }
                    vi.LibPath = string.Join(";", dirs);
                    return vi;
                }
            throw new FileNotFoundException("Ghostscript (gs) is not installed.");
        }

        internal static string Run(string program, string args)
        {
            var psi = new ProcessStartInfo(program, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true };
            using (Process p = Process.Start(psi))
            {
                p.StandardInput.Close();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }
    }

    /// <summary>Receives the console input and output of a Ghostscript run.</summary>
    public abstract class GhostscriptStdIO
    {
        protected GhostscriptStdIO(bool handleStdIn, bool handleStdOut, bool handleStdErr)
        {
        }

        public abstract void StdIn(out string input, int count);
        public abstract void StdOut(string output);
        public abstract void StdError(string error);
    }

    public class GhostscriptAPICallException : Exception
    {
        public GhostscriptAPICallException(string message, int code) : base(message)
        {
            Code = code;
        }

        public int Code { get; private set; }
    }
}
