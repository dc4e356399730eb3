/*
 * Links a host to a location by hostid and locid; these rows are collected in HostDto.hostLocList.
 */
using xLab.Common;

namespace xLab.Common
{
    using xLab.Enums;

    public class HostToLocDto
    {
        #region Host to Loc Line Host=_objtype_ type=HostLocList _objtype_=hostLocList
        public int? idx { get; set; }
        public int? hostid { get; set; }
        public int? locid { get; set; }
        #endregion
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
