// Stand-in for Ghostscript.NET.Processor.GhostscriptProcessor: runs the gs program with the given
// switches (the first one takes the place of the program name, as with the Ghostscript API) and
// hands its console output to the GhostscriptStdIO. Off Windows there is no Windows printer
// device (mswinpr2): the printer named in "%printer%name" is taken as the file the printout is
// written to (as PDF).
using System;
using System.Diagnostics;
using System.Linq;

namespace Ghostscript.NET.Processor
{
    public class GhostscriptProcessor : IDisposable
    {
        private readonly GhostscriptVersionInfo _version;

        public GhostscriptProcessor(GhostscriptVersionInfo version)
        {
            _version = version;
        }

        public void Process(string[] args, GhostscriptStdIO stdIO)
        {
            if (Environment.OSVersion.Platform == PlatformID.Unix && args.Contains("-sDEVICE=mswinpr2"))
                args = args.Select(a => a == "-sDEVICE=mswinpr2" ? "-sDEVICE=pdfwrite" : a.Replace("-sOutputFile=%printer%", "-sOutputFile=")).ToArray();
            var psi = new ProcessStartInfo(_version.DllPath, string.Join(" ", args.Skip(1).Select(Quote)))
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true
            };
            using (System.Diagnostics.Process p = new System.Diagnostics.Process { StartInfo = psi })
            {
                p.OutputDataReceived += (s, e) => { if (e.Data != null && stdIO != null) stdIO.StdOut(e.Data + "\n"); };
                p.ErrorDataReceived += (s, e) => { if (e.Data != null && stdIO != null) stdIO.StdError(e.Data + "\n"); };
                p.Start();
                p.StandardInput.Close();
                p.BeginOutputReadLine();
                p.BeginErrorReadLine();
                p.WaitForExit();
                if (p.ExitCode != 0)
                    throw new GhostscriptAPICallException("Ghostscript failed with exit code " + p.ExitCode + ".", p.ExitCode);
            }
        }

        private static string Quote(string arg)
        {
            return "\"" + arg.Replace("\"", "\\\"") + "\"";
        }

        public void Dispose()
        {
        }
    }
}
