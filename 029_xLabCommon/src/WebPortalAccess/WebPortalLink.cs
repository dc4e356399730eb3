/*
 * Exposes one fixed string constant, Value.
 */
using System.IO.Ports;
using Microsoft.Win32.SafeHandles;

namespace xLab.Common.WebPortalAccess
{
    public class WebPortalLink
    {
         public const string Value = "999999";
    }
}
