/*
 * Nested private class holding a nullable cridx and a testlist string that starts empty rather
 * than null.
 */
using System.Windows.Forms;
using CommonLib;
using MySqlClient;
using C1.Win.C1FlexGrid;
using prineTia.Framework;
using xLab.Common;

namespace xLab
{
    public partial class cTestBased : UserControl,IControlInit
    {
        private class TestsForCr
        {
            public int? cridx { get; set; }
            public string testlist { get; set; } = string.Empty;
        }
    }
}
