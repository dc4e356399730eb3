/*
 * Pairs one cached alpha result code with the result id it is linked to, for lookups by code,
 * description or result id in AlphaResultsModel. AlphaResultsModelExtensions.Init builds one per
 * loaded row and copies ResultId from the cross-reference's x_rsid.
 */
using xLab.Enums;

namespace xLab.Common
{
    public class AlphaResultView
    {

        /// <summary>
        /// Copies the scalar fields into a new view, but CrossRef is assigned by reference. The
        /// clone and the source therefore share one AlphaCrossRefDto, and a change to its ids shows
        /// in both.
        /// </summary>
        public AlphaResultView Clone()
        {

            AlphaResultView DtoOut = new AlphaResultView()
            {
                ars_id = this.ars_id,
                ars_code = this.ars_code,
                ars_desc = this.ars_desc,
                ResultId = this.ResultId,
                CrossRef = this.CrossRef,
                Status = this.Status
            };

            return DtoOut;
        }

        public int? ars_id
        {
            get { return _ars_id; }
            set { _ars_id = value; }
        }
        public string ars_code { get; set; } = string.Empty;
        public string ars_desc { get; set; } = string.Empty;
        public int? ResultId
        {
            get { return _ResultId; }
            set { _ResultId = value; }
        }
        /// <summary>
        /// Defaults to an empty cross-reference, so CrossRef is non-null unless a caller sets it to
        /// null.
        /// </summary>
        public AlphaCrossRefDto CrossRef { get; set; } = new AlphaCrossRefDto();
        public eStatus Status { get; set; } = eStatus.New;

        private int? _ars_id = null;
        private int? _ResultId = null;
    }
}
