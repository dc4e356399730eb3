/*
 * Maps a host to a doctor (hxd_docid) and the code the host uses for them; rows are collected in
 * HostDto.x_doctor.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class hxDoctorDto
    {
        #region Doctor Line Host=_objtype_ type=Zdr _objtype_=x_doctor

        public int? hxd_host { get; set; } = null;

        public int? hxd_docid { get; set; } = null;

        public string hxd_code { get; set; } = string.Empty;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
