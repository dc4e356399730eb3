using System.Collections.Generic;
using System.Linq;

namespace xLab.Common
{
    /// <summary>
    /// Holds one calculation for a results row, along with the values it still needs before it can
    /// be worked out.
    /// </summary>
    public class CALCRESULTS
    {
        public int rsid;            // Row id from View_Results
        public string calc;         // The object that contains the instructions - DataBaseView.instructions
        public string result;       // The calculated result
        public string error;        // An empty string indicate calculation is complete otherwise a hint to what needs doing or to calculate
        /// <summary>
        /// When error is empty the calculation is complete; otherwise the result is not final yet.
        /// </summary>
        public List<int> neededResults = new List<int>();      // numeric values that need to be obtained or calculated before we can proccess these instructions
                                                        // Will be a list of the value_ids ordered by the compute count (largest to smallest)
                                                        // The Data access can handle the ordering if we just call genValueListObj once
        public bool isCalculated = false;
    }
}
