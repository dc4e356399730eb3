/*
 * ParamsPmDto carries one row of the params table. The Init extension turns each DataTable row
 * into one of these DTOs, appends it to a PmParmsModel's lDto and marks it Ok.
 */
using prineTia.Framework;
using System;
using static xLab.Common.QSCommonEnv;
using System.Data;
using xLab.Enums;
namespace xLab.Common
{
    public class ParamsPmDto
    {
        public string module { get; set; } = String.Empty;
        public string name { get; set; } = String.Empty; 
        public string value { get; set; } = String.Empty;
        public string description { get; set; } = String.Empty;
        public int? idx { get; set; } = null;
        /// <summary>
        /// Init does not set this field, so rows loaded through it keep null here.
        /// </summary>
        public int? facility { get; set; } = null;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        public xLab.Enums.eStatus Status { get; set; } = eStatus.New;
     }


    public static class PmParmsModelExtensions
    {
        /// <summary>
        /// Appends to lDto without clearing it first, so calling Init twice on one model duplicates
        /// the rows.
        /// </summary>
        public static void Init(this PmParmsModel model_, DataTable dt_)
        {

            foreach (DataRow row in dt_.Rows)
            {

                model_.lDto.Add(new ParamsPmDto()
                {

                    idx = row.ToInt("idx", true),
                    module = row.ToDbString("module"),
                    name = row.ToDbString("name"),
                    value = row.ToDbString("value"),
                    description = row.ToDbString("description"),
                    lastmodified = row.DbToDateTime("lastmodified"),
                    Status = eStatus.Ok
                });
            }

        }

    }
}
