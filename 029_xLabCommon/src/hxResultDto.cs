/*
 * Maps a host to a result (hxr_rsid) and the host's code for it, with hxr_order giving position;
 * rows are collected in HostDto.x_result.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class hxResultDto
    {
        #region Result Line Host=_objtype_ type= panel _objtype_=x_result

        public int? hxr_host { get; set; } = null;

        public int? hxr_rsid { get; set; } = null;

        public string hxr_code { get; set; } = string.Empty;

        public int? hxr_order { get; set; } = null;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
