/*
 * Holds one ICD code with its description, timestamp and edit state, plus four static sentinel
 * entries with negative idx values meant to sit beside real codes in a choice list. Two entries
 * count as equal when their icd_code values match.
 */
using System;
using xLab.Enums;
using xLab.BsModel;

namespace xLab.Common;

public class IcdDto : IEquatable<IcdDto>
{
	public int? idx { get; set; } = null;
	public string icd_code { get; set; } = string.Empty;
	public string icd_desc { get; set; } = string.Empty;
	public DateTime lastmodified { get; set; } = DateTime.MinValue;
	public eStatus Status { get; set; } = eStatus.New;
	public IcdDto()
	{
	}
	/// <summary>
	/// Ignores the instance it is called on and builds a fresh entry from other_; idx stays null
	/// and Status goes back to New.
	/// </summary>
	public IcdDto Clone(IcdDto other_)
	{
		return new IcdDto
		{
			icd_code = other_.icd_code,
			icd_desc = other_.icd_desc,
			lastmodified = other_.lastmodified,
		};
	}
    public bool Equals(IcdDto? other_)
    {
        if (other_ == null) return false;
        // idx, description and Status play no part, so two rows with the same code are equal.
        return icd_code == other_.icd_code;
    }
	public static IcdDto Select = new() { idx = -2, icd_code = BSModel.FromType(eBsAdditions.Select), icd_desc = "Select icd" };
	public static IcdDto New = new() { idx = -1, icd_code = BSModel.FromType(eBsAdditions.New), icd_desc = "New icd" };
	public static IcdDto Default = new() { idx = -3, icd_code = BSModel.FromType(eBsAdditions.Default), icd_desc = "Default icd" };
	public static IcdDto None = new() { idx = -4, icd_code = BSModel.FromType(eBsAdditions.None), icd_desc = "" };
}
