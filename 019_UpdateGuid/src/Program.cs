/*
 * Assigns a fresh GUID to one product's configuration, chosen by command-line argument, and
 * reports the outcome through the process exit code. Main either takes a database path directly
 * when given two arguments, or maps a single product name to a fixed location under the common
 * application data folder. Database products go through ConfigDb or xEmrConfigDb: each helper
 * opens the instance for its path, generates a GUID and writes it through Instance, so the open
 * must come before the update. xLab and xDataServer instead get the GUID as text in an
 * Application.id file. Every step logs through the shared static m_log, which Main creates first.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Principal;
using Logging;
using prineTia.Framework;
using System.Security.AccessControl;

namespace UpdateGuid
{
    /// <summary>
    /// Exit codes used here: 0 for success, 1 for a wrong argument count, 2 when the product folder
    /// is missing (Application.id route only), 4 for an unknown product name, and 3 or 5 passed to
    /// errorExit when a helper or Main catches an exception.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Shared by Main and every helper; it stays null until Main assigns it, so no helper may
        /// run before that.
        /// </summary>
        public static uLogging m_log;
        static void Main(string[] args)
        {
            // Created outside the try so the catch at the end of Main can still log through it.
            m_log = new uLogging();

            try
            {
                m_log.createLog(false);

                // One or two arguments are accepted; none, or three and more, end the process with
                // code 1.
                if (args.Length <= 0 || args.Length > 2)
                {
                    m_log.log("Incorrect number of Parameters");
                    Environment.Exit(1);
                }

                // With two arguments, args[1] is taken as the full database path and args[0] is
                // not read; this branch exits on its own and never reaches the product switch.
                if (args.Length == 2)
                {
                    m_log.log("Updating Guid for: " + args[1]);
                    m_log.log("Opening Db : " + args[1] + "\n");
                    // The database is opened first because the update below goes through
                    // ConfigDb.Instance for this path.
                    ConfigDb.OpenInstance(args[1]);

                    Guid newGuid = Guid.NewGuid();

                    // Format "B" renders the GUID as 32 hex digits in hyphenated groups inside
                    // braces.
                    m_log.log("Updating Guid to: " + newGuid.ToString("B") + "\n");
                    ConfigDb.Instance.UpdateInfoGuid(newGuid);

                    m_log.log("Created new Guid for " + args[1] + " " + newGuid.ToString("B") + "\n");
                    Environment.Exit(0);
                }


                // Each case runs one helper; a non-zero return ends the process with that value,
                // while zero breaks out to the final Exit(0).
                int retVal = 0;
                switch (args[0])
                {
                    // Both names take the file route, where args[0] becomes the folder name, so
                    // "xLab" writes CommonApplicationData\TORSALOR\xLab\Application.id.
                    case "xLab":
                    case "xDataServer":
                        if ((retVal = writeGuid(args[0])) != 0)
                            Environment.Exit(retVal);
                        break;

                    // args[0] is passed along, but the helper ignores it and uses a fixed path.
                    case "prineTia":
                        if ((retVal = writeprineTiaGuid(args[0])) != 0)
                            Environment.Exit(retVal);
                        break;

                    case "xPortalprineTia":
                        if ((retVal = writexPortalprineTiaGuid()) != 0)
                            Environment.Exit(retVal);
                        break;

                    case "xEmrprineTia":
                        if ((retVal = writexEmrprineTiaGuid()) != 0)
                            Environment.Exit(retVal);
                        break;

                    case "xEmrCoreprineTia":
                        if ((retVal = writexEmrCorexEntingGuid()) != 0)
                            Environment.Exit(retVal);
                        break;


                    // Both names update the same xEmr.db, and they are the only ones that use
                    // xEmrConfigDb instead of ConfigDb.
                    case "xEmr":
                    case "xEmrPlus":
                        if ((retVal = writexEmrGuid()) != 0)
                            Environment.Exit(retVal);
                        break;


                    case "xDpiPrint":
                        if ((retVal = writexDPIGuid()) != 0)
                            Environment.Exit(retVal);
                        break;

                    case "xDPIprineTia":
                        if ((retVal = writexDPIprineTiaGuid()) != 0)
                            Environment.Exit(retVal);
                        break;

                    // Names are matched exactly, including case, so "xemr" lands here with code 4.
                    default:
                        m_log.log("Invalid Parameter [" + args[0] + "]");
                        Environment.Exit(4);
                        break;
                }
            }
            catch (Exception ex)
            {
                // Catches failures from the two-argument branch, such as ConfigDb failing to open
                // the path, and passes code 5 to errorExit.
                m_log.errorExit("EXCEPTION: \n" + ex.Message, 5);
            }

            // Reached after a helper has returned 0.
            Environment.Exit(0);
        }

        /// <summary>
        /// Opens CommonApplicationData\TorsaLor\xEmr\xEmr.db through xEmrConfigDb and stores a new
        /// GUID with updateInfoGuid. Any exception is passed to errorExit with code 3; otherwise it
        /// returns 0.
        /// </summary>
        private static int writexEmrGuid()
        {
            try
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xEmr", "xEmr.db");
                m_log.log("Opening Db : " + path);

                xEmrConfigDb.OpenInstance(path);

                Guid newGuid = Guid.NewGuid();

                m_log.log(String.Format("Updating Guid: {0}", newGuid));
                xEmrConfigDb.Instance.updateInfoGuid(newGuid);

                m_log.log("Created new Guid for xEmr " + newGuid.ToString());

            }
            catch (Exception ex)
            {
                m_log.errorExit("Could not create new Guid for xEmr: " + ex.Message + "\n" + ex.StackTrace, 3);
            }

            return 0;
        }

        /// <summary>
        /// Follows the same open-then-update order as the prineTia helpers, but uses the
        /// xDPIDirectPrint folder and the xDpiDirectPrint.db file name.
        /// </summary>
        private static int writexDPIGuid()
        {
            try
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xDPIDirectPrint", "xDpiDirectPrint.db");
                m_log.log("Opening Db : " + path);

                // xDpiPrint goes through ConfigDb, as the prineTia databases do, rather than
                // through the xEmr configuration type.
                ConfigDb.OpenInstance(path);

                Guid newGuid = Guid.NewGuid();

                m_log.log(String.Format("Updating Guid: {0}", newGuid));
                ConfigDb.Instance.UpdateInfoGuid(newGuid);

                // A plain ToString() gives the same hyphenated form without braces as format "D".
                m_log.log("Created new Guid for xEmr " + newGuid.ToString());

            }
            catch (Exception ex)
            {
                m_log.errorExit("Could not create new Guid for xDpiDirectPrint: " + ex.Message + "\n" + ex.StackTrace, 3);
            }

            return 0;
        }

        /// <summary>
        /// The app parameter is not read. The path is always the standalone
        /// TorsaLor\prineTia\prineTia.db.
        /// </summary>
        private static int writeprineTiaGuid(string app)
        {
            try
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "prineTia", "prineTia.db");
                m_log.log("Opening Db : " + path);

                ConfigDb.OpenInstance(path);

                Guid newGuid = Guid.NewGuid();

                m_log.log(String.Format("Updating Guid: {0}", newGuid));
                ConfigDb.Instance.UpdateInfoGuid(newGuid);

                m_log.log("Created new Guid for prineTia " + newGuid.ToString());

            }
            catch (Exception ex)
            {
                m_log.errorExit("Could not create new Guid for prineTia: " + ex.Message + "\n" + ex.StackTrace, 3);
            }

            return 0;
        }

        /// <summary>
        /// Targets TorsaLor\xPortal\prineTia\prineTia.db. Errors go to errorExit with code 3, and
        /// success returns 0.
        /// </summary>
        private static int writexPortalprineTiaGuid()
        {
            try
            {
                // The xPortal, xEmr, xDPIDirectPrint and xEmrCore variants each open their own
                // prineTia.db under that product's folder, separate from the standalone prineTia
                // database.
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xPortal", "prineTia", "prineTia.db");
                m_log.log("Opening Db : " + path);

                ConfigDb.OpenInstance(path);

                Guid newGuid = Guid.NewGuid();

                m_log.log(String.Format("Updating Guid: {0}", newGuid));
                ConfigDb.Instance.UpdateInfoGuid(newGuid);

                m_log.log("Created new Guid for xPortal xPortalprineTia " + newGuid.ToString());

            }
            catch (Exception ex)
            {
                m_log.errorExit("Could not create new Guid for xPortalprineTia: " + ex.Message + "\n" + ex.StackTrace, 3);
            }

            return 0;
        }

        /// <summary>
        /// Targets TorsaLor\xEmr\prineTia\prineTia.db, and so stays separate from the xEmr.db that
        /// writexEmrGuid updates.
        /// </summary>
        private static int writexEmrprineTiaGuid()
        {
            try
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xEmr", "prineTia", "prineTia.db");
                m_log.log("Opening Db : " + path);

                ConfigDb.OpenInstance(path);

                Guid newGuid = Guid.NewGuid();

                m_log.log(String.Format("Updating Guid: {0}", newGuid));
                ConfigDb.Instance.UpdateInfoGuid(newGuid);

                m_log.log("Created new Guid for eXmr xEmrprineTia " + newGuid.ToString());

            }
            catch (Exception ex)
            {
                m_log.errorExit("Could not create new Guid for xEmrprineTia: " + ex.Message + "\n" + ex.StackTrace, 3);
            }

            return 0;
        }
        /// <summary>
        /// Targets TorsaLor\xDPIDirectPrint\prineTia\prineTia.db, alongside the xDpiDirectPrint.db
        /// that writexDPIGuid updates.
        /// </summary>
        private static int writexDPIprineTiaGuid()
        {
            try
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xDPIDirectPrint", "prineTia", "prineTia.db");
                m_log.log("Opening Db : " + path);

                ConfigDb.OpenInstance(path);

                Guid newGuid = Guid.NewGuid();

                m_log.log(String.Format("Updating Guid: {0}", newGuid));
                ConfigDb.Instance.UpdateInfoGuid(newGuid);

                m_log.log("Created new Guid for eXmr xEmrprineTia " + newGuid.ToString());

            }
            catch (Exception ex)
            {
                m_log.errorExit("Could not create new Guid for xEmrprineTia: " + ex.Message + "\n" + ex.StackTrace, 3);
            }

            return 0;
        }

        /// <summary>
        /// Chosen by the "xEmrCoreprineTia" argument, it targets
        /// TorsaLor\xEmrCore\prineTia\prineTia.db.
        /// </summary>
        private static int writexEmrCorexEntingGuid()
        {
            try
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", "xEmrCore", "prineTia", "prineTia.db");
                m_log.log("Opening Db : " + path);

                ConfigDb.OpenInstance(path);

                Guid newGuid = Guid.NewGuid();

                m_log.log(String.Format("Updating Guid: {0}", newGuid));
                ConfigDb.Instance.UpdateInfoGuid(newGuid);

                m_log.log("Created new Guid for eXmrCore prineTia " + newGuid.ToString());

            }
            catch (Exception ex)
            {
                m_log.errorExit("Could not create new Guid for xEmrCoreprineTia: " + ex.Message + "\n" + ex.StackTrace, 3);
            }

            return 0;
        }

        /// <summary>
        /// Writes a new GUID as a single text line to Application.id in the product folder, with no
        /// database involved. It returns 2 without writing when the folder is absent, and returns 0
        /// after a successful write.
        /// </summary>
        private static int writeGuid(string app)
        {
            // Format "D" gives 32 hex digits in hyphenated groups with no braces, unlike the "B"
            // form logged in the two-argument branch.
            string guid = System.Guid.NewGuid().ToString("D");
            string localappPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
            // The folder is built by hand with backslashes and "TORSALOR" in capitals, while the
            // database paths use Path.Combine with "TorsaLor"; on Windows the file system ignores
            // case, so both reach the same folder.
            string fullPath = String.Format("{0}\\{1}\\{2}", localappPath, "TORSALOR", app);

            try
            {
                m_log.log("Writing GUID: " + guid + " for: " + app);

                // The folder is never created here, so a product folder that does not exist yet
                // yields code 2 instead of an exception.
                if (!Directory.Exists(fullPath))
                {
                    m_log.log("Directory does not exist: " + fullPath);
                    return 2;
                }

                // A StreamWriter opened with only a path creates the file or replaces its
                // contents, so each run leaves just the latest GUID.
                StreamWriter sw = new StreamWriter(String.Format("{0}\\Application.id", fullPath));
                sw.WriteLine(guid);
                sw.Close();
            }
            catch (Exception ex)
            {
                // Covers failures while opening, writing or closing the file, and passes code 3 to
                // errorExit.
                m_log.errorExit("Failed to write " + fullPath + "\\Application.id: " + ex.Message + "\\n" + ex.StackTrace, 3);
            }

            return 0;
        }

    }
}
