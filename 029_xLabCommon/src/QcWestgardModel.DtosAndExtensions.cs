/*
 * Holds the data objects used by the Westgard rule code and an extension that fills a
 * QcWestgardModel from a query result. Init reads one QcWestgardDto from each row and marks it
 * EditDB as already stored.
 */
using System;
using System.Data;
using System.Windows.Forms;

using MySqlClient;
using prineTia.Framework;
using xLab.Enums;
using xLab.Common;

namespace xLab.Common
{
    /// <summary>
    /// One qcw_ row. Status starts as New until Init marks it as loaded from the database.
    /// </summary>
    public class QcWestgardDto
    {
        public int? qcw_id { get; set; } = default;
        public int? qcw_wgid { get; set; } = default;
        public int? qcw_instid { get; set; } = default;
        public int? qcw_qcmid { get; set; } = default;
        public System.DateTime lastmodified { get; set; } = DateTime.MinValue;
        public eStatus Status { get; set; } = eStatus.New;
    }


    /// <summary>
    /// A result and its SD as numbers with the run time, the shape used when checking Westgard
    /// rules.
    /// </summary>
    public class WgResultsdto
    {
        public Double qcr_result { get; set; }
        public Double qcr_sd { get; set; }
        public DateTime qcr_dtrun { get; set; }
    

}

     /// <summary>
     /// Pairs a violation code string with its nullable Westgard rule id.
     /// </summary>
     public class WgViolationsDto
    {
                public string strWG { get; set; }
        public Nullable<Int32> wgid { get; set; }
    }

    public static class QcWestgardModelExtensions
    {

        /// <summary> initializes the qcwestgard model with qcwestgard dtos </summary>
        public static void Init(this QcWestgardModel model_, System.Data.DataTable dt_)
        {

            foreach (System.Data.DataRow tRow in dt_.Rows)
            {
                QcWestgardDto dto = new QcWestgardDto();

                dto.qcw_id = tRow.ToInt("qcw_id");
                dto.qcw_wgid = tRow.ToInt("qcw_wgid");
                dto.qcw_instid = tRow.ToInt("qcw_instid");
                dto.qcw_qcmid = tRow.ToInt("qcw_qcmid");
                dto.lastmodified = tRow.DbToDateTime("lastmodified");
                // Rows loaded from the table are marked EditDB, not New, so they count as already
                // stored. The objects are appended to lDto, so calling Init again adds duplicates.
                dto.Status = eStatus.EditDB;

                model_.lDto.Add(dto);
            }

        }//

    }//end class
}//end namespace
