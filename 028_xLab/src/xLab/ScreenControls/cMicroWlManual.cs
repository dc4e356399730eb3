/*
 * A blank 1024 by 710 user control built only from designer layout.
 */
using System.Windows.Forms;


using MySqlClient;
using xLabShared;

namespace xLab.ScreenControls {
    public partial class cMicroWlManual : UserControl {
        public cMicroWlManual() {
            InitializeComponent();
        }
    }
}
