/*
 * Plain data holder for one collected container of a sample: its ids, when and by whom it was
 * collected, its volume and used volume, and an eStatus marker.
 */
using System;

using xLab.Enums;

namespace xLab.Common
{
    #region DTOS
    public class DContainerDto
    {
        public int? cont_idx { get; set; }
        public string cont_id { get; set; }
        public int? cont_sid { get; set; }
        public int? cont_contid { get; set; }
        public DateTime cont_dtcollected { get; set; }
        public bool cont_collected { get; set; }
        public int? cont_bycollected { get; set; }
        public decimal? cont_vol { get; set; }
        public decimal? cont_usedvol { get; set; }
        public eStatus Status { get; set; }
    }
    #endregion
}
