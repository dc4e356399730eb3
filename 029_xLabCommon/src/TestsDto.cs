/*
 * Holds one test's column values together with its related results, workstations, container,
 * media, sources and AOE entries. An edit Status is kept alongside them. Defaults keep strings
 * non-null and nullable ids null, so a new instance can be used before any row is loaded. Four
 * shared static instances (Select, New, Default, None) carry fixed negative ids, which sets them
 * apart from tests read from rows.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using prineTia.Connector.ClientSocket;
using prineTia.Connector.ServerSocket;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Common.Models;
using xLab.Enums;

namespace xLab.Common
{
    public class TestsDto
    {
        public int? ts_id { get; set; } = null;
        public string ts_code { get; set; } = string.Empty;
        public string ts_name { get; set; } = string.Empty;
        public int? ts_type { get; set; } = null;
        public decimal? ts_volume { get; set; } = null;
        public int? ts_primarycontainer { get; set; } = null;
        public int? ts_alqcontainer { get; set; } = null;
        public bool ts_confidential { get; set; } = false;
        public string ts_cpt { get; set; } = string.Empty;
        public string ts_billcode { get; set; } = string.Empty;
        public string ts_note { get; set; } = string.Empty;
        public string ts_uid { get; set; } = string.Empty;
        public string ts_loinc { get; set; } = string.Empty;
        public bool ts_noreport { get; set; } = false;
        public bool IsOrderable { get; set; } = false;
        public string cs_notes { get; set; } = string.Empty;
        /// <summary>
        /// The property is not nullable, so DateTime.MinValue marks a date that was never set.
        /// </summary>
        public DateTime ts_lastmodified { get; set; } = DateTime.MinValue;
        public int? SampleTypeId { get; set; } = null;
        public int? ts_group { get; set; } = null;
        public int? ts_frequency { get; set; }
        public bool ts_preliminary { get; set; } = false;
        public string ts_prelimtext { get; set; } = string.Empty;
        public bool ts_DOHreporting { get; set; } = false;

        public string ts_device_ident { get; set; } = string.Empty;
        public bool ts_bloodcoll_required { get; set; } = false;
        /// <summary>
        /// This is the only bool defaulting to true. TestModelExtensions.Init overwrites it from
        /// the ts_supporticd column.
        /// </summary>
        public bool ts_supporticd { get; set; } = true;

        public eStatus Status { get; set; } = default(eStatus);

        public bool TestOnWorklist { get; set; } = false;
        public bool AllResultsOnWorklist { get; set; } = false;
        /// <summary>
        /// These lists are public fields, not properties. They start empty, so callers can add to
        /// them without null checks.
        /// </summary>
        public List<ResultsDto> resultsList = new List<ResultsDto>();
        public List<WorkStation> workstationList = new List<WorkStation>();


        public ContainerDto Container { get; set; } = new ContainerDto();
        public List<TestToMedia> TestMedia = new List<TestToMedia>();
        public List<TestToSource> TestSource = new List<TestToSource>();
        public List<MicroMediaDto> MicroMedias = new List<MicroMediaDto>();
        public List<MicroSourceDto> MicroSources = new List<MicroSourceDto>();
        public List<AoeTestDto> Aoe = new List<AoeTestDto>();

        /// <summary>
        /// These static instances are shared by every caller, so changing a property on one changes
        /// it everywhere. Ids are -2 for Select, -1 for New, -3 for Default and -4 for None.
        /// </summary>
        public static TestsDto Select = new TestsDto { ts_id = -2, ts_code = BSModel.FromType(eBsAdditions.tSelect), ts_name = @"Select Test" };
        public static TestsDto New = new TestsDto { ts_id = -1, ts_code = BSModel.FromType(eBsAdditions.tNew), ts_name = @"New Test" };
        public static TestsDto Default = new TestsDto { ts_id = -3, ts_code = BSModel.FromType(eBsAdditions.tDefault), ts_name = @"Default Test" };
        /// <summary>
        /// None has an empty ts_name, unlike the other three instances.
        /// </summary>
        public static TestsDto None = new TestsDto { ts_id = -4, ts_code = BSModel.FromType(eBsAdditions.tNone), ts_name = @"" };
    }
}
