/*
 * Plain data holders for a worklist, the tests it runs and the results it shows, with no behavior
 * beyond default values. A WorkstationDto owns its test and result lists, and every object records
 * in Status whether it is New or Existing.
 */
using System;
using System.Collections.Generic;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// A worklist (table workstations) with the tests (xref_wstotest) and results (xwsres) it runs.
    /// </summary>
    public class WorkstationDto
    {
        public int? Id { get; set; } = null;
        public string Code { get; set; } = string.Empty;
        public string Name { get; set; } = string.Empty;
        public int? InstrumentId { get; set; } = null;
        public InstrumentDto Instrument { get; set; } = null;
        public WorkstationDownloadType DownloadType { get; set; }
        public WorkstationStatus WsStatus { get; set; } = WorkstationStatus.None;
        public int? WsFacility { get; set; } = null;
        public string Facility { get; set; } = string.Empty;
        public bool Download { get; set; } = false;
        public int? SampleType { get; set; } = null;
        public WorkstationRefBy ReferenceBy { get; set; }
        public DateTime? lastmodified { get; set; } = null;
        public int? w_labelprinter { get; set; } = null;
        public int? w_labelscript { get; set; } = null;
        public int? w_labelscount { get; set; } = null;
        public bool w_allowaddtests { get; set; } = false;
        public eStatus Status { get; set; } = eStatus.New;
        /// <summary>
        /// testlist and resultList are public fields, not properties, and start as empty lists.
        /// Reflection through GetProperties does not see them.
        /// </summary>
        public List<WorkstationTestsDto> testlist = new List<WorkstationTestsDto>();
        public List<WorkstationResultsDto> resultList = new List<WorkstationResultsDto>();

        /// <summary>
        /// Shared sentinel for a Select Worklist choice, using the same id -2 as the other Select
        /// sentinels. Because it is one static object, any change to it is seen by every user.
        /// </summary>
        public static WorkstationDto Select = new WorkstationDto() { Id = -2, Code = "Select", Name = "Select Worklist" };
    }

    /// <summary>A test a worklist runs (xref_wstotest).</summary>
    public class WorkstationTestsDto
    {
        public int? WsToTestId { get; set; } = null;
        public int? WsId { get; set; }
        /// <summary>
        /// TestId is a plain int, so it defaults to 0 rather than null, unlike the other ids here.
        /// </summary>
        public int TestId { get; set; }
        public string TestCode { get; set; } = string.Empty;
        public string TestName { get; set; } = string.Empty;
        public eStatus Status { get; set; } = eStatus.New;
    }

    /// <summary>A result a worklist shows (xwsres).</summary>
    public class WorkstationResultsDto
    {
        public int? Id { get; set; } = null;
        public int? WsId { get; set; } = null;
        public int? ResultId { get; set; } = null;
        public string ResultCode { get; set; } = string.Empty;
        public string ResultName { get; set; } = string.Empty;
        public eStatus Status { get; set; } = eStatus.New;
    }
}
