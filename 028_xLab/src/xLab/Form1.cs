/*
 * A form whose whole setup is the InitializeComponent call made on construction.
 */
using System.Windows.Forms;

namespace xLab
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
