/*
 * Maps a host to a medication (hxm_medid) and the code the host uses for it; rows are collected in
 * HostDto.x_medications.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class hxMedicationDto
    {
        #region Medication Line Host=_objtype_ type=med _objtype_=x_medications

        public int? hxm_idx { get; set; } = null;

        public int? hxm_host { get; set; } = null;

        public int? hxm_medid { get; set; } = null;

        public string hxm_icode { get; set; } = string.Empty;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }


}
