/*
 * Defines the data for an instrument: bit flags for its attributes, the instrument record with
 * device and facility details copied in, and its test and result code mappings. The mappings are
 * held both as typed lists and as DataTables. Static sentinel instruments use negative inst_id
 * values with dev_facility -1.
 */
using System;
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;
using xLab.Enums;
using xLab.BsModel;

namespace xLab.Common
{
	/// <summary>
	/// Each constant is a distinct power of two, so flags are OR'd into inst_attributes and tested
	/// with &amp;. DWN_Mask is 512+1024+2048 and isolates the three DWN_ bits: for attributes
	/// 1024|8 = 1032, 1032 &amp; 3584 gives 1024, DWN_Batch_Auto.
	/// </summary>
	public class InstAttributes
	{
		public const int UNK_SAVEUNMATCHED = 1;
		public const int UNK_SAVEASPATIENT = 2;
		public const int UNK_IGNORE = 4;
		public const int UNK_LOG = 8;
		public const int USEINSTRANGE = 16;
		public const int USEINSTUNITS = 32;
		public const int ALLOWEXTRARESULTS = 64;
		public const int SAVEEXTRARESULTS = 128;
		public const int LOGUNKICODE = 256;
		public const int DWN_Query = 512;
		public const int DWN_Batch_Auto = 1024;
		public const int DWN_Batch_Manual = 2048;
		public const int DWN_Mask = 3584;
		public InstAttributes()
		{
		}
	}
	public class InstrumentDto
	{
		public int? inst_id { get; set; } = null;
		public int? inst_devid { get; set; } = null;
		public int? inst_dl_devid { get; set; } = null;
		public InstrumentType inst_type { get; set; } = InstrumentType.None;
		public WorkstationType inst_wstype { get; set; } = WorkstationType.None;
		public WorkstationRefBy inst_referenceby { get; set; } = WorkstationRefBy.None;
		/// <summary>
		/// Zero means no flag is set; the value is still nullable, so callers must handle null
		/// before masking.
		/// </summary>
		public int? inst_attributes { get; set; } = 0;
		public int? inst_reflab { get; set; } = null;
		public DateTime lastmodified { get; set; } = DateTime.MinValue;
		[Skip(true)] public eStatus Status { get; set; } = eStatus.New;
		/// <summary>
		/// Not instrument columns: InstrumentModelExtensions.Init copies these from the
		/// FacilityModel entry of the instrument's device.
		/// </summary>
		public string FacilityName { get; set; } = string.Empty;
		public string FacilityAddress { get; set; } = string.Empty;
		public string FacilityCity { get; set; } = string.Empty;
		public string FacilityState { get; set; } = string.Empty;
		/// <summary>
		/// Filled from DeviceModel.Persistent by matching inst_devid when the instrument is loaded.
		/// </summary>
		public DeviceDto? Device { get; set; } = null;
		public int? dev_facility { get; set; } = null;
		public string dev_alias { get; set; } = string.Empty;
		public string dev_name { get; set; } = string.Empty;
		/// <summary>
		/// These are public fields, not properties, and the loaders in InstrumentModelExtensions
		/// leave them empty.
		/// </summary>
		public List<ResultEquateDto> ResultEqu = [];
		public List<TestEquateDto> TestEqu = [];
		/// <summary>
		/// The DataTables are named TEquate and Equate and start with no columns.
		/// </summary>
		public DataTable dtTestEquate = new("TEquate");
		public DataTable dtResultEquate = new("Equate");
		public InstrumentDto()
		{
		}
		public static InstrumentDto Select = new() { inst_id = -2, dev_alias = BSModel.FromType(eBsAdditions.Select), dev_name = "Select Instrument", dev_facility = -1 };
		public static InstrumentDto New = new() { inst_id = -1, dev_alias = BSModel.FromType(eBsAdditions.New), dev_name = "New Instrument", dev_facility = -1 };
		public static InstrumentDto Default = new() { inst_id = -3, dev_alias = BSModel.FromType(eBsAdditions.Default), dev_name = "Default Instrument", dev_facility = -1 };
		public static InstrumentDto None = new() { inst_id = -4, dev_alias = BSModel.FromType(eBsAdditions.None), dev_name = "", dev_facility = -1 };
		public static InstrumentDto All = new() { inst_id = -5, dev_alias = BSModel.FromType(eBsAdditions.All), dev_name = "All Instruments", dev_facility = -1 };
	}

	/// <summary>
	/// Links an icode on the instrument given by instid to a tsid entry, together with the TestCode
	/// and TestName strings; resultEquate nests result mappings under this test mapping.
	/// </summary>
	public class TestEquateDto
	{
		public int? teid { get; set; } = null;
		public int? instid { get; set; } = null;
		public string icode { get; set; } = string.Empty;
		public int? type { get; set; } = null;
		public int? tsid { get; set; } = null;
		public int? TestGroup { get; set; } = null;
		public int? sampleTypeIdx { get; set; } = null;
		public bool download { get; set; } = false;
		public eStatus Status { get; set; } = eStatus.New;
		public string TestCode { get; set; } = string.Empty;
		public string TestName { get; set; } = string.Empty;
		public List<ResultEquateDto> resultEquate { get; set; } = [];
		public TestEquateDto()
		{
		}
	}
	/// <summary>
	/// Same shape as TestEquateDto but keyed by rsid, with ResultTypeString kept as text.
	/// </summary>
	public class ResultEquateDto
	{
		public int? reid { get; set; } = null;
		public int? instid { get; set; } = null;
		public string icode { get; set; } = string.Empty;
		public int? type { get; set; } = null;
		public int?	rsid { get; set; } = null;
		public bool download { get; set; } = false;
		public eStatus Status { get; set; } = eStatus.New;
		public string ResultCode { get; set; } = string.Empty;
		public string ResultName { get; set; } = string.Empty;
		public string ResultTypeString { get; set; } = string.Empty;
		public ResultEquateDto()
		{
		}
	}
}
