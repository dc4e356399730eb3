/*
 * Holds one host record's columns, with defaults that mean "not set": null ids, None enums, empty
 * strings and a DateTime.MinValue date. HostDto adds per-host code lists and four shared
 * placeholder hosts. HostModelExtensions.Init fills a HostDto from a data row and adds the device
 * lookup. Every list starts empty rather than null, so callers can add to it or loop over it
 * without a check.
 */
using System;
using prineTia.Framework;
using xLab.Common;

namespace xLab.Common
{
    using xLab.Enums;

    public class BaseHostDto
    {
        #region Hostine Host=_objtype_

        #region Host by design
        /// <summary>
        /// Public field with no initializer, so it stays null until assigned; Init never sets it.
        /// </summary>
        public xParamDictionary hostDefaults;
        public int? host_id { get; set; } = null;
        public int? host_devid { get; set; } = null;
        public HostType host_type { get; set; } = HostType.None;
        public int? dev_facility { get; set; } = null;
        public HostDirection host_dir { get; set; } = HostDirection.None;
        public string host_group { get; set; } = string.Empty;
        /// <summary>
        /// Starts at 0 rather than null, so a new host has no attribute bits set; the bit meanings
        /// are listed in HostParametersDto.eHostAttributes.
        /// </summary>
        public int? host_attributes { get; set; } = new int?(0);
        public bool host_auto { get; set; } = false;
        /// <summary>
        /// MinValue marks a date never loaded; Init replaces it with the row's host_dt column.
        /// </summary>
        public DateTime host_dt { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Starts null and Init leaves it null, so readers must check it before use.
        /// </summary>
        public HostParametersDto parms { get; set; } = null;
        public string host_guid { get; set; } = string.Empty;
        public string dev_name { get; set; } = string.Empty;
        public DeviceLocation dev_location { get; set; } = DeviceLocation.None;

        public eStatus Status { get; set; } = eStatus.Unknown;
        #endregion
        #region not in host table
        public DeviceDto device { get; set; } = null;
        /// <summary>
        /// Takes the local time when the object is built; Init overwrites it from the row's
        /// lastmodified column.
        /// </summary>
        public DateTime lastmodified { get; set; } = System.DateTime.Now;
        #endregion
    }
    #endregion

    public class HostDto : BaseHostDto
    {
        #region lists
        /// <summary>
        /// These lists are public fields, not properties, each created empty per instance; rows for
        /// each kind of code go in the matching list.
        /// </summary>
        public System.Collections.Generic.List<HxOrderDto> x_order = new System.Collections.Generic.List<HxOrderDto>();
        public System.Collections.Generic.List<HxPanelDto> x_panel = new System.Collections.Generic.List<HxPanelDto>();
        public System.Collections.Generic.List<hxResultDto> x_result = new System.Collections.Generic.List<hxResultDto>();
        public System.Collections.Generic.List<hxDoctorDto> x_doctor = new System.Collections.Generic.List<hxDoctorDto>();
        public System.Collections.Generic.List<hxLocationDto> x_location = new System.Collections.Generic.List<hxLocationDto>();
        public System.Collections.Generic.List<hxRaceDto> x_race = new System.Collections.Generic.List<hxRaceDto>();
        public System.Collections.Generic.List<HxTechCodeDto> x_techcode = new System.Collections.Generic.List<HxTechCodeDto>();
        public System.Collections.Generic.List<HxRelationshipDto> x_relationship = new System.Collections.Generic.List<HxRelationshipDto>();
        public System.Collections.Generic.List<HostParamDto> host_Params = new System.Collections.Generic.List<HostParamDto>();
        public System.Collections.Generic.List<hxMedicationDto> x_medications = new System.Collections.Generic.List<hxMedicationDto>();
        public System.Collections.Generic.List<hxAoeqDto> x_aoeq = new System.Collections.Generic.List<hxAoeqDto>();
        #endregion
        #region supoort lists (not in host table)
        public System.Collections.Generic.List<HostToLocDto> hostLocList = new System.Collections.Generic.List<HostToLocDto>();
        #endregion

        #region specials
        /// <summary>
        /// host_id tells the placeholders apart: New -1, Select -2, Default -3, None -4, all with
        /// dev_facility -1. They are BaseHostDto rather than HostDto, so they carry no lists. Each
        /// is one static instance shared by every caller, so a property changed on one is seen
        /// everywhere.
        /// </summary>
        public static BaseHostDto Select = new BaseHostDto{ host_id = -2, dev_name = "Select Host", dev_facility = -1};
        public static BaseHostDto New = new BaseHostDto { host_id = -1, dev_name = "New Host", dev_facility = -1 };
        public static BaseHostDto Default = new BaseHostDto { host_id = -3, dev_name = "Default Host", dev_facility = -1 };
        public static BaseHostDto None = new BaseHostDto { host_id = -4, dev_name = "", dev_facility = -1 };
        #endregion
    }
}
