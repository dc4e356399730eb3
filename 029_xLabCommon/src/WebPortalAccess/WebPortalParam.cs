/*
 * Carries one named value with its module name and description, plus a Status that starts as New.
 */
namespace xLab.Common.WebPortalAccess
{
    public class WebPortalParam
    {
        public string module_name { get; set; }
        public string Name { get; set; }
        public string Value { get; set; }
        public string description { get; set; }

        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;
    }
}
