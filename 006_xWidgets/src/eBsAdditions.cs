using System.Windows.Forms;

using prineTia;
using prineTia.Framework;
using prineTia.UIControls;

namespace xWidgets
{
    //##################################################################################################################

    /// <summary>
    /// Modes supported as additional row in an UIDataGrid.
    /// </summary>
    public enum eBsAdditions
        {
        /// <summary>
        /// Additional mode to select all summary columns.
        /// </summary>
        Screen = -6,

        /// <summary>
        /// Additional mode to select all columns.
        /// </summary>
        All = -5,

        /// <summary>
        /// Additional mode to select no columns.
        /// </summary>
        None = -4,

        /// <summary>
        /// Mode to set all columns to default.
        /// </summary>
        Default = -3,

        /// <summary>
        /// Additional mode to select all columns with currently selected ones.
        /// </summary>
        Select =-2,

        /// <summary>
        /// Additional mode to create a new record.
        /// </summary>
        New = -1
        }

    //##################################################################################################################
    }
