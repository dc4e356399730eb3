using System.Windows.Forms;

namespace xLab
{
    /// <summary>
    /// The dialog the order entry's menu opens to import patient demographics of FileType (the
    /// "LabPak" export). The import is not in the source and no LabPak patient layout is known,
    /// so the dialog only shows itself; success stays false and the caller reports the problem.
    /// </summary>
    public class dImportPatients : Form
    {
        public string FileType { get; set; }
        public bool success { get; set; }

        public dImportPatients()
        {
            this.ClientSize = new System.Drawing.Size(360, 120);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "dImportPatients";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Import Patients";
        }
    }
}
