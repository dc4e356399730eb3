using System.Windows.Forms;

namespace xLab
{
    /// <summary>
    /// The dialog the order entry's menu opens to purge samples. Its rules are not in the source,
    /// so it only shows itself.
    /// </summary>
    public class dPurge : Form
    {
        public dPurge()
        {
            this.ClientSize = new System.Drawing.Size(360, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "dPurge";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Purge Samples";
        }
    }
}
