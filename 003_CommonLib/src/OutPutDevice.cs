/*
 * Finds the output device a screen should print to and shows it in a TextBox. initOutPutDevice
 * reads the current client's stored printer alias and looks for a report printer with that alias.
 * selectOutPutDevice instead lets the user choose one through a print dialog. Both return a new
 * OutPutDevice whose fields are filled only when a device was found or chosen. Otherwise its
 * fields keep their defaults, and the TextBox is painted red or left as it was.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using prineTia.Framework;
using xLabShared;

namespace CommonLib
{
    public class OutPutDevice
    {
        public int devid;
        public string name;
        public kvDeviceType type;
    }

    public class OutPutDeviceHelper
    {
        public int devid;
        public string name;
        public kvDeviceType type = kvDeviceType.NONE;
        SysParms sysparms = SysParms.Instance;
        GlobalData globalData = GlobalData.Instance;

        public OutPutDeviceHelper()
        {
        }

        public OutPutDevice initOutPutDevice(TextBox tb)
        {
            OutPutDevice devid = new OutPutDevice();

            xClientHelper clienthelper = new xClientHelper();

            xClient client = clienthelper.readxClient(globalData.xLabGUID);

            xDeviceHelper devhelper = new xDeviceHelper();

            List<xReportPrinter> pDevs = devhelper.readReportPrinterAll(xDeviceHelper.ePrinterLocation.ALL);

            // An empty stored alias and an alias that matches no printer produce the same red "No
            // Output Selected" box and an unfilled result.
            if (string.IsNullOrEmpty(client.xclient_printer.Get()))
            {
                tb.Text = "No Output Selected";
                tb.BackColor = System.Drawing.Color.Red;
                tb.ForeColor = System.Drawing.Color.White;
            }
            else
            {
                // Report printers of every location are searched, and the first one whose device
                // alias equals the client's stored alias is used.
                xReportPrinter pRep = pDevs.Find(delegate (xReportPrinter rp)
                {
                    return rp.device.dev_alias.Get() == client.xclient_printer.Get();
                });

                if (pRep == null)
                {
                    tb.Text = "No Output Selected";
                    tb.BackColor = System.Drawing.Color.Red;
                    tb.ForeColor = System.Drawing.Color.White;
                }
                else
                {
                    tb.Text = pRep.dev_name.Get();
                    tb.BackColor = System.Drawing.Color.White;
                    tb.ForeColor = System.Drawing.Color.Black;
                    // A printer matched from the client's setting is always recorded as a local
                    // printer, whatever kind the dialog could have returned.
                    devid.type = kvDeviceType.LOCAL_PRINTER;
                    devid.name = tb.Text;
                    devid.devid = pRep.rpd_devid.Get().Value;
                }
            }

            return devid;
        }

        public OutPutDevice selectOutPutDevice(TextBox tb, dPrintDialogType type)
        {
            OutPutDevice devid = new OutPutDevice();
            dPrintDialog dlgselect = new dPrintDialog(type);

            dlgselect.ShowDialog();

            // When the dialog reports no selected type, the TextBox keeps its previous text and
            // colours, and the result stays unfilled.
            if (dlgselect.SelectedType != kvDeviceType.NONE)
            {
                tb.Text = dlgselect.SelectedName;
                tb.BackColor = System.Drawing.Color.White;
                tb.ForeColor = System.Drawing.Color.Black;
                devid.devid = dlgselect.SelectedDeviceId;
                devid.type = dlgselect.SelectedType;
                devid.name = dlgselect.SelectedName;



            }
            return devid;
        }
    }
}
