/*
 * Describes a QC control material row and a set of fixed placeholder entries. It also fills a
 * QcMaterialModel's list from a table of such rows, naming each row's facility from the facility
 * cache.
 */
using MySqlClient;
using System;
using System.Data;
using prineTia.Framework;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Plain data for one control material, with labels for the QC status codes and placeholder
    /// entries for lists.
    /// </summary>
    public class QcMaterialDto
    {
        /// <summary>
        /// Pairs of status code and label, with the code in column 0 and the label in column 1.
        /// </summary>
        public static string[,] qcStatus = { { "A", "Accept" }, { "O", "Omit" }, { "R", "Reinstate" } };

        public int? qcm_id { get; set; } = null;
        public string qcm_name { get; set; } = string.Empty;       
        public string qcm_lotno { get; set; } = string.Empty;
        public DateTime qcm_dtstart { get; set; } = DateTime.MinValue;
        public DateTime qcm_dtend { get; set; } = DateTime.MinValue;
        public int? facility { get; set; } = null;

        public DateTime lastmodified { get; set; } = DateTime.MinValue;
        /// <summary>
        /// New until set otherwise; rows loaded by Init are marked Active.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;
        public string FacilityName { get; set; } = string.Empty;

        /// <summary>
        /// Placeholder entries use negative ids (-1 to -5) so they can never clash with database
        /// ids.
        /// </summary>
        public static QcMaterialDto Select = new QcMaterialDto()
        {
            qcm_id = -2,
            qcm_name = "Select Control",
            facility = -1,
        };
        public static QcMaterialDto New = new QcMaterialDto()
        {
            qcm_id = -1,
            qcm_name = "New Control",
            facility = -1,
        };
        public static QcMaterialDto Default = new QcMaterialDto()
        {
            qcm_id = -3,
            qcm_name = "Default Control",
            facility = -1,
        };
        /// <summary>
        /// None and All both have an empty name and differ only in id, so tell them apart by
        /// qcm_id.
        /// </summary>
        public static QcMaterialDto None = new QcMaterialDto()
        {
            qcm_id = -4,
            qcm_name = "",
            facility = -1,
        };
        public static QcMaterialDto All = new QcMaterialDto()
        {
            qcm_id = -5,
            qcm_name = "",
            facility = -1,
        };
    }
    public static class QcMaterialModelExtensions
    {
        /// <summary>
        /// Appends one DTO per row to lDto without clearing it, so calling it twice lists every row
        /// twice.
        /// </summary>
        public static void Init(this QcMaterialModel model_, System.Data.DataTable dt_)
        {
            foreach (System.Data.DataRow dr in dt_.Rows)
            {
                // Facility names come from FacilityModel.Persistent, so that cache has to be
                // loaded before this runs or every row shows "Not Defined".
                FacilityDto f = FacilityModel.Persistent.Find(p => p.fid == dr.ToInt("facility", true));
                // Used when no cached facility has the row's facility id.
                string name = "Not Defined";
                if (f != null)
                {
                    name = f.fname;
                }
                // Rows read from the table are marked Active, not New, and carry the facility name
                // for display.
                model_.lDto.Add(new QcMaterialDto
                {
                    qcm_id = dr.ToInt("qcm_id", true),
                    qcm_name = dr.ToDbString("qcm_name"),
                    qcm_lotno = dr.ToDbString("qcm_lotno"),
                    qcm_dtstart = dr.DbToDateTime("qcm_dtstart"),
                    qcm_dtend = dr.DbToDateTime("qcm_dtend"),
                    facility = dr.ToInt("facility", true),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    Status = eStatus.Active,
                    FacilityName = name,
                });
            }
        }
    }
}
