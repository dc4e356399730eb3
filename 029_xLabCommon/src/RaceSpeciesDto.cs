/*
 * Holds one entry made of an id, a code, a description and a RaceType, plus three shared sentinel
 * entries.
 */
using xLab.Enums;
using xLab.BsModel;
using System;

namespace xLab.Common
{
    public class RaceSpeciesDto
    {
        /// <summary>
        /// Select, New and Default are single static instances with ids -2, -1 and -3 and codes
        /// from BSModel.FromType. Their properties are settable, so a change to one is seen by
        /// every user.
        /// </summary>
        public static RaceSpeciesDto Select = new RaceSpeciesDto()
        { sr_idx = -2, sr_code = BSModel.FromType(eBsAdditions.MINUS_TWO), sr_desc = "Select" };
        public static RaceSpeciesDto New = new RaceSpeciesDto()
        { sr_idx = -1, sr_code = BSModel.FromType(eBsAdditions.MINUS_ONE), sr_desc = "New" };
        public static RaceSpeciesDto Default = new RaceSpeciesDto()
        { sr_idx = -3, sr_code = BSModel.FromType(eBsAdditions.MINUS_THREE), sr_desc = "Default" };
        public int? sr_idx
        {
            get;
            set;
        } = null;
        public string sr_code { get; set; } = string.Empty;
        public string sr_desc { get; set; } = string.Empty;
        public RaceType sr_type { get; set; } = RaceType.None;
        /// <summary>
        /// A new instance starts with Status Insert, a null sr_idx and lastmodified set to its
        /// construction time.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.Insert;
        public DateTime lastmodified { get; set; } = DateTime.Now;
    }

}
