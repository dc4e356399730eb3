/*
 * Bundles an instrument, label script, container and list of test strings as public fields.
 */
using System.Collections.Generic;
using xLab.Common;

namespace xLab.Labels
{
    public class LabelsToPrint
    {
        public InstrumentDto oInstrument;
        public LabelScriptDto oLabelScript;
        public ContainerLabelDto oContainer;
        public List<string> oTestlist;
    }
}
