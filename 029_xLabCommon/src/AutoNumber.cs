/*
 * Holds the fixed auto-number kind strings, a DTO for one auto-number row, and extension methods
 * that fill such DTOs from a DataTable or a DataRow for AutoNumberModel.
 */
using System.Data;
using MySqlClient;
using xLab.Enums;
using xLab.Types;
using prineTia.Framework;
using System.Drawing.Imaging;
using WebPortal.Types;

namespace xLab.Common
{
    /// <summary>
    /// The kind names are kept as constant strings.
    /// </summary>
    public class AutoNumberType
    {
        public const string Accno = "ACCNO";
        public const string Container = "CONTAINER";
        public const string Cup = "CUP";
        public const string Mrn = "MRN";
        public const string Sequ = "SEQU";
        public const string Unmatched = "UNMATCHED";
        public const string Visit = "VISIT";
    }

    /// <summary>
    /// Counter values are kept as strings, as read from the row. an_wrap defaults to true.
    /// </summary>
    public class AutoNumberDto
    {
        public string an_id { get; set; } = string.Empty;
        public string an_num { get; set; } = string.Empty;
        public string an_max { get; set; } = string.Empty;
        public string an_start { get; set; } = string.Empty;
        public bool an_wrap { get; set; } = true;
    }

    public static class AutoNumberModelExtensions
    {
        /// <summary>
        /// Appends one DTO per row to the model's lDto. Entries already there are kept, so calling
        /// it twice with the same table holds each row twice.
        /// </summary>
        public static void Init(this AutoNumberModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new AutoNumberDto()
                {
                    an_id = dr.ToDbString("an_id"),
                    an_num = dr.ToDbString("an_num"),
                    an_max = dr.ToDbString("an_max"),
                    an_start = dr.ToDbString("an_start"),
                    an_wrap = dr.ToBool("an_wrap")
                });
            }
        }

        /// <summary>
        /// Builds a DTO from one row and returns it without adding it to the model's list.
        /// </summary>
        public static AutoNumberDto Init(this AutoNumberModel model_, DataRow dr)
        {
            return new AutoNumberDto()
            {
                an_id = dr.ToDbString("an_id"),
                an_num = dr.ToDbString("an_num"),
                an_max = dr.ToDbString("an_max"),
                an_start = dr.ToDbString("an_start"),
                an_wrap = dr.ToBool("an_wrap")
            };
        }
    }
}
