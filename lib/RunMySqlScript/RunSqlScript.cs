using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AsyncTypes;
using prineTia.Framework;

namespace RunMySqlScript
{
    /// <summary>Runs an update script on the database.</summary>
    public class RunSqlScript
    {
        /// <summary>
        /// Runs script_ through the mysql client on the server and database of params_ (url, port,
        /// user, password, database), reporting START with the script's line count, PROCESSING for
        /// each line the client echoes, ERROR for each error line, END. True when the client ends
        /// without error.
        /// </summary>
        public bool ExecuteMySqlScript(string script_, xParamDictionary params_, Action<State, string, long, long> progress_)
        {
            try
            {
                long lines = File.ReadLines(script_).LongCount(), done = 0;
                progress_?.Invoke(State.START, "Running " + script_, lines, 0);
                var psi = new ProcessStartInfo("mysql", "--verbose --host=" + params_.ParamString("url") + " --port=" + params_.ParamString("port")
                    + " --user=\"" + params_.ParamString("user") + "\" \"" + params_.ParamString("database") + "\"")
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    RedirectStandardInput = true,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                };
                psi.EnvironmentVariables["MYSQL_PWD"] = params_.ParamString("password");
                using (var p = new Process { StartInfo = psi })
                {
                    p.OutputDataReceived += (s, e) => { if (e.Data != null) progress_?.Invoke(State.PROCESSING, null, lines, ++done); };
                    p.ErrorDataReceived += (s, e) => { if (e.Data != null) progress_?.Invoke(State.ERROR, e.Data, lines, done); };
                    p.Start();
                    p.BeginOutputReadLine();
                    p.BeginErrorReadLine();
                    using (var input = File.OpenRead(script_))
                        input.CopyTo(p.StandardInput.BaseStream);
                    p.StandardInput.Close();
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                        return false;
                }
                progress_?.Invoke(State.END, "Completed " + script_, lines, lines);
                return true;
            }
            catch (Exception ex)
            {
                progress_?.Invoke(State.ERROR, ex.Message, 0, 0);
                return false;
            }
        }
    }
}
