/*
 * A Form whose constructor only runs InitializeComponent to build the designer-laid menu and grid.
 */
using System.Windows.Forms;

namespace xLab.ScreenControls
{
	public partial class cCodeMapMaintenance : Form
	{
		#region Constructor
		public cCodeMapMaintenance()
		{
			this.InitializeComponent();
		}
		#endregion
	}
}
