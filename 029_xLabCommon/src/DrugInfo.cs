/*
 * Bundles a drug's class, metabolites and relationship objects as properties, and defines integer
 * constants that can be combined as bit flags.
 */
using Reporting;

namespace xLab.Common
{
    class DrugInfo
    {
        public DrugClass drugClass{get;set;} 
        public Reporting.Metabolites drugMetabolites{get;set;} 
        public DrugRelationship drugRelationship{get;set;}
    } 

    public class eDrugInfo
    {
        /// <summary>
        /// Each value is a distinct power of two, so flags can be OR-ed and tested independently,
        /// e.g. drugclass | drugrelationship = 1 | 8 = 9.
        /// </summary>
        public const int drugclass = 1;
        public const int drugparent = 2;
        public const int drugmetabolite = 4;
        public const int drugrelationship = 8;
    }

}
