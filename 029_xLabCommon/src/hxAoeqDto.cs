/*
 * Maps a host to one AOE entry (hxaoe_aoeidx) and the host's code for it; rows are collected in
 * HostDto.x_aoeq.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class hxAoeqDto
    {
        #region AOEQ Line Host=_objtype_ type=aoeq|aoe type=aoe _objtype_=x_aoeq
        public int? hxaoe_host { get; set; } = null;

        public int? hxaoe_aoeidx { get; set; } = null;

        public string hxaoe_code { get; set; } = string.Empty;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
