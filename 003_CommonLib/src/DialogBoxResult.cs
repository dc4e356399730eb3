/*
 * Identifies which of three dialog buttons a dialog returned.
 */
using System.Windows.Forms;

namespace CommonLib
{
    enum DialogBoxResult
    {
        Button1,
        Button2,
        Button3
    }
}
