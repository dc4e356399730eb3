using System.Windows.Forms;
using Utilities.ExtensionMethods;
using xLab.Shared.Classes;
using xLab.Shared.Modules;

namespace xLab
{
  public partial class MicroWorklist : UserControl
  {
    public MicroWorklist()
    {
      // Builds the grids and tabs; controls stay null until this runs.
      InitializeComponent();
    }
  }
}
