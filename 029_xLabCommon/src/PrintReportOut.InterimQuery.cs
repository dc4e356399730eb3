/*
 * Builds the text of a SQL query that selects output-list rows, joined to their samples, orders
 * and test codes, for one device on one day. The input object is matched against three DTO types
 * to get the device, a flag word, a device id and a date. A review setting looked up by the
 * device's facility may add a reviewed-only condition. When bit 16 of the flags is clear,
 * physician and location tables are joined, and rows may be narrowed to listed ids. Rows come back
 * ordered by sample id.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Printing;


using iTextSharp.text;

using System.Data.Common;

using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;

using xLab.BsModel;
using prineTia.Connector.ClientSocket;
using prineTia.Connector.ServerSocket;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using prineTia.Framework;

using PdfSharp.Pdf;



namespace xLab.Common
{
    #region Print out

    #region Report printing

    public partial class PrintReportOut
    {   
        public String GetInterimQuery(object device_) {
            dynamic a;
            DeviceDto device = null; int flags = 0, devid = -1;
            string dt = string.Empty;
            List<rDocLocDto> docList = new List<rDocLocDto>(); List<rDocLocDto> loclist = new List<rDocLocDto>();
            string JoinOrderPhysicianAndLocation = "\r\nLEFT JOIN physicians ON doc_id = s_orderphysician\r\nLEFT JOIN locations ON loc_id = s_orderlocation ";

            // Only the ReportPrinterDto branch fills the physician and location lists. For the
            // other two types they stay empty, so no id filter is added later.
            if (device_.GetType() == typeof(ReportPrinterDto)) {
                a = (ReportPrinterDto)device_;
                device = a.device; flags = (int)a.rpd_flags; devid = (int)a.rpd_devid;
                // The time part is fixed to midnight, so oo_dt is matched against the start of the
                // given day whatever hour the input date holds.
                dt = a.rpd_dt.ToString("yyyy-MM-dd 00:00:00");
                docList = a.docList; loclist = a.loclist;
            }
            else if (device_.GetType() == typeof(HostDto)) {
                a = (HostDto)device_;
                device = a.device; flags = (int)a.host_attributes; devid = (int)a.host_devid;
                dt = a.host_dt.ToString("yyyy-MM-dd 00:00:00");
            }
            else if (device_.GetType() == typeof(EmailDto)) {
                a = (EmailDto)device_;
                device = a.device; flags = (int)a.email_attributes; devid = (int)a.device.dev_id;
                dt = a.email_dt.ToString("yyyy-MM-dd 00:00:00");
            }

            // 0. Review required
            bool reviewRequired = getReviewRequired(device.dev_facility);

            // 1. Query
            string mysqlQueryTemplate = "\r\nSELECT\r\n    ts.ts_code,\r\n    s.s_id, s_accno,\r\n    o.o_id,\r\n    oo.*\r\nFROM samples s\r\nLEFT JOIN orders o ON o.o_sid = s.s_id\r\nLEFT JOIN ooutlist oo ON oo.oo_oid = o.o_id\r\nLEFT JOIN teststatic ts ON ts.ts_id = o.o_testid";
            string whereQueryTemplate = "WHERE\r\n    oo.oo_idx IS NOT NULL\r\nAND\r\n    s.s_status = 'S'\r\nAND\r\n    o.o_status = 'V'\r\nAND\r\n    oo.oo_devid = {0}\r\nAND\r\n    oo.oo_dt = '{1}'\r\n";

            string mysqlQuery = mysqlQueryTemplate;
            // {0} takes the device id and {1} takes the date string inside quotes.
            string whereQuery = string.Format(whereQueryTemplate, devid, dt);
            if (reviewRequired) whereQuery += " AND o.o_reviewed = TRUE ";

            // The joins are appended before the WHERE clause so that doc_id and loc_id exist when
            // the filter below uses them.
            if ((flags & 16) == 0) {
                mysqlQuery += "\r\n" + JoinOrderPhysicianAndLocation;
                // Collects physician ids into one IN list. For ids 3 and 7 the loop yields "
                // doc_id IN (3,7) ".
                string docLocQuery = string.Empty; foreach (rDocLocDto item_ in docList) {
                    if (docLocQuery == string.Empty) { docLocQuery = string.Format(" doc_id IN ({0}", item_.xdl_dlid); }
                    else { docLocQuery = string.Format("{0},{1}", docLocQuery, item_.xdl_dlid); }; }; if (docLocQuery != string.Empty) docLocQuery += ") ";
                string locationQuery = string.Empty; foreach (rDocLocDto item_ in loclist) {
                    if (locationQuery == string.Empty) { locationQuery = string.Format(" loc_id IN ({0}", item_.xdl_dlid); }
                    else { locationQuery = string.Format("{0},{1}", locationQuery, item_.xdl_dlid); }; }; if (locationQuery != string.Empty) locationQuery += ") ";
                string queryMiddleSection = string.Empty;
                // With both lists present, the two filters are joined by Or, as in " AND ( doc_id
                // IN (3,7)  Or  loc_id IN (5) ) ", so a row matching either list is kept. With
                // neither list present, nothing is added.
                if (docLocQuery != string.Empty || locationQuery != string.Empty) { queryMiddleSection = " AND ("; if (docLocQuery != string.Empty && locationQuery == string.Empty) queryMiddleSection += " " + docLocQuery + ") "; else if (docLocQuery == string.Empty && locationQuery != string.Empty) queryMiddleSection += " " + locationQuery + ") "; else queryMiddleSection += " " + docLocQuery + " Or " + locationQuery + ") "; }
                mysqlQuery += "\r\n" + whereQuery + "\r\n" + queryMiddleSection; }
            else {
                // Without the joins, no physician or location filter is applied.
                mysqlQuery += "\r\n" + whereQuery;
            };

            return mysqlQuery + "\r\nOrder By s.s_id;";
        }
    }
    #endregion

    #endregion
}
