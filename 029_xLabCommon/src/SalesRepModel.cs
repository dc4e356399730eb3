/*
 * Holds data classes for sales reps: the rep DTO with address, contact and status fields, a link
 * row joining a rep to a location, and a comparer that treats reps as equal when their idx
 * matches. Each rep carries its own change status and its lists of location links and locations.
 * Shared sentinel reps with facility -1 stand for list entries such as all, select or new.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;
using xWidgets;
using xLab.Common;

namespace xLab.Common
{
	public class SalesRepDto
	{
		private int? repId = null; public int? idx { get => repId; set => repId = value; }
		public int? facility { get; set; }
		public string code { get; set; } = string.Empty;
		public string firstname { get; set; } = string.Empty;
		public string middle { get; set; } = string.Empty;
		public string lastname { get; set; } = string.Empty;
		public string name
		{
			// Built as last, first middle; for lastname Doe, firstname Jane and an empty middle,
			// it yields "Doe, Jane " with a trailing space.
			get { return lastname + ", " + firstname + " " + middle; }
		}
		public string addr1 { get; set; } = string.Empty;
		public string addr2 { get; set; } = string.Empty;
		public string city { get; set; } = string.Empty;
		public string state { get; set; } = string.Empty;
		public string zip { get; set; } = string.Empty;
		public string homephone { get; set; } = string.Empty;
		public string cellphone { get; set; } = string.Empty;
		public string faxphone { get; set; } = string.Empty;
		public string email { get; set; } = string.Empty;
		public string emailpassword { get; set; } = string.Empty;
		public bool active { get; set; } = true;
		public DateTime lastmodified { get; set; } = DateTime.MinValue;

		/// <summary>
		/// Reads or writes any public property by name through reflection. propertyName must match
		/// a property of this type exactly, and a value being set must fit that property's type.
		/// </summary>
		[Skip(true)]
		public object this[string propertyName]
		{
			get { return this.GetType().GetProperty(propertyName).GetValue(this, null); }
			set { this.GetType().GetProperty(propertyName).SetValue(this, value, null); }
		}

		/// <summary>
		/// Defaults to NoChange; the loaders in SalesRepModelExtensions set SVRFound for rows read
		/// from the database.
		/// </summary>
		public eStatus Status { get; set; } = eStatus.NoChange;
		public List<RepToLocDto> rep2loc = new List<RepToLocDto>();
		public List<LocationDto> Locations = new List<LocationDto>();

		public static SalesRepDto All = new SalesRepDto() { idx = (int)eBsAdditions.All, code = BSModel.FromType(eBsAdditions.All), lastname = "All Reps", facility = -1 };
		public static SalesRepDto Select = new SalesRepDto() { idx = (int)eBsAdditions.Select, code = BSModel.FromType(eBsAdditions.Select), lastname = "Select Rep", facility = -1 };
		public static SalesRepDto New = new SalesRepDto() { idx = (int)eBsAdditions.New, code = BSModel.FromType(eBsAdditions.New), lastname = "New Rep", facility = -1 };
		public static SalesRepDto Default = new SalesRepDto() { idx = (int)eBsAdditions.Default, code = BSModel.FromType(eBsAdditions.Default), lastname = "Default Rep", facility = -1 };
		public static SalesRepDto None = new SalesRepDto() { idx = (int)eBsAdditions.None, code = BSModel.FromType(eBsAdditions.None), lastname = "", facility = -1 };

	}
	public class RepToLocDto
	{
		private int? xId = null; public int? xidx { get => xId; set => xId = value; }
		private int? repIdx = null; public int? repId { get => repIdx; set => repIdx = value; }
		private int? locIdx = null; public int? locId { get => locIdx; set => locIdx = value; }
		public eStatus Status { get; set; } = eStatus.NoChange;
	}
	/// <summary>
	/// Equality rests on idx alone, so two DTOs with different fields but the same id, or both with
	/// a null id, count as the same rep.
	/// </summary>
	public class SalesRepDtoComparer : IEqualityComparer<SalesRepDto>
	{
		public bool Equals(SalesRepDto x, SalesRepDto y)
		{
			return x.idx == y.idx;
		}
		public int GetHashCode(SalesRepDto obj)
		{
			return obj.idx.GetHashCode();
		}
	}
}
