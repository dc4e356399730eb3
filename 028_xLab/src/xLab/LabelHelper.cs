using System.Linq;
using prineTia.Framework;
using xLab.Common;
using xLab.Labels;
using xLabShared;

namespace xLab
{
    /// <summary>
    /// Prints the label of a container (a cup of the xLabShared records) with a label script:
    /// xLab.Labels renders the script into ZPL and sends it to the label printer.
    /// </summary>
    public class LabelHelper
    {
        public enum LabelState { Normal, reprintNo, Printer, SAVELABEL }

        public LabelHelper(LabelState state_)
        {
        }

        /// <summary>Prints one label; the error text, empty when it was sent.</summary>
        public string PrintLabel(Cup cup_, xLabelPrinter printer_, string script_)
        {
            CupDto cup = CupModel.FromId(cup_.cup_idx.Get(), false);
            var labels = new xLab.Labels.Labels(PatientModel.Read(cup.cup_sid, ePatientRead.SampleId, eModelFlags.All));
            vFunctionArgs res;
            string zpl = labels.CreateZplLabel(eLabelCreateType.Creation, new LabelsToPrint
            {
                oInstrument = InstrumentModel.ReadInstrument(cup.cup_instrument),
                oContainer = ContainerLabelModel.FromCupIdx(cup.cup_idx),
                oLabelScript = new LabelScriptDto { lbl_script = script_ },
                oTestlist = cup.ctlist.Select(ct => TestModel.FromTid(ct.ct_tsid)?.ts_code).ToList()
            }, out res);
            return labels.PrintLabel(LabelPrinterModel.Persistent.Find(p => p.lpd_id == printer_.lpd_id.Get()), zpl);
        }
    }
}
