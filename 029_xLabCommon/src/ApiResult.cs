/*
 * ApiResult reports success or failure with error text. ApiObj bundles a portal client, report
 * status, id, data row, host and output and report types so they can be passed around together.
 */
using MySqlClient;
using System.Data;
using prineTia.Framework;

namespace xLab.Common
{
    public class ApiResult
    {
        /// <summary>
        /// Starts as false, so a result counts as a failure until code sets it to true.
        /// </summary>
        public bool Success { get; set; } = false;
        public string Error { get; set; }
    }

    public class ApiObj
    {
        public PortalClientDto webClient { get; set; } = null;
        public WebPortalReportStatus status { get; set; } = WebPortalReportStatus.None;
        public int sid { get; set; }
        public DataRow dr { get; set; } = null;
        public HostDto host { get; set; } = null;
        public xLab.Enums.OutType outType { get; set; }
        public RReportType rReportType { get; set; }
    }
}
