/*
 * Holds one row of the xrsars cross-reference table as nullable ids plus a tracking status.
 * AlphaResultsModel.Init fills it from query rows. AlphaResultsModel.InsertOrUpdate writes x_rsid,
 * x_flagid and x_devid and stores the inserted key in x_idx. The lookups in AlphaResultsModel
 * filter the cached list on x_rsid and x_devid.
 */
using xLab.Enums;

namespace xLab.Common
{
    public class AlphaCrossRefDto
    {

        //--------------------------------
        // pk
        //--------------------------------
        public int? x_idx
        {
            get { return _x_idx; }
            set { _x_idx = value; }
        }

        //--------------------------------
        // fk results static
        //--------------------------------
        public int? x_rsid
        {
            get { return _x_rsid; }
            set { _x_rsid = value; }
        }

        //--------------------------------
        // fk qs alpha results static
        //--------------------------------
        public int? x_arsid
        {
            get { return _x_arsid; }
            set { _x_arsid = value; }
        }

        //--------------------------------
        // fk qs flags
        //--------------------------------
        public int? x_flagid
        {
            get { return _x_flagid; }
            set { _x_flagid = value; }
        }

        //--------------------------------
        // fk instruments
        //--------------------------------
        public int? x_devid
        {
            get { return _x_devid; }
            set { _x_devid = value; }
        }

        /// <summary>
        /// Every id starts as null, so a fresh instance matches no lookup that compares against a
        /// non-null id. A lookup called with null does match it, because two null int? values
        /// compare equal.
        /// </summary>
        private int? _x_idx = null;
        private int? _x_rsid = null;
        private int? _x_arsid = null;
        private int? _x_flagid = null;
        private int? _x_devid = null;

        //--------------------------------
        // status
        //--------------------------------
        public eStatus Status { get; set; } = eStatus.New;

    }
}
