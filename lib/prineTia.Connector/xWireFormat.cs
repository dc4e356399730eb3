using System;
using System.Collections.Generic;
using prineTia.Framework;

namespace prineTia.Global
{
    /// <summary>
    /// The wire format both ends share: a 5-byte header (the kvMessageType byte, then the body
    /// length as a little-endian Int32) followed by the body the message class writes.
    /// </summary>
    public static class xWireFormat
    {
        public const int HeaderSize = 5;

        /// <summary>The message class of each type byte.</summary>
        public static readonly Dictionary<kvMessageType, Func<xWireMessageBase>> MessageTypes = new Dictionary<kvMessageType, Func<xWireMessageBase>>
        {
            { kvMessageType.Login, () => new xwmLogin() },
            { kvMessageType.Status, () => new xwmStatus() },
            { kvMessageType.StatusReport, () => new xwmStatusReport() },
            { kvMessageType.BroadCast, () => new xwmBroadCast() },
            { kvMessageType.Version, () => new xwmVersion() },
            { kvMessageType.Heartbeat, () => new xwmHeartbeat() },
            { kvMessageType.Results, () => new xwmResults() },
            { kvMessageType.Order, () => new xwmOrder() },
            { kvMessageType.OutboundOrder, () => new xwmOutboundOrder() },
            { kvMessageType.Email, () => new xwmEmail() },
            { kvMessageType.PortalResults, () => new xwmPortalResults() },
            { kvMessageType.WebPortalReport, () => new xwmWebPortalReport() },
            { kvMessageType.WebPortalInit, () => new xwmWebPortalInit() },
            { kvMessageType.InfoResponse, () => new xwmInfoResponse() },
        };
    }
}
