using System.Windows.Forms;
using CommonLib;
using MySqlClient;
using C1.Win.C1FlexGrid;
using ExcelDataReader;
using prineTia.Framework;
using xLab.Common;
using MsgBoxOneOfMany;

namespace xLab
{
    public partial class cNewTestBased : UserControl,IControlInit
    {
        private class TestsForCr
        {
            /// <summary>
            /// Stays null when no index applies; testlist starts as an empty string, not null.
            /// </summary>
            public int? cridx { get; set; }
            public string testlist { get; set; } = string.Empty;
        }
    }
}
