/*
 * Maps a host to a race entry (raceid) and the code the host uses for it; rows are collected in
 * HostDto.x_race.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class hxRaceDto
    {
        #region Rac Line Host=_objtype_ type=rac _objtype_=x_race

        public int? idx { get; set; } = null;

        public int? host { get; set; } = null;

        public int? raceid { get; set; } = null;

        public string code { get; set; } = string.Empty;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
