/*
 * Holds one string constant, WebPortalLink.Value, and nothing else.
 */
namespace xLab.Common
{
    public class WebPortalLink
    {
        public const string Value = "999999";
    }
}
