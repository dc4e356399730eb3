/*
 * Holds an instrument, label script, container label, test names and optional facility together in
 * one object.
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
       /// <summary>
       /// Nullable, so it may be left without a facility value.
       /// </summary>
       public int? facility;
    }
}
