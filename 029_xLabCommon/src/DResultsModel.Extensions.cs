/*
 * Builds DResultDto entries from result rows, matching each row's r_rsid to a test through
 * TestModel.FromRid and copying that test's rs_code, rs_name and rs_dp onto the entry so they are
 * readable without a second lookup. The two table overloads append to model_.lDto in row order and
 * skip any row whose test does not resolve. The single-row Init returns one entry, or null, and
 * does not touch lDto. InitNoTest marks entries NEW and stops there. Both Init overloads also set
 * a print order when the row has pt_facility, and attach the first stored PDF for MTextPdf results
 * whose r_raw is non-blank. The table Init marks entries NoChange, while the row Init marks them
 * NEW.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.Enums;
using WebPortal.Types;
using xLab.Types;
using Ghostscript.NET;
using C1.C1Pdf;
using Reporting;

namespace xLab.Common
{
    /// <summary>
    /// Plain settable holder: rsid starts null and value starts as an empty string rather than
    /// null, while dob and collected stay DateTime.MinValue until assigned.
    /// </summary>
    public class RangeInfo
    {
        public int? rsid { get; set; } = null;
        public DateTime dob { get; set; }
        public DateTime collected { get; set; }
        public string sex { get; set; }
        public int? species { get; set; }
        public int? race { get; set; }
        public int? facility { get; set; }
        public int? deviceId { get; set; }
        public string value { get; set; } = string.Empty;
    }

    public static class DResultsModelExtensions
    {
        /// <summary>
        /// Appends one NEW entry per resolvable row, with no print order and no PDF lookup, unlike
        /// the table Init. Rows are not deduplicated, so the same r_id appearing twice gives two
        /// entries.
        /// </summary>
        public static void InitNoTest(this DResultsModel model_, DataTable dt_)
        {
            foreach (DataRow r in dt_.Rows)
            {
                // Each row makes its own FromRid call, so a table of n rows makes n lookups even
                // when r_rsid repeats.
                ResultsDto dtoRes = TestModel.FromRid(r.ToInt("r_rsid", true), false);
                if (dtoRes == null)
                {
                    continue;
                }
                // r_type is cast from a nullable int, so a row with a null r_type throws
                // InvalidOperationException here and ends the loop, and rows added before it stay
                // in lDto.
                model_.lDto.Add(new DResultDto
                {
                    r_id = r.ToInt("r_id", true),
                    r_rsid = r.ToInt("r_rsid", true),
                    r_status = r.ToDbString("r_status"),
                    r_resultinfrom = r.ToDbString("r_resultinfrom"),
                    r_resultinby = r.ToInt("r_resultinby", true),
                    r_dtresultin = r.DbToDateTime("r_dtresultin"),
                    r_dtverified = r.DbToDateTime("r_dtverified"),
                    r_verifiedby = r.ToInt("r_verifiedby", true),
                    r_units = r.ToDbString("r_units"),
                    r_refflag = r.ToDbString("r_refflag"),
                    r_range = r.ToDbString("r_range"),
                    r_deltaflag = r.ToDbString("r_deltaflag"),
                    r_deltarange = r.ToDbString("r_deltarange"),
                    r_fltres = r.toFloat("r_fltres"),
                    r_raw = r.ToDbString("r_raw"),
                    r_sid = r.ToInt("r_sid", true),
                    r_ctests = r.ToInt("r_ctests", true),
                    r_comment = r.ToDbString("r_comment"),
                    r_type = (ResultTypes)r.ToInt("r_type", true),
                    r_ancil = r.ToInt("r_ancil", true),
                    r_resultrequired = r.ToBool("r_resultrequired"),
                    r_cutoff = r.ToDecimal("r_cutoff"),
                    r_limit = r.ToDecimal("r_limit"),
                    r_deviceid = r.ToInt("r_deviceid", true),

                    Status = eStatus.NEW,

                    dtoResult = dtoRes,
                    rs_code = dtoRes.rs_code,
                    rs_name = dtoRes.rs_name,
                    rs_dp = dtoRes.rs_dp
                });
            }
        }

        /// <summary>
        /// Maps one row without adding it to model_.lDto, so the caller must add the returned entry
        /// if it should appear in the list.
        /// </summary>
        public static DResultDto Init(this DResultsModel model_, DataRow dr)
        {
            // A row whose r_rsid does not resolve to a test gives null, as the table overloads
            // drop it.
            ResultsDto dtoRes = TestModel.FromRid(dr.ToInt("r_rsid", true), false);
            if (dtoRes == null)
                return null;

            // As in the table overloads, a null r_type makes the enum cast in this initializer
            // throw before anything is returned.
            DResultDto dr_ = new DResultDto
            {
                r_id = dr.ToInt("r_id", true),
                r_rsid = dr.ToInt("r_rsid", true),
                r_status = dr.ToDbString("r_status"),
                r_resultinfrom = dr.ToDbString("r_resultinfrom"),
                r_resultinby = dr.ToInt("r_resultinby", true),
                r_dtresultin = dr.DbToDateTime("r_dtresultin"),
                r_dtverified = dr.DbToDateTime("r_dtverified"),
                r_verifiedby = dr.ToInt("r_verifiedby", true),
                r_units = dr.ToDbString("r_units"),
                r_refflag = dr.ToDbString("r_refflag"),
                r_range = dr.ToDbString("r_range"),
                r_deltaflag = dr.ToDbString("r_deltaflag"),
                r_deltarange = dr.ToDbString("r_deltarange"),
                r_fltres = dr.toFloat("r_fltres"),
                r_raw = dr.ToDbString("r_raw"),
                r_sid = dr.ToInt("r_sid", true),
                r_ctests = dr.ToInt("r_ctests", true),
                r_comment = dr.ToDbString("r_comment"),
                r_type = (ResultTypes)dr.ToInt("r_type", true),
                r_ancil = dr.ToInt("r_ancil", true),
                r_resultrequired = dr.ToBool("r_resultrequired"),
                r_cutoff = dr.ToDecimal("r_cutoff"),
                r_limit = dr.ToDecimal("r_limit"),
                r_deviceid = dr.ToInt("r_deviceid", true),

                Status = eStatus.NEW,

                dtoResult = dtoRes,
                rs_code = dtoRes.rs_code,
                rs_name = dtoRes.rs_name,
                rs_dp = dtoRes.rs_dp
            };


            // The print order is looked up only when the row carries a facility. That facility's
            // SYSDefaultPO parameter supplies sys_int, which is passed to ResultOrder together
            // with the order's o_testid and the result's r_rsid. Without pt_facility, Porder keeps
            // its initial value.
            if (dr.ToInt("pt_facility", true).HasValue)
            {
                dr_.Porder = PrintOrderModel.ResultOrder(SysParamsModel.GetParam(SysParamsModel.SYSDefaultPO, dr.ToInt("pt_facility", true)).sys_int,
                                                         dr.ToInt("o_testid", true),
                                                         dr.ToInt("r_rsid", true));
            }


            // The PDF store is read only for MTextPdf results whose r_raw holds text, so an empty
            // or whitespace r_raw skips the ResultPdfModel call entirely.
            if (dr.ToInt("r_type", true) == (int)ResultTypes.MTextPdf)
            {
                if (!string.IsNullOrWhiteSpace(dr.ToDbString("r_raw")))
                {
                    // Only the first returned record is kept, and an empty list leaves rPdf at its
                    // initial value.
                    List<ResultPdfDto> rPdfs = ResultPdfModel.Read(dr.ToInt("r_id", true), true);
                    if (rPdfs.Count > 0)
                        dr_.rPdf = rPdfs.First();
                }
            }

            return dr_;
        }

        /// <summary>
        /// Uses the same mapping, print-order and PDF steps as the row Init, but marks each entry
        /// NoChange instead of NEW. That sets entries loaded here apart from those built by
        /// InitNoTest or the row Init.
        /// </summary>
        public static void Init(this DResultsModel model_, DataTable dt_)
        {
            foreach (DataRow r in dt_.Rows)
            {
                // As in InitNoTest, a row whose r_rsid does not resolve to a test is dropped.
                ResultsDto dtoRes = TestModel.FromRid(r.ToInt("r_rsid", true), false);
                if (dtoRes == null)
                    continue;
                DResultDto dResultDto = new DResultDto
                {
                    r_id = r.ToInt("r_id", true),
                    r_rsid = r.ToInt("r_rsid", true),
                    r_status = r.ToDbString("r_status"),
                    r_resultinfrom = r.ToDbString("r_resultinfrom"),
                    r_resultinby = r.ToInt("r_resultinby", true),
                    r_dtresultin = r.DbToDateTime("r_dtresultin"),
                    r_dtverified = r.DbToDateTime("r_dtverified"),
                    r_verifiedby = r.ToInt("r_verifiedby", true),
                    r_units = r.ToDbString("r_units"),
                    r_refflag = r.ToDbString("r_refflag"),
                    r_range = r.ToDbString("r_range"),
                    r_deltaflag = r.ToDbString("r_deltaflag"),
                    r_deltarange = r.ToDbString("r_deltarange"),
                    r_fltres = r.toFloat("r_fltres"),
                    r_raw = r.ToDbString("r_raw"),
                    r_sid = r.ToInt("r_sid", true),
                    r_ctests = r.ToInt("r_ctests", true),
                    r_comment = r.ToDbString("r_comment"),
                    r_type = (ResultTypes)r.ToInt("r_type", true),
                    r_ancil = r.ToInt("r_ancil", true),
                    r_resultrequired = r.ToBool("r_resultrequired"),
                    r_cutoff = r.ToDecimal("r_cutoff"),
                    r_limit = r.ToDecimal("r_limit"),
                    r_deviceid = r.ToInt("r_deviceid", true),

                    Status = eStatus.NoChange,

                    dtoResult = dtoRes,
                    rs_code = dtoRes.rs_code,
                    rs_name = dtoRes.rs_name,
                    rs_dp = dtoRes.rs_dp
                };

                if (r.ToInt("pt_facility", true).HasValue)
                {
                    // Repeats the facility lookup once per row, so rows sharing a facility each
                    // fetch SYSDefaultPO again.
                    dResultDto.Porder = PrintOrderModel.ResultOrder(SysParamsModel.GetParam(SysParamsModel.SYSDefaultPO, r.ToInt("pt_facility", true)).sys_int,
                                                                    r.ToInt("o_testid", true),
                                                                    r.ToInt("r_rsid", true));
                }


                if (r.ToInt("r_type", true) == (int)ResultTypes.MTextPdf)
                {
                    if (!string.IsNullOrWhiteSpace(r.ToDbString("r_raw")))
                    {
                        // As in the row Init, an empty result leaves rPdf unset, and any extra
                        // records beyond the first are ignored.
                        List<ResultPdfDto> rPdfs = ResultPdfModel.Read(r.ToInt("r_id", true), true);
                        if (rPdfs.Count > 0)
                            dResultDto.rPdf = rPdfs.First();
                    }
                }

                // The entry is added only after Porder and rPdf are filled, so an exception in
                // either lookup leaves this row out of lDto rather than half-built.
                model_.lDto.Add(dResultDto);
            }
        }
    }
}
