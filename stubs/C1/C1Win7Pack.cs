// Stand-in for ComponentOne C1Win7Pack (C1.Win.C1Win7Pack.C1TaskbarButton): the taskbar button
// component of a form; a plain component here.
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1Win7Pack
{
    public class C1TaskbarButton : Component
    {
        public C1TaskbarButton(IContainer container) { container?.Add(this); }
        public Form ContainerForm { get; set; }
    }
}
