/*
 * Extends WebPortalUser with a client database name, which starts null, and a Status that starts
 * as New.
 */
using System.IO.Ports;
using Microsoft.Win32.SafeHandles;
using xLab.Enums;
using WebPortal.Types;
namespace xLab.Common.WebPortalAccess
{
    public class WebPortalUserExt : WebPortalUser
    {
       public string ClientDb { get; set; } = null!;

        public eStatus Status { get; set; } = eStatus.New;
    }
}
