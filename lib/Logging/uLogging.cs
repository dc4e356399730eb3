using System;
using System.IO;

namespace Logging
{
    /// <summary>
    /// Log of the small console updaters: one text file per run beside the program, each line
    /// stamped with the time, also written to the console.
    /// </summary>
    public class uLogging
    {
        private string m_LogFile;

        /// <summary>
        /// Starts the log file &lt;program&gt;.log in the program's folder; append_ keeps the lines
        /// of earlier runs, otherwise the file starts empty.
        /// </summary>
        public void createLog(bool append_)
        {
            string name = Path.GetFileNameWithoutExtension(AppDomain.CurrentDomain.FriendlyName);
            m_LogFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name + ".log");
            if (!append_ && File.Exists(m_LogFile))
                File.Delete(m_LogFile);
            log("Started " + name);
        }

        public void log(string text_)
        {
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + text_;
            Console.WriteLine(line);
            if (m_LogFile != null)
                File.AppendAllText(m_LogFile, line + Environment.NewLine);
        }

        /// <summary>
        /// Logs the message and ends the process with the given exit code.
        /// </summary>
        public void errorExit(string text_, int exitCode_)
        {
            log(text_);
            Environment.Exit(exitCode_);
        }
    }
}
