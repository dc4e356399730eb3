/*
 * Repair states for a sample: None (0), then Locked, NotRepaired and Repaired.
 */
using C1.Win.C1FlexGrid;
using MySqlClient;
using System.Windows.Forms;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;

namespace xLab.Common
{
    public enum eRepairSample : int
    {
        None = 0,
        Locked,
        NotRepaired,
        Repaired
    }
}
