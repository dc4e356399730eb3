/*
 * Maps a host to a local location (locid) and the code the host uses for it; rows are collected in
 * HostDto.x_location.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class hxLocationDto
    {
        #region Location Line Host=_objtype_ type=loc _objtype_=x_location

        public int? idx { get; set; } = null;

        public int? host { get; set; } = null;

        public int? locid { get; set; } = null;

        public string code { get; set; } = string.Empty;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
