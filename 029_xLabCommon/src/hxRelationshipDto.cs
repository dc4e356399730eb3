/*
 * Maps a host to a relationship entry (hxrel_relid) and the host's code for it; rows are collected
 * in HostDto.x_relationship.
 */
namespace xLab.Common
{
    using prineTia.Framework;
    using xLab.Common;
    using xLab.Enums;

    public class HxRelationshipDto
    {
        #region Relationship Line Host=_objtype_ type=Relationship _objtype_=x_relationship

        public int? hxrel_host { get; set; } = null;

        public int? hxrel_relid { get; set; } = null;

        public string hxrel_code { get; set; } = string.Empty;
        #endregion
        [SkipAttribute(true)]
        public eStatus Status { get; set; } = eStatus.Unknown;
    }
}
