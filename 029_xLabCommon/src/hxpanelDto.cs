/*
 * Maps a host to a panel (hxp_pid) and the host's code for it, with hxp_order giving position;
 * rows are collected in HostDto.x_panel.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class HxPanelDto
    {
        #region Panel Line Host=_objtype_ type=Panel _objtype_=x_panel

        public int? hxp_host { get; set; } = null;

        public int? hxp_pid { get; set; } = null;

        public string hxp_code { get; set; } = string.Empty;

        public int? hxp_order { get; set; } = null;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
