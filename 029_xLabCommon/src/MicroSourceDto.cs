/*
 * Defines data objects for a source record and for its links to media, each with an eStatus that
 * starts as New.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.Enums;
using xLab.Types;
using xWidgets;

namespace xLab.Common
{
    public class MicroSourceDto
    {
        public int? src_idx { get; set; } = null;
        public string src_code { get; set; } = string.Empty;
        public string src_name { get; set; } = string.Empty;
        public int? src_type { get; set; }
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public eStatus Status { get; set; } = eStatus.New;
        public List<ScrToMediaDto> srctomedia { get; set; } = new List<ScrToMediaDto>();

        /// <summary>
        /// A single shared placeholder entry with id -2, named Select Source, whose code comes from
        /// BsModel for the SELECT addition. Because it is static, any change to it is seen
        /// everywhere it is used.
        /// </summary>
        public static MicroSourceDto Select = new MicroSourceDto()
            {
                src_idx = -2,
                src_code = BsModel.BSModel.FromType(eBsAdditions.SELECT),
                src_name = "Select Source"
            };
    }

    /// <summary>
    /// Link row that pairs a source id with a media id and has its own idx and status.
    /// </summary>
    public class ScrToMediaDto
    {
        public int? idx { get; set; } = null;
        public int? x_scridx { get; set; }
        public int? x_medidx { get; set; }
        public eStatus Status { get; set; } = eStatus.New;
    }

    

}
