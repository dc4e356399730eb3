/*
 * Command-line tool that takes exactly one model name, accepts only the two names in eModels,
 * writes it into a config database under the common application data folder, and exits with a
 * status code. Codes are 1 for a wrong argument count, 2 for an unknown model, 3 for a failed
 * update and 0 for success.
 */
using System;
using System.IO;

using prineTia.Framework;
using Logging;

namespace UpdateModel
{
    class Program
    {
        static int ret;
        static uLogging m_log;
        class eModels {
            public const string eEmr = "xEmr";
            public const string eEmrPlus = "xEmrPlus";
            public eModels() { }
        };
        static void Main(string[] args)
        {
            m_log = new uLogging();

            try
            {
                m_log.createLog(false);

                // Exit ends the process here, so the switch only runs when args[0] exists.
                if (args.Length != 1) { m_log.log("Incorrect number of Arguments"); System.Environment.Exit(1); }

                switch (args[0])
                {
                    case eModels.eEmr:
                    case eModels.eEmrPlus:
                        // Both accepted names share this call, which passes the argument text
                        // itself as the model.
                        ret = updateModel(args[0]); break;
                    default: m_log.log(args[0] + " is not a valid model"); ret = 2; break;
                }
            }
            catch (Exception e)
            {
                m_log.errorExit("EXCEPTION: \n" + e.Message, 5);
            }

            System.Environment.Exit(ret);
        }

        static int updateModel(string model_)
        {
            try
            {
                string configfilepath = Path.Combine(System.Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xEmr", "xEmr.db");
                // OpenInstance runs before Instance is read, so the update below uses the database
                // at this path.
                ConfigDbBase<xEmrConfigDb>.OpenInstance(configfilepath);
                ConfigDbBase<xEmrConfigDb>.Instance.updatexEmrModel(model_);
                m_log.log("Updated Model to: " + model_);
            }
            catch (Exception ex)
            {
                m_log.log("Could not update Model: " + ex.Message);
                // Update failures are caught here and become code 3, so they never reach the catch
                // in Main.
                return 3;
            }
            return 0;
        }


    }
}
