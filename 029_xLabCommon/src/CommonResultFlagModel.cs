/*
 * Maps result flag rows from a DataTable into ResultFlagDto objects on a ResultFlagModel's lDto
 * list, each marked Clean. It also offers a copy helper and a shared Select entry for pick lists.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using prineTia.Framework;
using MySqlClient;
using xLab.Enums;

namespace xLab.Common
{
    public class ResultFlagDto
    {
        public int? rfs_id { get; set; } = null;
        public string rfs_code { get; set; } = String.Empty;
        public string rfs_description { get; set; } = String.Empty;
        public string rfs_disp { get; set; } = String.Empty;
        public string rfs_composit { get; set; } = String.Empty;
        public int? facility { get; set; } = null;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        /// <summary>
        /// New until the entry comes from the database; Init marks loaded entries Clean.
        /// </summary>
        public xLab.Enums.eStatus Status { get; set; } = xLab.Enums.eStatus.New;

        public ResultFlagDto() { }

        /// <summary>
        /// Builds a new DTO from the argument's fields and does not read the instance it is called
        /// on, so x.Clone(y) copies y.
        /// </summary>
        public ResultFlagDto Clone(ResultFlagDto other)
        {
            return new ResultFlagDto(){
                rfs_id = other.rfs_id,
                rfs_code = other.rfs_code,
                rfs_description = other.rfs_description,
                rfs_disp = other.rfs_disp,
                rfs_composit = other.rfs_composit,
                lastmodified = other.lastmodified,
                facility = other.facility,
                Status = other.Status
            };
        }

        /// <summary>
        /// One static instance shared by every caller, so changing its fields changes it everywhere
        /// it is used.
        /// </summary>
        public static ResultFlagDto Select = new ResultFlagDto()
        {
            rfs_id = -2,
            rfs_disp = xLab.BsModel.BSModel.FromType(xLab.Enums.eBsAdditions.Select),
            rfs_description = "Select",
            facility = -1
        };
    }

    public static class ResultFlagModelExtensions
    {
        /// <summary>
        /// Appends one Clean DTO per row without clearing lDto first, so calling it twice with the
        /// same table doubles the entries.
        /// </summary>
        public static void Init(this ResultFlagModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                model_.lDto.Add(new ResultFlagDto()
                {
                    rfs_id = dr.ToInt("rfs_id"),
                    rfs_code = dr.ToDbString("rfs_code"),
                    rfs_description = dr.ToDbString("rfs_description"),
                    rfs_disp = dr.ToDbString("rfs_disp"),
                    rfs_composit = dr.ToDbString("rfs_composit"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    facility = dr.ToInt("facility"),
                    Status = Enums.eStatus.Clean
                });
            }
        }
    }
}
