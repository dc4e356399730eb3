using System;
using prineTia.Framework;

namespace xLabShared
{
    /// <summary>
    /// The client's event log: one line per event in TorsaLor\xLab\xLab.log (common application
    /// data), with the kind of event, where it happened and the message.
    /// </summary>
    public class xLogger : IProvideLoggerContext
    {
        /// <summary>Kind of an event; the callers spell several kinds in more than one way.</summary>
        public enum ErrorType
        {
            Error = 0, error = Error, ERROR = Error, ERR = Error, E = Error, APPL_ERROR = Error,
            Exception = 1, EXCEPTION = Exception, CATCH = Exception,
            Database = 2, DataOperation = 3,
            Application = 4, APPL = Application,
            Critical = 5, E_CRITICAL = Critical, Crash = 6, Fatal = 7, LoggerFatal = 8,
            Report = 9, LogOnly = 10, NRM = 11
        }

        public static xLogger Instance { get; } = new xLogger();

        private readonly Logger m_Log;

        private xLogger()
        {
            m_Log = new Logger(this);
        }

        public string CallerName { get { return "xLab"; } }
        public string LogDirectory { get { return "xLab"; } }
        public LL MaxLogLevel { get { return LL.Info; } }

        /// <summary>Writes the event; a log that cannot be written loses the line, it never throws.</summary>
        public void logEvnt(ErrorType type_, string where_, string message_)
        {
            try
            {
                m_Log.Error(type_ + " " + where_, message_);
            }
            catch (Exception)
            {
            }
        }
    }
}
