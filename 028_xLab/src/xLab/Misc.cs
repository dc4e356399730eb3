/*
 * Declares three data holders with no behavior of their own: a start/end DateTime pair, and a
 * code-keyed list of dated double values.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;

namespace xLab
{
    class XDATE
    {
        internal DateTime start;
        internal DateTime end;
        public XDATE()
        {
        }
    }

    class RESLIST
    {
        internal string r_code;
        /// <summary>
        /// Created with the object, so entries can be added right away without a null check.
        /// </summary>
        internal List<RESDATA> datalist = new List<RESDATA>();

        public RESLIST()
        {
        }
    }

    class RESDATA
    {
       internal DateTime resdate;
       internal double value;
       internal string r_code;
       /// <summary>
       /// Starts as an empty string, while r_code stays null until assigned.
       /// </summary>
       internal string r_name = string.Empty;

        public RESDATA()
        {
        }
    }
}
