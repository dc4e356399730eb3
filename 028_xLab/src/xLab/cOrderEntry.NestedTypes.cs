using System.Windows.Forms;
using C1.C1Ribbon;
using C1.C1Ribbon.Wizard;
using C1.Win.C1FlexGrid;
using CommonControls;
using CommonLib;
using CommonLib.BaseClasses;
using CommonLib.Controls;
using CommonLib.Debugging;
using CommonLib.ldbUtilities;
using CommonLib.ldbUtilities.DateTime;
using CommonLib.ldbUtilities.Logging;
using CommonLib.ldbUtilities.Xml;
using Evaluant.Calculator;
using numericTextBox;
using xLab.Common;
using xLab.Enums;
using Screen = CommonLib.Screen;

namespace xLab
{
    /// <summary>
    /// order entry user control
    /// </summary>
    public partial class cOrderEntry : UserControl, IControlInit
    {
        /// <summary>
        /// lab order
        /// </summary>
        private class LabOrder
        {
            /// <summary>
            /// Test Id
            /// </summary>
            public int? TestId { get; set; }

            /// <summary>
            /// test code
            /// </summary>
            public string TestCode { get; set; }

            /// <summary>
            /// test name
            /// </summary>
            public string TestName { get; set; }

            /// <summary>
            /// test order
            /// </summary>
            public int? Order { get; set; }

            /// <summary>
            /// Gets or sets the status.
            /// </summary>
            public eStatus Status { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="LabOrder" /> is selected.
            /// </summary>
            public bool Selected { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [test on worklist].
            /// </summary>
            public bool TestOnWorklist { get; set; }

            /// <summary>
            /// Gets or sets a value indicating whether [all results on worklist].
            /// </summary>
            public bool AllResultsOnWorklist { get; set; }
        }

        /// <summary>
        /// visit choice
        /// </summary>
        private class VisitChoice
        {
            /// <summary>
            /// Gets or sets a value indicating whether this <see cref="VisitChoice" /> is select.
            /// </summary>
            public bool Select { get; set; }

            /// <summary>
            /// Gets or sets the visit.
            /// </summary>
            public string Visit { get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the type of the visit.
            /// </summary>
            public string VisitType { get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the admit.
            /// </summary>
            public string Admit { get; set; } = string.Empty;

            /// <summary>
            /// Gets or sets the type of the billing.
            /// </summary>
            public string Billing_Type { get; set; } = string.Empty;
        }

        /// <summary>
        /// order choice state
        /// </summary>
        private enum eOeState
        {
            /// <summary>
            /// not changed
            /// </summary>
            Notchanged = 0,

            /// <summary>
            /// changed
            /// </summary>
            Changed = 1
        }

        /// <summary>
        /// diag code validating stage
        /// </summary>
        private enum icdValidating
        {
            /// <summary>
            /// None
            /// </summary>
            None,

            /// <summary>
            /// Valid
            /// </summary>
            Valid,

            /// <summary>
            /// Failed
            /// </summary>
            Failed
        }
    }
}
