/*
 * Defines the label script record and its placeholder entries. An Init extension turns database
 * rows into Persisted script dtos on a LabelScriptModel.
 */
namespace xLab.Common
{
	using System;
	using System.Data;

	using Enums;
	using MySqlClient;
	using prineTia.Framework;
	using xWidgets;

	public class LabelScriptDto
	{
		private int? _lbl_id = null;
		private int? _lbl_inst = null;
		private int? _lbl_facility = null;
		public int? lbl_id { get{ return _lbl_id;} set{ _lbl_id = value;} }
		public string lbl_name { get; set; } = string.Empty;
		public string lbl_model { get; set; } = string.Empty;
		public int? lbl_inst { get{ return _lbl_inst;} set{ _lbl_inst = value;} }
		public string lbl_script { get; set; } = string.Empty;
		public int? lbl_facility { get{ return _lbl_facility;} set{ _lbl_facility = value;} }
		/// <summary>
		/// Defaults to the moment the dto is constructed; the static placeholders get the time
		/// their type is initialized.
		/// </summary>
		public DateTime lastmodified { get; set; } = DateTime.Now;
		public eStatus Status { get; set; } = eStatus.New;
		public LabelScriptDto(){}
		/// <summary>
		/// Placeholder scripts with negative ids and facility -1. Unlike the printer placeholders,
		/// Default is -3 with a name and None is -4 with an empty name.
		/// </summary>
		public static LabelScriptDto Select = new LabelScriptDto { lbl_id = -2, lbl_name = "Select Label Script", lbl_facility = -1 };
		public static LabelScriptDto New = new LabelScriptDto { lbl_id = -1, lbl_name = "New Label Script", lbl_facility = -1 };
		public static LabelScriptDto Default = new LabelScriptDto { lbl_id = -3, lbl_name = "Default Label Script", lbl_facility = -1 };
		public static LabelScriptDto None = new LabelScriptDto { lbl_id = -4, lbl_name = "", lbl_facility = -1 };
	}
	public static class LabelScriptModelExtensions
	{
		/// <summary>
		/// Appends one Persisted dto per row without clearing lDto, so a second call with the same
		/// table duplicates every script.
		/// </summary>
		public static void Init(this LabelScriptModel model_, DataTable dt_)
		{
			foreach (DataRow dr in dt_.Rows)
			{	
				model_.lDto.Add(new LabelScriptDto{ 
						lbl_id = dr.ToInt("lbl_id")
					,	lbl_name = dr.ToDbString("lbl_name")
					,	lbl_model = dr.ToDbString("lbl_model")
					,	lbl_inst = dr.ToInt("lbl_inst")
					,	lbl_script = dr.ToDbString("lbl_script")
					,	lbl_facility = dr.ToInt("lbl_facility")
					,	lastmodified = dr.DbToDateTime("lastmodified")
					,	Status = eStatus.Persisted 
				});
			}
		}
	}
}
