/*
 * Maps a host to a tech entry (hxt_UID) and the code the host uses for it; rows are collected in
 * HostDto.x_techcode.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class HxTechCodeDto
    {
        #region Tech Code Line Host=_objtype_ type= techcode _objtype_=x_techcode

        public int? hxt_host { get; set; } = null;

        public int? hxt_UID { get; set; } = null;

        public string hxt_code { get; set; } = string.Empty;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
