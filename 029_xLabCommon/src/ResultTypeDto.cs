/*
 * Defines the string codes for result types and the DTO that carries one result type row. It also
 * defines four shared sentinel entries (select, new, default, none), whose ids and codes come from
 * eBsAdditions through BSModel.FromType.
 */
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
	/// <summary>
	/// String constants for the result type codes; as const fields, their values are copied into
	/// calling code at compile time.
	/// </summary>
	public class eResultType
	{
		public const string Numeric = "N";
		public const string Alpha = "A";
		public const string Calculated = "C";
		public const string Text = "T";
		public const string Pdf = "P";
		public const string Tiff = "IT";
		public const string Jpg = "IJ";
		public const string Bmp = "IB";
		public const string Dicom = "M";
		public const string Drug = "D";
		public const string Threshhold = "TH";
		public const string NoResult = "NR";
		public const string Gene = "G";
		public const string Link = "L";
	}
	public class ResultTypeDto
	{
		private int? rtsId = null; public int? rts_id { get => rtsId; set => rtsId = value; }
		public string rts_code { get; set; } = string.Empty;
		public string rts_name { get; set; } = string.Empty;
		public bool rts_enabled { get; set; } = false;

		/// <summary>
		/// Shared sentinel entries for lists and combo boxes. Each field holds one instance and is
		/// not readonly, so a change to any of its properties is seen by every user.
		/// </summary>
		public static ResultTypeDto Select = new ResultTypeDto() { rts_id = (int)eBsAdditions.Select, rts_code = BSModel.FromType(eBsAdditions.Select), rts_name = "Select Result Type" };
		public static ResultTypeDto New = new ResultTypeDto() { rts_id = (int)eBsAdditions.New, rts_code = BSModel.FromType(eBsAdditions.New), rts_name = "New Result Type" };
		public static ResultTypeDto Default = new ResultTypeDto() { rts_id = (int)eBsAdditions.Default, rts_code = BSModel.FromType(eBsAdditions.Default), rts_name = "Default Result Type" };
		public static ResultTypeDto None = new ResultTypeDto() { rts_id = (int)eBsAdditions.None, rts_code = BSModel.FromType(eBsAdditions.None), rts_name = "" };
	}
}
