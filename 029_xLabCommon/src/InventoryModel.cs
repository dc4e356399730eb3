/*
 * Holds vendor part-number data in VendorPnDto, with defaults of null idx, vendor -1, empty
 * strings, zero quantities and DateTime.MinValue dates. The three model classes have only empty
 * constructors.
 */
namespace xLab.Common
{
	using Enums;
	using System;

	public class VendorPnDto
	{
		public int? idx { get; set; } = null;
		public int vendor { get; set; } = -1;
		public string item { get; set; } = string.Empty;
		public string vendor_pn { get; set; } = string.Empty;
		public int onorder_quantity { get; set; } = 0;
		public DateTime onorder_date { get; set; } = DateTime.MinValue;
		public DateTime received_Date { get; set; } = DateTime.MinValue;
		public int reqeived_quantity { get; set; } = 0;
	}

	public class InventoryModel
	{
		public InventoryModel() {}
	}

	public class VendorModel
	{
		public VendorModel() {}
	}

	public class VendorPnModel
	{
		public VendorPnModel() {}
	}
}
