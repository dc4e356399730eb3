/*
 * Builds the SQL text that picks verified samples for one report printer or host, and answers two
 * review questions used around that query. GetFinalQuery reads its filters from whichever device
 * object it is given and calls getReviewRequired to decide whether unreviewed samples are
 * excluded. AllOrdersReviewed runs its own count query for a single sample.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace xLab.Common
{
    public partial class PrintReportOut
    {
        public string GetFinalQuery(object device_)
        {
            dynamic device = null;
            int dev_id = 0;
            int rpd_id = -1;
            DeviceDto dev = null;
            string finalQuery = string.Empty;
            List<rDocLocDto> getDocList = new List<rDocLocDto>();
            List<rDocLocDto> getLocList = new List<rDocLocDto>();
            PatientHelper mPatientHelper = new PatientHelper();
            // Only ReportPrinterDto and HostDto are read here. Each supplies the same five inputs:
            // flag bits, device id, cutoff date and the physician and location lists.
            if (device_.GetType() == typeof(ReportPrinterDto))
            {
                device = (ReportPrinterDto)device_;
                dev = device.device;
                dev_id = (int)device.rpd_flags;
                rpd_id = (int)device.rpd_devid;
                // The time part is forced to midnight, so every sample collected on the cutoff day
                // qualifies.
                finalQuery = (string)(device.rpd_dt.ToString("yyyy-MM-dd 00:00:00"));
                getDocList = device.docList;
                getLocList = device.loclist;
            }
            else if (device_.GetType() == typeof(HostDto))
            {
                device = (HostDto)device_;
                dev = device.device;
                dev_id = (int)device.host_attributes;
                rpd_id = (int)device.host_devid;
                finalQuery = (string)(device.host_dt.ToString("yyyy-MM-dd 00:00:00"));
                getDocList = device.docList;
                getLocList = device.locList;
            }
            
            bool reviewrequired = getReviewRequired(dev.dev_facility);
            string sSql;
            // When flag bit 16 is set, the physician and location lists are ignored and only date,
            // device and review status filter the samples.
            if ((dev_id & 16) != 0)
            {
                sSql = "SELECT s_id FROM samples " +
                    "LEFT JOIN soutlist ON so_sid = s_id " +
                    "WHERE s_status = 'V' AND s_dtcollected >='" + finalQuery + "' " +
                    String.Format("AND so_dt ='{0}' AND so_devid ={1} ", DateTime.MinValue.ToString("yyyy-MM-dd 00:00:00"), rpd_id);
                if (reviewrequired)
                    sSql += " AND s_reviewed = TRUE ";
                sSql += " Group By s_id;";
            }
            else
            {
                string docs = string.Empty;
                string locs = string.Empty;
                // Builds an IN list from the physician entries' xdl_dlid, e.g. ids 3 and 7 give "
                // doc_id IN (3,7" before it is closed below.
                foreach (var doc in getDocList)
                {
                    if (docs == string.Empty)
                    {
                        docs = string.Format(" doc_id IN ({0}", doc.xdl_dlid);
                    }
                    else
                    {
                        docs = string.Format("{0},{1}", docs, doc.xdl_dlid);
                    }
                }
                if (docs != string.Empty)
                    docs += ") ";
                foreach (var loc in getLocList)
                {
                    if (locs == string.Empty)
                    {
                        locs = string.Format(" loc_id IN ({0}", loc.xdl_dlid);
                    }
                    else
                    {
                        locs = string.Format("{0},{1}", locs, loc.xdl_dlid);
                    }
                }
                if (locs != string.Empty)
                    locs += ") ";
                string getLocDoc = string.Empty;
                // With both lists present the two conditions are ORed, e.g. " AND ( doc_id IN
                // (3,7)  Or  loc_id IN (5) ) ". With neither list, no physician or location filter
                // is added.
                if (docs != string.Empty || locs != string.Empty)
                {
                    getLocDoc = " AND (";
                    if (docs != string.Empty && locs == string.Empty)
                        getLocDoc += " " + docs + ") ";
                    else if (docs == string.Empty && locs != string.Empty)
                        getLocDoc += " " + locs + ") ";
                    else
                        getLocDoc += " " + docs + " Or " + locs + ") ";
                }
                sSql = "SELECT s_id FROM samples " +
                        "LEFT JOIN soutlist ON so_sid = s_id " +
                        "LEFT JOIN physicians ON doc_id = s_orderphysician " +
                        "LEFT JOIN locations ON loc_id = s_orderlocation " +
                        "WHERE s_status = 'V' " +
                        "AND s_dtcollected >= '" + finalQuery + "' " +
                        "AND so_dt = '" + DateTime.MinValue.ToString("yyyy-MM-dd 00:00:00") + "' " +
                        "AND " + String.Format("so_devid = {0} ", rpd_id);
                if (getLocDoc != string.Empty)
                    sSql += " " + getLocDoc;
                if (reviewrequired)
                    sSql += " AND s_reviewed = TRUE ";
                sSql += " Group By s_id;";
            }
            return sSql;
        }
        /// <summary>
        /// Reads the SysReportReview parameter for the facility. It is false when no parameter is
        /// found.
        /// </summary>
        private bool getReviewRequired
            (int? facility_)
        {
            bool rb = false;
            SysParamDto rr_ = SysParamsModel.GetParam(SysParamsModel.SysReportReview, facility_);
            if (rr_ != null)
                rb = rr_.sys_bool;
            return rb;
        }
        /// <summary>
        /// True when the sample has no order with status other than 'D' whose o_reviewed is false
        /// or null. That includes a sample with no such orders at all.
        /// </summary>
        public bool AllOrdersReviewed(int sid)
        {
            PatientHelper ph = new PatientHelper();
            var count_ = ph.genericCountQuery(string.Format("Select Count(*) From orders where o_sid ={0} And o_reviewed IS NOT TRUE AND o_status != 'D'", sid));
            return count_ == 0;
        }
        /// <summary>
        /// Pairs a data stream with the xEmail it belongs to.
        /// </summary>
        public class EmailClass
        {
            public Stream stream;
            public prineTia.Framework.xEmail email;
        }
    }
}
