/*
 * Holds one stored interpretive comment: name, script, text, the result id it belongs to (ic_rsid)
 * and its facility. Status drives what InterpCommentModel.InsertOrUpdate does with it.
 */
using System;
using prineTia.Framework;
using xLab.Enums;


namespace xLab.Common
{
	public class InterpCommentDto
    {
			public int? ic_idx { get; set; } = null;
			public string ic_name { get; set; } = string.Empty;
			public string ic_script { get; set; } = string.Empty;
			public string ic_text { get; set; } = string.Empty;
			public int? ic_rsid { get; set; } = null;
			/// <summary>
			/// Defaults to construction time; InsertOrUpdate sets it again just before each insert
			/// or update.
			/// </summary>
			public DateTime lastmodified { get; set; } = DateTime.Now;
			public int? ic_facility { get; set; } = null;

        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// Placeholders use negative ids that database rows do not take and a facility of -1; each
        /// is a single shared mutable instance.
        /// </summary>
        public static InterpCommentDto Select = new InterpCommentDto
        {
            ic_idx = -2,
			ic_name = "Select Comment",
			ic_facility = -1
		};

        public static InterpCommentDto New = new InterpCommentDto 
        {
            ic_idx = -1,
			ic_name = "New Comment",
			ic_facility = -1
		};

        public static InterpCommentDto Default = new InterpCommentDto
        {
            ic_idx = -3,
			ic_name = "Default Comment",
			ic_facility = -1
		};

        public static InterpCommentDto None = new InterpCommentDto
        {
            ic_idx = -4,
			ic_name = "",
			ic_facility = -1
		};
    }
}
