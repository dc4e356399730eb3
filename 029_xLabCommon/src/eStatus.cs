/*
 * Groups string constants for status, direction and message type names, and one-letter codes for
 * sample and order states. They are classes of const strings rather than enums, so their values
 * compare directly with string data.
 */
namespace xLab.Common
{
    public class eDsStatus
    {
        public const string eNew = "New";
        public const string eBatch = "Batch";
        public const string eWaiting = "Waiting";
        public const string eComplete = "Complete";
        public const string eError = "Error";
    }
    public class eDsDirection
    {
        public const string eIn = "In";
        public const string eOut = "Out";
    }
    public class eDsType
    {
        public const string eHostOrder = "HostOrder";
        public const string exPortalOrder = "xPortalOrder";
        public const string exPortalResult = "xPortalResult";
        public const string eCompendium = "Compendium";
        public const string eLicense = "License";
    }
    /// <summary>
    /// Uses the same letters as eStatusOrder for the states the two share, plus P for Partial,
    /// which eStatusOrder lacks.
    /// </summary>
    public class eStatusSampleComposit
    {
        public const string Ordered = "O";
        public const string Collected = "C";
        public const string Sent = "S";
        public const string Received = "R";
        public const string Partial = "P";
        public const string Deleted = "D";
        public const string Evaluated = "E";
    }
    public class eStatusOrder
    {
        public const string Ordered = "O";
        public const string Collected = "C";
        public const string Deleted = "D";
        public const string Sent = "S";
        public const string Received = "R";
        public const string Evaluated = "E";
    }
}
