/*
 * Fills a PrintOrderModel from database rows. Order rows become PrintOrderDto objects, and the
 * facility name, city and state come from FacilityModel.FromId. Test rows attach to the model's
 * current Dto, while result rows are returned as a separate list. Every object it creates is
 * marked Unchanged.
 */
using System.Collections.Generic;
using System.Data;
using prineTia.Framework;

namespace xLab.Common
{
    public static class PrintOrderModelExtensions
    {

        /// <summary>
        /// Each row replaces model_.Dto and is appended to lDto, so after the loop Dto is the last
        /// row's order. For a table with three rows, lDto gains three entries and Dto equals the
        /// third. An empty table leaves both untouched.
        /// </summary>
        public static void Init(this PrintOrderModel model_, DataTable dt_)
        {
            foreach (DataRow dr in dt_.Rows)
            {
                var dtof = FacilityModel.FromId(dr.ToInt("facility", true));
                model_.Dto = new PrintOrderDto()
                {
                    po_id = dr.ToInt("po_id", true),
                    po_name = dr.ToDbString("po_name"),
                    lastmodified = dr.DbToDateTime("lastmodified"),
                    facility = dr.ToInt("facility", true),
                    Status = xLab.Enums.eStatus.Unchanged
                };
                // If the lookup returns null, the three facility text fields keep their
                // empty-string defaults.
                if (dtof != null)
                {
                    model_.Dto.pofname = dtof.fname;
                    model_.Dto.pofcity = dtof.fcity;
                    model_.Dto.pofstate = dtof.fstate;
                }

                model_.lDto.Add(model_.Dto);
            }
        }
        /// <summary>
        /// Single-row form of the table overload; it also returns the new Dto that it stored.
        /// </summary>
        public static PrintOrderDto Init(this PrintOrderModel model_, DataRow dr_)
        {
            var dtof = FacilityModel.FromId(dr_.ToInt("facility", true));
            model_.Dto = new PrintOrderDto()
            {
                po_id = dr_.ToInt("po_id", true),
                po_name = dr_.ToDbString("po_name"),
                lastmodified = dr_.DbToDateTime("lastmodified"),
                facility = dr_.ToInt("facility", true),
                Status = xLab.Enums.eStatus.Unchanged
            };
            if (dtof != null)
            {
                model_.Dto.pofname = dtof.fname;
                model_.Dto.pofcity = dtof.fcity;
                model_.Dto.pofstate = dtof.fstate;
            }
            model_.lDto.Add(model_.Dto);
            return model_.Dto;
        }

        /// <summary>
        /// Adds the test to model_.Dto, so one of the Init overloads must run first; otherwise it
        /// attaches to whatever Dto the model already holds.
        /// </summary>
        public static TestPoDto InitTest(this PrintOrderModel model_, DataRow dr)
        {
            var tdto = new TestPoDto()
            {
                x_idx = dr.ToInt("x_idx", true),
                x_pid = dr.ToInt("x_pid", true),
                x_pts = dr.ToInt("x_pts", true),
                x_ptsorder = dr.ToInt("x_ptsorder", true),
                ts_code = dr.ToDbString("ts_code"),
                ts_name = dr.ToDbString("ts_name"),
                Status = xLab.Enums.eStatus.Unchanged
            };
            model_.Dto.testlist.Add(tdto);
            return tdto;
        }


        /// <summary>
        /// The results are not attached to any test or to the model, so the caller places them.
        /// x_idx comes from the column rpx_idx, not x_idx.
        /// </summary>
        public static List<ResultPoDto> InitResult(this PrintOrderModel model_, DataTable dt_)
        {
            var rdtolist = new List<ResultPoDto>();
            foreach (DataRow dr in dt_.Rows)
            {
                var rdto = new ResultPoDto()
                {
                    x_idx = dr.ToInt("rpx_idx", true),
                    x_poid = dr.ToInt("x_poid", true),
                    x_tspid = dr.ToInt("x_tspid", true),
                    x_rs = dr.ToInt("x_rs", true),
                    x_rsord = dr.ToInt("x_rsord", true),
                    rs_code = dr.ToDbString("rs_code"),
                    rs_name = dr.ToDbString("rs_name"),
                    Status = xLab.Enums.eStatus.Unchanged,
                };
                rdtolist.Add(rdto);
            }
            return rdtolist;
        }

    }
}
