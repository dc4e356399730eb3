using System.Windows.Forms;

namespace xLab
{
    /// <summary>
    /// The dialog the order entry's menu opens to import HL7 files. The import is not in the
    /// source, so it only shows itself.
    /// </summary>
    public class dImportHL7 : Form
    {
        public dImportHL7()
        {
            this.ClientSize = new System.Drawing.Size(360, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "dImportHL7";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import HL7 Files";
        }
    }
}
