/*
 * Maps a host to a test (hxo_tsid) and the host's code for it, with hxo_order giving position;
 * rows are collected in HostDto.x_order.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class HxOrderDto
    {
        #region Order Line Host=_objtype_ type= order _objtype_=x_order

        public int? hxo_host { get; set; } = null;

        public int? hxo_tsid { get; set; } = null;

        public string hxo_code { get; set; } = string.Empty;

        public int? hxo_order { get; set; } = null;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
