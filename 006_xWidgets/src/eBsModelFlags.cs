using System;
using System.Windows.Forms;

using prineTia;
using prineTia.Framework;

namespace xWidgets
    {
    //##################################################################################################################

    /// <summary>
    /// Flag values for behavior changing of search dropdown control.
    /// </summary>
    [Flags]
    public enum eBsModelFlags
        {
        /// <summary>
        /// Nothing to do.
        /// </summary>
        None = 0,

        /// <summary>
        /// Set to allow creating new data records.
        /// </summary>
        New = 1,

        /// <summary>
        /// Set to allow selecting existing data records.
        /// </summary>
        Select = 2,

        /// <summary>
        /// Set to allow setting current selection to default.
        /// </summary>
        Default = 4
        }

    //##################################################################################################################
    }
