/*
 * User control holding a container grid, a details box and Media, Isolates and Smears tabs, all
 * built in InitializeComponent.
 */
using System.Windows.Forms;

namespace xLab
{
  public partial class MicroWorklist : UserControl
  {
    public MicroWorklist()
    {
      // Child control fields stay null until this call creates and lays them out.
      InitializeComponent();
    }
  }
}
