/*
 * Empty user control implementing IControlInit: InitControl does nothing and isDirty always
 * returns false, so it never reports unsaved changes.
 */
using CommonLib;
using System.Windows.Forms;

namespace xLab
{
    public partial class cRunBased : UserControl, IControlInit
    {
        public cRunBased()
        {
            InitializeComponent();
        }
        #region IControlInit Members

        public void InitControl()
        {
        }

        #endregion

        public bool isDirty()
        {
            return false;
        }
    }
}
