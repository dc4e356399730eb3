/*
 * Maps eBsAdditions members to display strings through a shared static table that FromType reads
 * using the enum's integer value as the key.
 */
using xLab.Enums;
using System.Collections.Generic;

namespace xLab.BsModel
{
    public class BSModel
    {
        public static Dictionary<int, string> BsAdditions = new Dictionary<int, string>()
        {
           { (int)eBsAdditions.Screen, "Screen" },
           { (int)eBsAdditions.all, "All" },
           { (int)eBsAdditions.blank, "" },
           { (int)eBsAdditions.add, "<New>" },
           { (int)eBsAdditions.select, "<Select>" },
           { (int)eBsAdditions.none, "<Default>" },
            
        };

        public static string FromType(eBsAdditions type_)
        {
            
            // An enum value that is not among the six keys makes the indexer throw
            // KeyNotFoundException.
            return BsAdditions[(int)type_];
        }
    }
}
