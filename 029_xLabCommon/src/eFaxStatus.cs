/*
 * Holds fixed fax status strings as constants; the spelling is exact, with "new" lowercase and the
 * others capitalised.
 */
namespace xLab.Common
{
    public class eFaxStatus
    {
        #region class properties
        public const string eNew = "new";
        public const string eQueued = "Queued";
        public const string eSent = "Sent";
        public const string eFailed = "Failed";
        public const string eReSend = "Resent";
        public const string eValidation = "Validation";
        #endregion
    }
}
