using System;
using System.IO;
using System.Linq;

namespace prineTia.Framework
{
    /// <summary>
    /// Log levels, lowest (fewest lines) first. The Base* and short names are other spellings the
    /// callers use for the same levels.
    /// </summary>
    public enum LL
    {
        None = 0,
        Error = 1, BaseError = Error,
        Warning = 2, Warn = Warning, BaseWarning = Warning,
        Info = 3, BaseInfo = Info,
        Debug = 4, DEBUG = Debug, BaseDebug = Debug,
        Debug1 = 5, BaseDebug1 = Debug1,
        Debug2 = 6, BaseDebug2 = Debug2,
        Debug3 = 7, BaseDebug3 = Debug3,
        Debug4 = 8, BaseDebug4 = Debug4,
        Max = 9, F = Max,
    }

    /// <summary>What a <see cref="Logger"/> asks of its owner.</summary>
    public interface IProvideLoggerContext
    {
        /// <summary>Name of the log file.</summary>
        string CallerName { get; }
        /// <summary>Sub folder of the company's data folder the file goes into.</summary>
        string LogDirectory { get; }
        /// <summary>Lines of a higher level than this are not written.</summary>
        LL MaxLogLevel { get; }
    }

    /// <summary>
    /// Log file of a program or screen: CommonApplicationData\TorsaLor\&lt;LogDirectory&gt;\&lt;CallerName&gt;.log,
    /// or Options.FixedLogFile when that is set. Each line is also handed to the owner's callback.
    /// </summary>
    public class Logger
    {
        public class LoggerOptions
        {
            /// <summary>When set, every logger writes to this file.</summary>
            public string FixedLogFile { get; set; }
        }

        public static LoggerOptions Options { get; } = new LoggerOptions();

        private readonly IProvideLoggerContext m_ctx;
        private readonly Action<string> m_onMessageLogged;
        private readonly object m_lock = new object();
        private long m_maxSize = -1;

        public Logger(IProvideLoggerContext ctx_, Action<string> onMessageLogged_ = null)
        {
            m_ctx = ctx_;
            m_onMessageLogged = onMessageLogged_;
        }

        private string LogFile
        {
            get
            {
                return Options.FixedLogFile ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                    "TorsaLor", m_ctx.LogDirectory, m_ctx.CallerName + ".log");
            }
        }

        /// <summary>A file grown past this many bytes is kept as .old and a new one started.</summary>
        public void SetMaxLogSize(long bytes_)
        {
            m_maxSize = bytes_;
        }

        /// <summary>Deletes the log files in the log folder older than this many days.</summary>
        public void SetMaxLogAge(int days_)
        {
            string dir = Path.GetDirectoryName(LogFile);
            if (!Directory.Exists(dir)) return;
            foreach (var f in new DirectoryInfo(dir).GetFiles("*.log*").Where(f => f.LastWriteTime < DateTime.Now.AddDays(-days_)))
                f.Delete();
        }

        public void Error(string msg_) { Write(LL.Error, msg_); }
        public void Error(string category_, string msg_) { Write(LL.Error, category_ + ": " + msg_); }
        public void Warning(string msg_) { Write(LL.Warning, msg_); }
        public void Info(string msg_) { Write(LL.Info, msg_); }
        public void Debug(string msg_, params object[] args_) { Write(LL.Debug, args_.Length == 0 ? msg_ : msg_ + string.Join(" ", args_)); }
        public void Debug1(string msg_) { Write(LL.Debug1, msg_); }
        public void Debug2(string msg_) { Write(LL.Debug2, msg_); }
        public void Debug3(string msg_) { Write(LL.Debug3, msg_); }
        public void Debug4(string msg_) { Write(LL.Debug4, msg_); }

        private void Write(LL level_, string msg_)
        {
            if (level_ > m_ctx.MaxLogLevel) return;
            string line = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " [" + level_ + "] " + msg_;
            lock (m_lock)
            {
                string file = LogFile;
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                if (m_maxSize > 0 && File.Exists(file) && new FileInfo(file).Length > m_maxSize)
                {
                    File.Delete(file + ".old");
                    File.Move(file, file + ".old");
                }
                File.AppendAllText(file, line + Environment.NewLine);
            }
            m_onMessageLogged?.Invoke(line);
        }
    }
}
