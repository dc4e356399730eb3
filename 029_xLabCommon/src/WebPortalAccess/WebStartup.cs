using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;
using xLab.Common.Models;

using xLab.Enums;
using xLab.BsModel;
using xLab.Types;
using prineTia.Framework;

using System.Timers;

namespace xLab.Common.WebPortalAccess
{
    /// <summary>
    /// Startup holder. The constructor and Initialize both overwrite the same static logger, so the
    /// last one called wins.
    /// </summary>
    public class WebStartup
    {
        public WebStartup(Logger log_) => log = log_;

        public static Logger log { get; private set; }

        /// <summary>
        /// Returns false and logs when DatabaseXML cannot be read. Portal calls depend on that
        /// configuration.
        /// </summary>
        public static bool Initialize(Logger log_)
        {
            log = log_;
            if (!DatabaseXML.Read())
            {
                log.Error("Failed to open Web Database");
                return false;
            }

            return true;
        }
    }

    /// <summary>
    /// Queue status strings. Stored as text, so changing a value breaks existing rows.
    /// </summary>
    public class eDsStatus
    {
        public const string eNew = "New";           // queue created
        public const string eBatch = "Batch";       // To be parsed into a batch
        public const string eWaiting = "Waiting";   // Sitting in STS Queue or batch
        public const string eComplete = "Complete"; // sucessfully read and parsed
        public const string eError = "Error";       // an error occurred, check exception.
    }

    /// <summary>
    /// Queue direction strings stored as text.
    /// </summary>
    public class eDsDirection
    {
        public const string eIn = "In";         // Data being read from device  
        public const string eOut = "Out";       // Data being written to device
    }

    /// <summary>
    /// Queue data type strings stored as text.
    /// </summary>
    public class eDsType
    {
        public const string eHostOrder = "HostOrder";
        public const string exPortalOrder = "xPortalOrder"; //xPortal Orders received from Transfer System
        public const string exPortalResult = "xPortalResult"; //xPortal Result sent to Transfer System
        public const string eCompendium = "Compendium";     // up/down load compendium to specific device
        public const string eLicense = "License";           // written to xlab device to allow upgrades.
    }


    // sample composit status must match the sample status
    public class eStatusSampleComposit
    {
        public const string Ordered = "O";  // Sample Ordered
        public const string Collected = "C"; // All tests collected
        public const string Sent = "S";     // Sent to Lab or device see eStatusTestComposit.Send
        public const string Received = "R"; // Received by lab - TestComposit.Received
        public const string Partial = "P";  // Some testcomposits Received
        public const string Deleted = "D";  //This one will hide the sample
        public const string Evaluated = "E"; // Pathologist signed off - TestComposit.Evaluate
    }

    /// <summary>
    /// One-letter order status codes stored in the database. They share letters with the sample
    /// status codes.
    /// </summary>
    public class eStatusOrder
    {
        public const string Ordered = "O";  // Request Came in
        public const string Collected = "C"; // CT or EC or MC To be sent?
        public const string Deleted = "D";  // Load Log to be deleted.
        public const string Sent = "S";     // CT or EC or MC has been sent
        public const string Received = "R"; // Results are in
        public const string Evaluated = "E"; // Pathologist has signed off
    }
}
