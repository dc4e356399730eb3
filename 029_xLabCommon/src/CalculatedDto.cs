/*
 * Holds one row of the calcustatic table: a nullable result id and a text value, plus a tracking
 * status, with a Clone that copies all three.
 */
using xLab.Enums;


namespace xLab.Common
{
    public class CalculatedDto
    {
        /// <summary>
        /// Every field is either a string, a nullable int or an enum, so the copy shares no mutable
        /// object with the source.
        /// </summary>
        public CalculatedDto Clone()
        {

            CalculatedDto DtoOut = new CalculatedDto()
            {
                calc_calc = this.calc_calc,
                calc_rsid = this.calc_rsid,
                Status = this.Status
            };

            return DtoOut;
        }


        // rsid -> primary key, foreign key to raw results list

        public int? calc_rsid
        {
            get { return _calc_rsid; }
            set { _calc_rsid = value; }
        }

        private int? _calc_rsid = null;

        public string calc_calc { get; set; } = string.Empty;


        public eStatus Status { get; set; } = eStatus.New;

    }
}
