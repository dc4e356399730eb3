/*
 * Keeps one shared static logger and loads the DatabaseXML settings. Initialize logs an error and
 * returns false when that load fails.
 */
using prineTia.Framework;

namespace xLab.Common
{
    public class WebStartup
    {
        public static Logger m_log;

        public WebStartup(Logger log_)
        {
            m_log = log_;
        }

        public static bool Initialize(Logger log_)
        {
            m_log = log_;

            if (!DatabaseXML.Read())
            {
                m_log.Error("Failed to open Web Database");
                return false;
            }
            return true;
        }
    }
}
