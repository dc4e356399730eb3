/*
 * Label lookup result, holding a found flag and the label strings.
 */
using System.Collections.Generic;


namespace WebPortal.Types
{
    public class SampleLabelsResp
    {
        public bool Found { get; set; }

        public List< string > labels { get; set; }
    }
}
