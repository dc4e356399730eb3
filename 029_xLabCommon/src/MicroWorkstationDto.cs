/*
 * Holds the data for a microbiology workstation: its settings, its instrument, and the lists of
 * linked tests and results. Each of the three record types starts with Status New, so a freshly
 * built object counts as unsaved. MicroWorkstationDto also offers static placeholder records for
 * list controls (Select, New, Default, None and All). They are told apart by negative Ids from -1
 * to -5 and by codes from BSModel.FromType.
 */
using System.Collections.Generic;
using xLab.Enums;
using xLab.BsModel;

namespace xLab.Common
{
    public class MicroWorkstationDto
    {
        #region Repeated Properties
        public int? Id { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public int? InstrumentId { get; set; }
        public WorkstationDownloadType DownloadType { get; set; }
        public WorkstationStatus WsStatus { get; set; }
        public int? WsFacility { get; set; }
        public bool Download { get; set; }
        public int? SampleType { get; set; }
        public WorkstationRefBy ReferenceBy { get; set; }
        public string Facility { get; set; }
        #endregion

        // WorkstationsDto
        public eStatus Status { get; set; } = eStatus.New;
        /// <summary>
        /// A separate property from Facility, starting empty instead of null.
        /// </summary>
        public string faclility { get; set; } = string.Empty;
        public System.DateTime lastmodified { get; set; }
        public int? w_labelprinter { get; set; }
        public int? w_labelscript { get; set; }
        public int? w_labelscount { get; set; }

        // WorkstationInstrumentDto
        public InstrumentDto Instrument { get; set; }

        // List of Tests related to the WS
        public List<MicroWorkstationTestsDto> testlist = new List<MicroWorkstationTestsDto>();
        /// <summary>
        /// Both lists start empty, so code that reads them does not need a null check on a new
        /// object.
        /// </summary>
        public List<MicroWorkstationResultsDto> resultList = new List<MicroWorkstationResultsDto>();

        #region AddOn Records
        /// <summary>
        /// Each placeholder is one shared static instance, so a change to any of its properties is
        /// seen by every user. Every placeholder uses WsFacility -1.
        /// </summary>
        public static MicroWorkstationDto Select = new MicroWorkstationDto
        {
            Id = -2,
            Code = BSModel.FromType(eBsAdditions.Select),
            Name = "Select Instrument",
            WsFacility = -1
        };
        public static MicroWorkstationDto New = new MicroWorkstationDto
        {
            Id = -1,
            Code = BSModel.FromType(eBsAdditions.New),
            Name = "New Instrument",
            WsFacility = -1
        };
        public static MicroWorkstationDto Default = new MicroWorkstationDto
        {
            Id = -3,
            Code = BSModel.FromType(eBsAdditions.Default),
            Name = "Default Instrument",

            WsFacility = -1
        };
        public static MicroWorkstationDto None = new MicroWorkstationDto
        {
            Id = -4,
            Code = BSModel.FromType(eBsAdditions.None),
            Name = "",
            WsFacility = -1
        };
        public static MicroWorkstationDto All = new MicroWorkstationDto
        {
            Id = -5,
            Code = BSModel.FromType(eBsAdditions.All),
            Name = "All Instruments",
            WsFacility = -1
        };
        #endregion
    }

    public class MicroWorkstationTestsDto
    {
        public int? WsToTestId { get; set; }
        public int? WsId { get; set; }
        public int? TestId { get; set; }
        public eStatus Status { get; set; }
        public string TestCode { get; set; }
        public string TestName { get; set; }
        /// <summary>
        /// The results for this test, kept apart from the workstation's own resultList.
        /// </summary>
        public List<MicroWorkstationResultsDto> ResultList = new List<MicroWorkstationResultsDto>();

        public MicroWorkstationTestsDto()
        {
            Status = eStatus.New;
        }
    }

    public class MicroWorkstationResultsDto
    {
        public int? Id { get; set; }
        public int? WsId { get; set; }
        public int? ResultId { get; set; }
        public eStatus Status { get; set; }
        public string ResultCode { get; set; }
        public string ResultName { get; set; }

        public MicroWorkstationResultsDto()
        {
            Status = eStatus.New;
        }
    }
}
