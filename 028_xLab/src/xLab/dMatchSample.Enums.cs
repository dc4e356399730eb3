/*
 * Declares two nested enums on the dMatchSample form: a patient match status and an ICD validation
 * state.
 */
using System.Windows.Forms;

using xLabShared;

namespace xLab
{
    public partial class dMatchSample : Form
    {
        public enum patientMatchStatus
        {
            None,
            New,
            Existing
        }

        enum icdValidating
        {
            None,
            Valid,
            Failed
        }
    }
}
