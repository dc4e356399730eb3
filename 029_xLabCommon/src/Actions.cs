/*
 * Plain data holder that pairs an eActions value with a test id.
 */
using prineTia.Framework;

namespace xLab.Common
{
    public class Actions
    {
        public eActions action { get; set; }
        public int testid { get; set; }
    }

}
