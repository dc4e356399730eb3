/*
 * Reads an update configuration XML file and turns each recognised product element into queued
 * download, extract and database-script jobs in three static lists, which a caller reads after
 * Initialize returns. For every product element, xmlProcess builds five descriptors from the
 * element's update and progs children and the shared osVer subfolder, and queueItems adds them to
 * the lists. Initialize then asks xUpdateHelper whether the updater part and the program part need
 * updating; a part that does not need it has its destination paths cleared and its script dropped.
 * When the program part needs updating, the product's Windows service is stopped and confirmed
 * stopped, and the installed program folder is copied to a "-backup" sibling. osVer must be set
 * before each xmlProcess call, so every case sets it first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;
using prineTia.Framework;

namespace xUpdate.Framework
{
    /// <summary>
    /// All state is static, so the class holds a single set of queues per process; each Initialize
    /// call rebuilds them from scratch.
    /// </summary>
    public static class xUpdateConfig
    {
        /// <summary>
        /// Called each time a product's process is still open; returning true makes Initialize
        /// check the process again, and returning false makes Initialize return false at once.
        /// </summary>
        public delegate bool callBack(string msg_);

        /// <summary>
        /// Gets two entries for each queued element, the updater download and then the program
        /// download, in the order the elements appear in the file.
        /// </summary>
        public static List<xUpdateDownload> m_DownloadList;
        /// <summary>
        /// Filled in step with m_DownloadList: the updater extract, then the program extract, for
        /// each queued element.
        /// </summary>
        public static List<xUpdateExtract> m_ExtractList;
        /// <summary>
        /// Gets an element's script only when its dbType is non-empty, and some cases remove it
        /// again when no update turns out to be needed.
        /// </summary>
        public static List<xUpdateScript> m_ScriptList;

        /// <summary>
        // Initialize the config from a given xml file
        //  xUpdateDownload class contain the place from where the update file(s) will be download and
        //  to what directory the file(s) will be save.
        //
        //  xUpdateExtract class used to extract the update file(s) while extraction the appropriate program path
        //  will be replaced with the new update files.
        //
        /// </summary>
        /// <param Name="fullFilePath">
        /// static string containing the config file(xUpdate-config.xml) path.
        /// </param>
        public static bool Initialize(string fullFilePath, callBack callBack_, bool fBeta = false)
        {
            // The lists are replaced rather than cleared, so anything queued by an earlier call is
            // dropped; a reference to an old list taken before this call keeps its old contents.
            m_DownloadList = new List<xUpdateDownload>();
            m_ExtractList = new List<xUpdateExtract>();
            m_ScriptList = new List<xUpdateScript>();
            // Default remote subfolder; prineTia, xEmr and xPortal set it again for themselves,
            // so a product read after xLab, dataserver or QueryServer does not take theirs.
            if (fBeta)
                osVer = "Beta";
            else
                osVer = "AnyCPU";
            // Holds the default subfolder so the prineTia, xEmr and xPortal cases can restore it
            // after an xLab, dataserver or QueryServer element has changed osVer.
            string defaultVer = osVer;

            xUpdateHelper.controlName.rtbAdd("Reading XML File: " + fullFilePath);

            // Used only to rebuild prineTia's service executable path; for a 32-bit process on
            // 64-bit Windows this folder is the x86 Program Files folder.
            string mainPath_ = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            // Path.Combine with a single argument returns that argument unchanged, so this is just
            // the CommonApplicationData folder, used as the base of prineTia's database path.
            string downloadPath_ = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

            // Every exception raised while processing the file, including those from the helper
            // and service calls, ends in the catch at the bottom, which rethrows it carrying only
            // its message.
            try
            {
                // XElement.Load throws if the file is missing or the XML is malformed; that
                // exception is caught below and rethrown with only its message.
                XElement elements = XElement.Load(fullFilePath);
                // LocalName ignores any XML namespace, so only the root's plain name must equal
                // xUpdate.
                if (elements.Name.LocalName != "xUpdate")
                    throw new Exception("Corrupted Config file detected");

                // Descendants walks every element at every depth in document order, not just the
                // root's children, so a product element nested inside another one is still
                // matched, after its parent has been handled.
                foreach (XElement l1 in elements.Descendants())
                {
                    // Element names outside the listed cases, such as the update and progs
                    // children themselves and their leaf values, reach the default branch and are
                    // ignored.
                    switch (l1.Name.LocalName)
                    {
                        case "prineTia":
                            {
                                osVer = defaultVer;
                                // A fresh xProcess for each element keeps its five descriptors
                                // separate from every other element's.
                                xProcess processData = new xProcess();
                                // Fills processData from this element's update and progs subtrees,
                                // using the osVer value just restored.
                                xmlProcess(l1, processData);

                                // This will determine if we have to do a Queing
                                xUpdateHelper.controlName.rtbAdd("Checking if prineTia exists");
                                // Looks for the executable under the program extract destination,
                                // which is Program Files combined with progs/extractPath; if it is
                                // not found, nothing for prineTia is queued or checked.
                                if (xUpdateHelper.ApplicationExists(processData.progExtract.dstPath, "prineTia.Core.exe"))
                                {
                                    // Queing
                                    queueItems(processData);

                                    // *************************************************************
                                    // prineTia Updater
                                    // *************************************************************
                                    xUpdateHelper.controlName.rtbAdd("***Checking if prineTia Update is required***");
                                    // Logs the remote path and file name that the updater check is
                                    // about to compare against the local destination.
                                    xUpdateHelper.controlName.rtbAdd("   Checking " + processData.updateDownload.ftpPath + "\\" + processData.updateDownload.fileName + " at " + processData.updateDownload.dstPath);
                                    // Only the helper's verdict on the updater descriptor decides
                                    // this branch; the descriptor itself has already been queued.
                                    if (xUpdateHelper.UpdateRequired(processData.updateDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater Required");
                                    }
                                    else
                                    {
                                        // Clearing the destination paths marks the updater part as
                                        // not needed; these are the same descriptor objects
                                        // processData handed to queueItems.
                                        processData.updateDownload.dstPath = null;
                                        processData.updateExtract.dstPath = null;
                                        // This mirrors the condition in queueItems, so the script
                                        // is removed only if it was added; it may be removed again
                                        // below when the program part is also up to date.
                                        if (!String.IsNullOrEmpty(processData.updateScript.dbType))
                                            m_ScriptList.Remove(processData.updateScript);
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater not Required");
                                    }


                                    // *************************************************************
                                    // prineTia Core Program Program
                                    // *************************************************************
                                    xUpdateHelper.controlName.rtbAdd("***Checking of prineTia program requires update***");
                                    // The program part is checked separately from the updater
                                    // part, so either, both or neither may keep their destination
                                    // paths.
                                    if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("   prineTia Update Required");
                                        xUpdateHelper.controlName.rtbAdd("   Stopping prineTia Service " + processData.updateScript.serviceName);

                                        // Stop the current service.
                                        try
                                        {
                                            // Any exception from stopping the service is replaced
                                            // by one naming the service description from the
                                            // configuration, and Initialize stops there by
                                            // rethrowing.
                                            ServiceInstaller.StopService(processData.updateScript.serviceName);
                                        }
                                        catch
                                        {
                                            throw new Exception("Cannot Stop the Service " + processData.updateScript.serviceDesctiption);
                                        }

                                        // The status is read back after the stop call because a
                                        // stop that raised no exception does not by itself show
                                        // that the service has reached the stopped state.
                                        ServiceState ss = ServiceInstaller.GetServiceStatus(processData.updateScript.serviceName);
                                        if (ss != ServiceState.eStopped)
                                        {
                                            xUpdateHelper.controlName.rtbAdd("** ERROR ** Could not stop prineTia service", true);
                                            xUpdateHelper.controlName.rtbAdd("   CANNOT UPDATE WITH EXNGINE RUNNING,", true);
                                            xUpdateHelper.controlName.rtbAdd("   Close the Updater and manually stop the prineTia Service", true);
                                            // Returning false ends the whole run: items queued for
                                            // this and earlier elements stay in the lists, and
                                            // later elements are never read.
                                            return false;
                                        }

                                        xUpdateHelper.controlName.rtbAdd("    prineTia Service Stopped");
                                        xUpdateHelper.controlName.rtbAdd("    Updating prineTia Database Paths");
                                        try
                                        {
                                            // Element reads only direct children and takes the
                                            // first match, unlike the xUpdate helper, which
                                            // searches at any depth; a missing update, dbName or
                                            // dbPath yields null here.
                                            var dbName = l1.Element("update")?.Element("dbName")?.Value;
                                            var dbPath = l1.Element("update")?.Element("dbPath")?.Value;
                                            // For example, dbPath "data" and dbName "main.db" give
                                            // CommonApplicationData\data\main.db; a null part
                                            // makes Path.Combine throw ArgumentNullException,
                                            // which the catch below wraps.
                                            var newDBPath = Path.Combine(downloadPath_, dbPath, dbName);

                                            // This is read from the root's first direct prineTia
                                            // child, not from l1, so it differs from l1 when l1 is
                                            // a nested prineTia element or a later one.
                                            var baseProg = elements.Element("prineTia")?.Element("progs")?.Element("extractPath")?.Value;
                                            // With extractPath "AppDir" the result is Program
                                            // Files\AppDir\prineTia.Core.exe, the executable path
                                            // passed to the service update call.
                                            var newProgPath = Path.Combine(mainPath_, baseProg, "prineTia.Core.exe");

                                            // Passes the rebuilt executable path, the new database
                                            // path and the literal --db-path= switch text for the
                                            // service named in the configuration.
                                            ServiceInstaller.UpdateServiceDbPath(processData.updateScript.serviceName, newProgPath, newDBPath, "--db-path=");
                                        }
                                        catch (Exception ex)
                                        {
                                            // The wrapped message names the service and appends
                                            // the original message on a new line; the original
                                            // exception type is not kept.
                                            throw new Exception("Failed to update Service Path for " + processData.updateScript.serviceName + "\n" + ex.Message);
                                        }



                                        xUpdateHelper.controlName.rtbAdd("    Backing up prineTia Programs From: " + processData.progExtract.dstPath);
                                        // Runs only once the service is confirmed stopped and its
                                        // path updated; a program folder "C:\Program Files\AppDir"
                                        // is copied to "C:\Program Files\AppDir-backup".
                                        xUpdateHelper.DirectoryCopy(processData.progExtract.dstPath, processData.progExtract.dstPath + "-backup", true, true);
                                    }
                                    else
                                    {
                                        // Clearing both program paths marks the program part as
                                        // not needed while leaving the descriptors in the lists.
                                        processData.progDownload.dstPath = null;
                                        processData.progExtract.dstPath = null;
                                        // If the updater branch already removed the script, this
                                        // Remove finds nothing and returns false, which is
                                        // harmless.
                                        if (!String.IsNullOrEmpty(processData.updateScript.dbType))
                                            m_ScriptList.Remove(processData.updateScript);
                                        // No service is stopped and no backup is made when the
                                        // program part is current.
                                        xUpdateHelper.controlName.rtbAdd("prineTia Update Not Required");
                                    }
                                }
                                break;
                            }
                        // ****************************************************************************
                        // xEmr - Enhanced MedTech Revenucycle - .NET WinForm Software
                        // ****************************************************************************
                        case "xEmr":
                            {
                                // Restores the default subfolder before xmlProcess builds this
                                // element's ftpPath values.
                                osVer = defaultVer;
                                xProcess processData = new xProcess();
                                xmlProcess(l1, processData);

                                // This will determine if we have to do a Queing
                                xUpdateHelper.controlName.rtbAdd("Checking if xEmr exists");
                                // The check uses Program Files plus progs/extractPath and the xEmr
                                // executable name; if it is missing the whole element is skipped.
                                if (xUpdateHelper.ApplicationExists(processData.progExtract.dstPath, "xEmr.exe"))
                                {
                                    // *******************************************
                                    // Check if xEmr is running
                                    // *******************************************
                                    xUpdateHelper.controlName.rtbAdd("Verifying that xEmr is not running ->");
                                    // Repeats until the process is no longer open or the callback
                                    // returns false; each time the process is still open the
                                    // callback runs again, so a callback that returns true without
                                    // waiting makes this loop spin.
                                    while (true)
                                    {
                                        // IsProcessOpen is given the process name without its .exe
                                        // extension.
                                        if (xUpdateHelper.IsProcessOpen("xEmr"))
                                        {
                                            // A false answer aborts the run before anything for
                                            // this element is queued.
                                            if (!callBack_("xEmr is currently running.  Please close xEmr."))
                                                return false;
                                            continue;
                                        }
                                        break;
                                    }

                                    // xEmr Updater
                                    xUpdateHelper.controlName.rtbAdd("***Checking if xEmr Update is required***");
                                    // Queuing happens only after the running-process check, so an
                                    // aborted run leaves nothing from this element in the lists.
                                    queueItems(processData);
                                    // Decides only whether the updater part keeps its destination
                                    // paths.
                                    if (xUpdateHelper.UpdateRequired(processData.updateDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater Required");
                                    }
                                    else
                                    {
                                        // Unlike the prineTia branch, the script is not removed
                                        // here when only the updater part is current.
                                        processData.updateDownload.dstPath = null;
                                        processData.updateExtract.dstPath = null;
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater not Required");
                                    }

                                    xUpdateHelper.controlName.rtbAdd("***Checking of xEmr program requires update***");
                                    // The service stop and the backup both depend on this program
                                    // check alone.
                                    if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    xEmr Update Required");
                                        // Unlike prineTia and DataServer, the service stop is
                                        // skipped here when serviceName is empty. This allows an
                                        // xEmr install that has no service to still be updated.
                                        if (!String.IsNullOrEmpty(processData.updateScript.serviceName))
                                        {
                                            xUpdateHelper.controlName.rtbAdd("    Stopping xEmr Service: " + processData.updateScript.serviceName);
                                            // Stop the current service.
                                            try
                                            {
                                                // The stop is attempted only for a configured
                                                // service name; a failure is rethrown with the
                                                // configured description.
                                                ServiceInstaller.StopService(processData.updateScript.serviceName);
                                            }
                                            catch
                                            {
                                                throw new Exception("Cannot Stop the Service " + processData.updateScript.serviceDesctiption);
                                            }

                                            // Same read-back check as for prineTia. A service that
                                            // stays running stops this product and every later
                                            // one, because Initialize returns false.
                                            ServiceState ss = ServiceInstaller.GetServiceStatus(processData.updateScript.serviceName);
                                            if (ss != ServiceState.eStopped)
                                            {
                                                // Reached only when the read-back status is anything
                                                // other than stopped.
                                                xUpdateHelper.controlName.rtbAdd("** ERROR ** Could not stop prineTia service", true);
                                                xUpdateHelper.controlName.rtbAdd("   CANNOT UPDATE WITH EXNGINE RUNNING,", true);
                                                xUpdateHelper.controlName.rtbAdd("   Close the Updater and manually stop the xEgine Service", true);
                                                return false;
                                            }
                                            // After this the program folder is backed up in the
                                            // same way as for a product without a service.
                                            xUpdateHelper.controlName.rtbAdd("    xEmr Service Stopped");
                                        }
                                        // Create backup of PROGS
                                        xUpdateHelper.controlName.rtbAdd("    Backing up xEmr Programs");
                                        // The backup runs whether or not a service was stopped, so
                                        // it also covers an xEmr install with no serviceName.
                                        xUpdateHelper.DirectoryCopy(processData.progExtract.dstPath, processData.progExtract.dstPath + "-backup", true, true);
                                    }
                                    else
                                    {
                                        // Marks the program part as not needed; the queued
                                        // descriptors stay in the lists with null destinations.
                                        processData.progDownload.dstPath = null;
                                        processData.progExtract.dstPath = null;
                                        // Removes the script only when dbType was set, matching
                                        // the rule queueItems used to add it.
                                        if (!String.IsNullOrEmpty(processData.updateScript.dbType))
                                            m_ScriptList.Remove(processData.updateScript);
                                        xUpdateHelper.controlName.rtbAdd("xEmr Update Not Required");
                                    }
                                }
                                break;
                            }
                        // ****************************************************************************
                        // xPortal - Web/Console system implementation 
                        // ****************************************************************************
                        case "xPortal":
                            {
                                // Restores the default subfolder, since an earlier xLab,
                                // dataserver or QueryServer element may have changed osVer.
                                osVer = defaultVer;
                                xProcess processData = new xProcess();
                                xmlProcess(l1, processData);

                                // This will determine if we have to do a Queing
                                xUpdateHelper.controlName.rtbAdd("Checking if xPortal exists");
                                // Without the xPortal executable under the program extract path
                                // nothing for this element is queued.
                                if (xUpdateHelper.ApplicationExists(processData.progExtract.dstPath, "xPortal.exe"))
                                {
                                    // *******************************************
                                    // Check if xPortal is running
                                    // *******************************************
                                    xUpdateHelper.controlName.rtbAdd("Verifying that xPortal is not running ->");
                                    // Keeps asking through the callback until xPortal is closed; a
                                    // false answer aborts the run with false.
                                    while (true)
                                    {
                                        if (xUpdateHelper.IsProcessOpen("xPortal"))
                                        {
                                            if (!callBack_("xPortal is currently running.  Please close xPortal."))
                                                return false;
                                            continue;
                                        }
                                        break;
                                    }

                                    // xPortal Updater
                                    xUpdateHelper.controlName.rtbAdd("***Checking if xPortal Update is required***");
                                    // Queued only after the process check, as in the xEmr case.
                                    queueItems(processData);
                                    // A current updater part has its destination paths cleared,
                                    // and its script is left in the list.
                                    if (xUpdateHelper.UpdateRequired(processData.updateDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater Required");
                                    }
                                    else
                                    {
                                        processData.updateDownload.dstPath = null;
                                        processData.updateExtract.dstPath = null;
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater not Required");
                                    }

                                    xUpdateHelper.controlName.rtbAdd("***Checking of xPortal program requires update***");
                                    // Only this check leads to the service stop and the backup.
                                    if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    xPortal Update Required");
                                        // As with xEmr, an empty serviceName skips the stop, so an
                                        // install without a service is still backed up and
                                        // updated.
                                        if (!String.IsNullOrEmpty(processData.updateScript.serviceName))
                                        {
                                            xUpdateHelper.controlName.rtbAdd("    Stopping xPortalDS Service: " + processData.updateScript.serviceName);
                                            // Stop the current service.
                                            try
                                            {
                                                ServiceInstaller.StopService(processData.updateScript.serviceName);
                                            }
                                            catch
                                            {
                                                throw new Exception("Cannot Stop the Service " + processData.updateScript.serviceDesctiption);
                                            }

                                            // A service that did not reach the stopped state ends
                                            // the run with false, leaving this element's items
                                            // queued.
                                            ServiceState ss = ServiceInstaller.GetServiceStatus(processData.updateScript.serviceName);
                                            if (ss != ServiceState.eStopped)
                                            {
                                                xUpdateHelper.controlName.rtbAdd("** ERROR ** Could not stop xPortalDS service", true);
                                                xUpdateHelper.controlName.rtbAdd("   CANNOT UPDATE WITH xPortalDS RUNNING,", true);
                                                xUpdateHelper.controlName.rtbAdd("   Close the Updater and manually stop the xPortalDS Service", true);
                                                return false;
                                            }
                                            xUpdateHelper.controlName.rtbAdd("    xPortalDS Service Stopped");
                                        }

                                        // Create backup of PROGS
                                        xUpdateHelper.controlName.rtbAdd("    Backing up xPortal Programs");
                                        // Copies the program folder to a sibling folder with
                                        // "-backup" appended to its name.
                                        xUpdateHelper.DirectoryCopy(processData.progExtract.dstPath, processData.progExtract.dstPath + "-backup", true, true);
                                    }
                                    else
                                    {
                                        // Clears the program destinations and, when dbType is set,
                                        // removes the script, as in the xEmr case.
                                        processData.progDownload.dstPath = null;
                                        processData.progExtract.dstPath = null;
                                        if (!String.IsNullOrEmpty(processData.updateScript.dbType))
                                            m_ScriptList.Remove(processData.updateScript);
                                        xUpdateHelper.controlName.rtbAdd("xPortal Update Not Required");
                                    }
                                }
                                break;
                            }
                        // ****************************************************************************
                        // xLab - Data Analysis Visualization - .NET WinForm Software
                        // ****************************************************************************
                        case "xLab":
                            {
                                // Chooses xLab's subfolder from its Version.ini and the beta flag;
                                // the same call is repeated for the revisions, help and reports
                                // elements.
                                osVer = GetVersionPath(fBeta, "xLab");
                                // xmlProcess must run after osVer is set, because it reads osVer
                                // into both ftpPath values.
                                xProcess processData = new xProcess();
                                xmlProcess(l1, processData);

                                // This will determine if we have to do a Queing
                                xUpdateHelper.controlName.rtbAdd("Checking if xLab exists");
                                // osVer has already been set for xLab at this point; the
                                // revisions, help and reports elements take the same value.
                                if (xUpdateHelper.ApplicationExists(processData.progExtract.dstPath, "xLab.exe"))
                                {

                                    xUpdateHelper.controlName.rtbAdd("Verifying that xLab is not running ->");
                                    // Same wait loop as for xEmr and xPortal: the callback runs on
                                    // each pass while xLab is open.
                                    while (true)
                                    {
                                        if (xUpdateHelper.IsProcessOpen("xLab"))
                                        {
                                            if (!callBack_("xLab is currently running.  Please close xLab."))
                                                return false;

                                            continue;
                                        }
                                        break;
                                    }

                                    // *************************************************************
                                    // xLab Updater
                                    // *************************************************************
                                    queueItems(processData);
                                    xUpdateHelper.controlName.rtbAdd("***Checking if xLab Update is required***");
                                    // Unlike the later program check, this one only affects the
                                    // updater descriptors and the noDownload flag.
                                    if (xUpdateHelper.UpdateRequired(processData.updateDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater Required");
                                    }
                                    else
                                    {
                                        processData.updateDownload.dstPath = null;
                                        processData.updateExtract.dstPath = null;
                                        // noDownload is set only in the xLab, dataserver and
                                        // QueryServer branches. The prineTia, xEmr and xPortal
                                        // branches leave it false even when the updater part is
                                        // skipped.
                                        processData.noDownload = true;
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater not Required");
                                    }

                                    // *************************************************************
                                    // xLab Core Program Program
                                    // *************************************************************
                                    xUpdateHelper.controlName.rtbAdd("***Checking of xLab program requires update***");
                                    // The xLab program part has no service, so an update only
                                    // needs the backup below.
                                    if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    xLab Update Required");
                                        xUpdateHelper.controlName.rtbAdd("    Backing up xLab Programs");
                                        // The backup is made straight after the update decision,
                                        // with no service stop before it.
                                        xUpdateHelper.DirectoryCopy(processData.progExtract.dstPath, processData.progExtract.dstPath + "-backup", true, true);
                                    }
                                    else
                                    {
                                        // Marks the program part as not needed and leaves the
                                        // descriptors queued with null destinations.
                                        processData.progDownload.dstPath = null;
                                        processData.progExtract.dstPath = null;
                                        // The script leaves m_ScriptList only when dbType made
                                        // queueItems add it.
                                        if (!String.IsNullOrEmpty(processData.updateScript.dbType))
                                            m_ScriptList.Remove(processData.updateScript);
                                        xUpdateHelper.controlName.rtbAdd("xLab Update Not Required");
                                    }
                                }
                                break;
                            }
                        // ****************************************************************************
                        // xLab Extensions->xLabRevisions
                        // ****************************************************************************
                        case "revisions":
                            {
                                // xLab Updater
                                osVer = GetVersionPath(fBeta, "xLab");
                                // revisions has no existence or running-process check, so its
                                // items are always queued once the element is read.
                                xProcess processData = new xProcess();
                                // A revisions element nested inside the xLab element is reached
                                // after xLab's own case, because Descendants yields elements in
                                // document order.
                                xmlProcess(l1, processData);
                                // The updater descriptors are queued with their paths as
                                // xmlProcess built them; this case never checks or clears them.
                                queueItems(processData);
                                xUpdateHelper.controlName.rtbAdd("***Checking of xLab Revisions requires update***");
                                // Only the program descriptors are checked here.
                                if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                {
                                    xUpdateHelper.controlName.rtbAdd("    xLab Revisions Required");
                                }
                                else
                                {
                                    // Clearing both program paths marks revisions as not needed
                                    // while its script, if queued, stays in m_ScriptList.
                                    processData.progDownload.dstPath = null;
                                    processData.progExtract.dstPath = null;
                                    xUpdateHelper.controlName.rtbAdd("xLab Revisions Not Required");
                                }
                                break;
                            }
                        // ****************************************************************************
                        // xLab Extensions->Help
                        // ****************************************************************************
                        case "help":
                            {
                                // Shares xLab's subfolder choice, so help files come from the same
                                // remote folder as xLab.
                                osVer = GetVersionPath(fBeta, "xLab");
                                xProcess processData = new xProcess();
                                // Builds the descriptors from this element's own update and progs
                                // children.
                                xmlProcess(l1, processData);
                                // Queued with no existence or process check, as for revisions.
                                queueItems(processData);
                                xUpdateHelper.controlName.rtbAdd("***Checking of xLab Help requires update***");
                                // Only the program part is checked; the updater entries keep their
                                // paths.
                                if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                {
                                    xUpdateHelper.controlName.rtbAdd("    xLab Help Required");
                                }
                                else
                                {
                                    // A current help package has its program destinations cleared;
                                    // nothing is removed from the script list.
                                    processData.progDownload.dstPath = null;
                                    processData.progExtract.dstPath = null;
                                    xUpdateHelper.controlName.rtbAdd("xLab Help Not Required");
                                }
                                break;
                            }
                        // ****************************************************************************
                        // xLab Extensions->Reports
                        // ****************************************************************************
                        case "reports":
                            {
                                // xLab Updater
                                osVer = GetVersionPath(fBeta, "xLab");
                                // Uses xLab's subfolder, as revisions and help do.
                                xProcess processData = new xProcess();
                                // Builds the descriptors from this element's own update and progs
                                // children.
                                xmlProcess(l1, processData);
                                // Always queued, with no existence or process check.
                                queueItems(processData);
                                xUpdateHelper.controlName.rtbAdd("***Checking of xLab Reports requires update***");
                                // Only the program part is checked; the updater entries keep their
                                // paths.
                                if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                {
                                    xUpdateHelper.controlName.rtbAdd("    xLab Reports Required");
                                }
                                else
                                {
                                    // A current reports package keeps its queued entries but with
                                    // null program destinations.
                                    processData.progDownload.dstPath = null;
                                    processData.progExtract.dstPath = null;
                                    xUpdateHelper.controlName.rtbAdd("xLab Reports Not Required");
                                }
                                break;
                            }
                        // ****************************************************************************
                        // DataServer - GXDLMS & DLMS protocol IEC/ANSI C12.19/18 meter communication
                        // ****************************************************************************
                        case "dataserver":
                            {
                                // Selects the subfolder from the xDataServer Version.ini and the
                                // beta flag.
                                osVer = GetVersionPath(fBeta, "xDataServer");
                                xProcess processData = new xProcess();
                                xmlProcess(l1, processData);

                                // This will determine if we have to do a Queing
                                xUpdateHelper.controlName.rtbAdd("Checking if DataServer exists");
                                // The element is skipped entirely when the executable is not under
                                // the program extract path.
                                if (xUpdateHelper.ApplicationExists(processData.progExtract.dstPath, "DataServer.exe"))
                                {
                                    // xDataServer Updater
                                    xUpdateHelper.controlName.rtbAdd("***Checking if DataServer Update is required***");
                                    // There is no running-process check for this product; the
                                    // service stop below is its only guard.
                                    queueItems(processData);
                                    // Only the updater descriptors and noDownload depend on this
                                    // result.
                                    if (xUpdateHelper.UpdateRequired(processData.updateDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater Required");
                                    }
                                    else
                                    {
                                        processData.updateDownload.dstPath = null;
                                        processData.updateExtract.dstPath = null;
                                        // Set only when the updater part is current; the flag
                                        // defaults to false.
                                        processData.noDownload = true;
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater not Required");
                                    }

                                    // *************************************************************
                                    // xDataServer Core Program Program
                                    // *************************************************************
                                    xUpdateHelper.controlName.rtbAdd("***Checking of xDataServer Engine program requires update***");
                                    // A needed program update stops the service, confirms it
                                    // stopped and backs up the folder.
                                    if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("   xDataServer Update Required");
                                        xUpdateHelper.controlName.rtbAdd("   Stopping xDataServer Service");

                                        // Stop the current service.
                                        try
                                        {
                                            // There is no empty-name check here, so serviceName is
                                            // passed as configured; a failure is rethrown with the
                                            // configured description.
                                            ServiceInstaller.StopService(processData.updateScript.serviceName);
                                        }
                                        catch
                                        {
                                            throw new Exception("Cannot Stop the Service " + processData.updateScript.serviceDesctiption);
                                        }

                                        // The status is read back to confirm the stop; anything
                                        // but stopped ends the run with false.
                                        ServiceState ss = ServiceInstaller.GetServiceStatus(processData.updateScript.serviceName);
                                        if (ss != ServiceState.eStopped)
                                        {
                                            xUpdateHelper.controlName.rtbAdd("** ERROR ** Could not stop xDataServer service", true);
                                            xUpdateHelper.controlName.rtbAdd("   CANNOT UPDATE WITH XDATASERVER RUNNING,", true);
                                            xUpdateHelper.controlName.rtbAdd("   Close the Updater and manually stop the xDataServer Service", true);
                                            return false;
                                        }

                                        xUpdateHelper.controlName.rtbAdd("    xDataServer Service Stopped");
                                        xUpdateHelper.controlName.rtbAdd("    Backing up xDataServer Programs");
                                        // Runs only after the service is confirmed stopped.
                                        xUpdateHelper.DirectoryCopy(processData.progExtract.dstPath, processData.progExtract.dstPath + "-backup", true, true);
                                    }
                                    else
                                    {
                                        // This branch never removes the script from m_ScriptList.
                                        processData.progDownload.dstPath = null;
                                        processData.progExtract.dstPath = null;
                                        xUpdateHelper.controlName.rtbAdd("xDataServer Update Not Required");
                                    }
                                }
                                break;
                            }
                        // ****************************************************************************
                        // Server - xDataserver web service interface
                        // ****************************************************************************
                        case "QueryServer":
                            {
                                // QueryServer always uses the Version20 folders, with no
                                // Version.ini check.
                                if (fBeta)
                                    osVer = "Version20/Beta";
                                else
                                    osVer = "Version20/Release";
                                // xmlProcess picks up the Version20 subfolder set just above.
                                xProcess processData = new xProcess();
                                xmlProcess(l1, processData);

                                // This will determine if we have to do a Queing
                                xUpdateHelper.controlName.rtbAdd("Checking if QueryServer exists");
                                // Skipped entirely when QueryServer's executable is not found
                                // under the program extract path.
                                if (xUpdateHelper.ApplicationExists(processData.progExtract.dstPath, "QueryServer.exe"))
                                {
                                    // QueryServer Updater
                                    xUpdateHelper.controlName.rtbAdd("***Checking if QueryServer Update is required***");
                                    // As with dataserver, there is no running-process check before
                                    // queuing.
                                    queueItems(processData);
                                    // Only the updater descriptors and noDownload depend on this
                                    // result.
                                    if (xUpdateHelper.UpdateRequired(processData.updateDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater Required");
                                    }
                                    else
                                    {
                                        processData.updateDownload.dstPath = null;
                                        processData.updateExtract.dstPath = null;
                                        // Marks that the updater download is not needed; set only
                                        // in this, the xLab and the dataserver branches.
                                        processData.noDownload = true;
                                        xUpdateHelper.controlName.rtbAdd("    Update to Updater not Required");
                                    }

                                    // *************************************************************
                                    // QueryServer Core Program
                                    // *************************************************************
                                    xUpdateHelper.controlName.rtbAdd("***Checking of QueryServer Engine program requires update***");
                                    // Only this check leads to the service stop and the backup.
                                    if (xUpdateHelper.UpdateRequired(processData.progDownload))
                                    {
                                        xUpdateHelper.controlName.rtbAdd("   QueryServer Update Required");
                                        xUpdateHelper.controlName.rtbAdd("   Stopping QueryServer Service");

                                        // Stop the current service.
                                        try
                                        {
                                            // serviceName is used as configured, without the
                                            // empty-name guard the xEmr and xPortal cases have.
                                            ServiceInstaller.StopService(processData.updateScript.serviceName);
                                        }
                                        catch
                                        {
                                            throw new Exception("Cannot Stop the Service " + processData.updateScript.serviceDesctiption);
                                        }

                                        // The read-back status must be stopped, or the run ends
                                        // with false.
                                        ServiceState ss = ServiceInstaller.GetServiceStatus(processData.updateScript.serviceName);
                                        if (ss != ServiceState.eStopped)
                                        {
                                            xUpdateHelper.controlName.rtbAdd("** ERROR ** Could not stop QueryServer service", true);
                                            xUpdateHelper.controlName.rtbAdd("   CANNOT UPDATE WITH QueryServer RUNNING,", true);
                                            xUpdateHelper.controlName.rtbAdd("   Close the Updater and manually stop the QueryServer Service", true);
                                            return false;
                                        }

                                        xUpdateHelper.controlName.rtbAdd("    QueryServer Service Stopped");
                                        xUpdateHelper.controlName.rtbAdd("    Backing up QueryServer Programs");
                                        // Runs only after the service is confirmed stopped.
                                        xUpdateHelper.DirectoryCopy(processData.progExtract.dstPath, processData.progExtract.dstPath + "-backup", true, true);
                                    }
                                    else
                                    {
                                        // Program destinations are cleared, and any queued script
                                        // is left in place.
                                        processData.progDownload.dstPath = null;
                                        processData.progExtract.dstPath = null;
                                        xUpdateHelper.controlName.rtbAdd("QueryServer Update Not Required");
                                    }
                                }
                                break;
                            }
                        // Any other element name, including the update and progs children, is
                        // passed over.
                        default:
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                // The rethrown exception keeps only the message text; its original type, inner
                // exception and stack trace are not carried over.
                throw new Exception(ex.Message);
            }
            // Reached only when every element was processed without an abort or exception; the
            // lists then hold the queued work.
            return true;
        }

        /// <summary>
        /// Groups the five descriptors xmlProcess builds for one product element, so queueItems and
        /// Initialize can work on them together.
        /// </summary>
        private class xProcess
        {
            /// <summary>
            /// The updater package's remote location, file name and local download folder, built
            /// from the update child.
            /// </summary>
            public xUpdateDownload updateDownload;
            public xUpdateExtract updateExtract;
            /// <summary>
            /// Database and service settings from the update child; its serviceName drives the
            /// service stop and dbType decides whether it is queued.
            /// </summary>
            public xUpdateScript updateScript;
            /// <summary>
            /// The program package's download descriptor, built from the progs child.
            /// </summary>
            public xUpdateDownload progDownload;
            /// <summary>
            /// Its dstPath is the installed program folder that ApplicationExists checks and
            /// DirectoryCopy backs up.
            /// </summary>
            public xUpdateExtract progExtract;
            /// <summary>
            /// Defaults to false and is set to true only by the xLab, dataserver and QueryServer
            /// cases when the updater part is current.
            /// </summary>
            public bool noDownload;
        }

        /// <summary>
        /// Adds one element's descriptors to the static lists in a fixed order: updater download
        /// and extract, the script if it has a dbType, then program download and extract.
        /// </summary>
        private static void queueItems(xProcess processData)
        {
            xUpdateHelper.controlName.rtbAdd("     Queuing " + processData.updateDownload.dstPath + "\\" + processData.updateDownload.fileName);
            // Both downloads of an element are added even if a later check clears their paths, so
            // every queued element always contributes two download entries.
            m_DownloadList.Add(processData.updateDownload);
            xUpdateHelper.controlName.rtbAdd("     Queuing " + processData.updateExtract.dstPath + "\\" + processData.updateExtract.fileName);
            m_ExtractList.Add(processData.updateExtract);
            xUpdateHelper.controlName.rtbAdd("     Queuing " + processData.updateScript.scriptPath);
            // An empty or missing dbType leaves the script out, which is why removals elsewhere
            // test the same condition.
            if (!String.IsNullOrEmpty(processData.updateScript.dbType))
            {
                m_ScriptList.Add(processData.updateScript);
            }
            xUpdateHelper.controlName.rtbAdd("     Queuing " + processData.progDownload.dstPath + "\\" + processData.progDownload.fileName);
            // The program download follows the updater download, so the pair stays adjacent within
            // each element's entries.
            m_DownloadList.Add(processData.progDownload);
            xUpdateHelper.controlName.rtbAdd("     Queuing " + processData.progExtract.dstPath + "//" + processData.progExtract.fileName);
            // The program extract follows the updater extract, matching the order of the download
            // entries.
            m_ExtractList.Add(processData.progExtract);


        }

        /// <summary>
        /// Reads a whole file and returns it decoded as ASCII text.
        /// </summary>
        private static string readxml(string file)
        {
            FileStream fs = null;
            BinaryReader br = null;
            byte[] data = null;
            try
            {
                fs = File.Open(file, FileMode.Open, FileAccess.Read);
                br = new BinaryReader(fs);
                // The buffer is sized to the full file length so the file is read in one call.
                data = new byte[fs.Length];
                // A single Read may return fewer bytes than requested; a short count is treated as
                // a corrupted file.
                if (br.Read(data, 0, data.Length) != fs.Length)
                {
                    throw new Exception("Corrupted key file detected, aborting. (1)");
                }
                // ASCII decoding turns every byte above 127 into a question mark, so the text is
                // only exact for plain ASCII files.
                return System.Text.Encoding.ASCII.GetString(data);
            }
            catch
            {
                // Every failure, including the short-read exception above, is replaced with a
                // message saying the file was not found.
                throw new Exception(file + " Not Found");
            }
            finally
            {
                // The stream and the reader are closed in the finally block whether reading
                // succeeded or failed.
                if (fs != null) { fs.Close(); }
                if (br != null) { br.Close(); }
            }
        }

        /// <summary>
        /// Shared by every call to xmlProcess to build both ftpPath values, so it must be set
        /// before xmlProcess runs for an element. Each product case sets it first: prineTia, xEmr
        /// and xPortal to the default, xLab and its revisions, help and reports to xLab's folder,
        /// dataserver and QueryServer to their own.
        /// </summary>
        private static string osVer;

        /// <summary>
        /// Builds all five descriptors of data_ from the update and progs subtrees of one element,
        /// using the current osVer for both remote paths; every value comes from xUpdate, so a
        /// missing node gives an empty string rather than an error.
        /// </summary>
        private static void xmlProcess(XElement elements_, xProcess data_)
        {
            // Program Files is used only as the base for the program extract destination.
            string basePath = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
            string dataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));
            // Resolves to the same CommonApplicationData folder as dataPath and is used only for
            // the post-run executable path.
            string postExePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData));

            // If ftpPath is "updates" and osVer is "AnyCPU", Path.Combine gives "updates\AnyCPU";
            // a missing ftpPath gives just "AnyCPU".
            data_.updateDownload = new xUpdateDownload
            {
                ftpPath = Path.Combine(xUpdate(elements_, "update", "ftpPath"), osVer),
                fileName = xUpdate(elements_, "update", "fileName"),
                dstPath = Path.Combine(dataPath, xUpdate(elements_, "update", "downloadPath"))
            };
            // srcPath is built from the same downloadPath as the download's dstPath, so extraction
            // reads from the folder the download writes to; with extractPath missing, dstPath is
            // dataPath itself.
            data_.updateExtract = new xUpdateExtract
            {
                srcPath = Path.Combine(dataPath, xUpdate(elements_, "update", "downloadPath")),
                fileName = xUpdate(elements_, "update", "fileName"),
                dstPath = Path.Combine(dataPath, xUpdate(elements_, "update", "extractPath"))
            };

            // A missing serviceName gives an empty string, which the xEmr and xPortal cases take
            // as having no service to stop.
            data_.updateScript = new xUpdateScript
            {
                dbPath = Path.Combine(dataPath, xUpdate(elements_, "update", "dbPath")),
                dbName = xUpdate(elements_, "update", "dbName"),
                scriptPath = Path.Combine(dataPath, xUpdate(elements_, "update", "scriptPath")),
                serviceName = xUpdate(elements_, "update", "serviceName"),
                serviceDesctiption = xUpdate(elements_, "update", "serviceDesc"),
                dbType = xUpdate(elements_, "update", "dbType"),
                PostExe = Path.Combine(postExePath, xUpdate(elements_, "update", "exe"))
            };

            if (elements_.Descendants("progs") == null)
                throw new Exception("Missing <Progs> element from " + elements_.Name);

            // Built like the updater download but from the progs child, with the same osVer
            // subfolder appended.
            data_.progDownload = new xUpdateDownload
            {
                ftpPath = Path.Combine(xUpdate(elements_, "progs", "ftpPath"), osVer),
                fileName = xUpdate(elements_, "progs", "fileName"),
                dstPath = Path.Combine(dataPath, xUpdate(elements_, "progs", "downloadPath"))
            };

            // Unlike the updater extract, the destination is under Program Files; with extractPath
            // "AppDir" it becomes Program Files\AppDir.
            data_.progExtract = new xUpdateExtract
            {
                srcPath = Path.Combine(dataPath, xUpdate(elements_, "progs", "downloadPath")),
                fileName = xUpdate(elements_, "progs", "fileName"),
                dstPath = Path.Combine(basePath, xUpdate(elements_, "progs", "extractPath"))
            };
        }

        /// <summary>
        /// Returns the text of the first node_ element found anywhere under any element named
        /// element inside elements_, or an empty string when either is missing.
        /// </summary>
        private static string xUpdate(XElement elements_, string element, string node_)
        {
            // Descendants matches at any depth, so an element nested inside a child product
            // element is searched as well.
            var vEl = from ele in elements_.Descendants(element)
                      select ele;
            // Count enumerates the whole sequence only to test for a match; an empty result falls
            // through to the empty string.
            if (vEl.Count() > 0)
            {
                // The Descendants extension runs over every matched element in turn, yielding
                // their descendants in document order.
                var vNd = from nd in vEl.Descendants(node_)
                          select nd;
                // The first match in document order wins, so a same-named node earlier in the
                // tree, even one nested deeper, shadows a later one.
                if (vNd.Count() > 0)
                    return vNd.ElementAt(0).Value;
            }
            // An empty result passed to Path.Combine leaves the base path unchanged, which is how
            // missing path nodes fall back to the base folders.
            return string.Empty;
        }

        /// <summary>
        /// Selects the remote subfolder from two things: whether the product has a Version.ini
        /// under CommonApplicationData\TorsaLor\root, and the beta flag. With the file present the
        /// result is "Version20/Beta" or "Version20/Release". Without the file it is "Beta" or
        /// "AnyCPU", which match the defaults Initialize sets.
        /// </summary>
        public static string GetVersionPath(bool fBeta, string root)
        {
            // For root "xLab" the file checked is CommonApplicationData, then the fixed folder
            // named in this line, then xLab, then Version.ini.
            string basePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "TorsaLor", root, "Version.ini");
            // Only the file's existence matters; its contents are never read.
            if (File.Exists(basePath))
            {
                if (fBeta)
                    return "Version20/Beta";
                else
                    return "Version20/Release";
            }

            // Reached when the file is absent; the result then matches the default that Initialize
            // sets from the same beta flag.
            if (fBeta)
                return "Beta";

            return "AnyCPU";
        }


    }
}
