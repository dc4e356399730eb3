/*
 * Holds one key/value setting for a host, linked by param_host; rows of this type are collected in
 * HostDto.host_Params.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class HostParamDto
    {
        #region Host Parameters Line Host=_objtype_ type=Parm _objtype_=host_Params
        public int? idx { get; set; }
        public int? param_host { get; set; }
        public string param_key { get; set; } = string.Empty;

        public string param_Value { get; set; } = string.Empty;

        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
