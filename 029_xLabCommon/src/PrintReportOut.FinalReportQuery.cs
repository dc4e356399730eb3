/*
 * Builds the SQL text that selects verified samples (id and accession number) for one output
 * device, whose settings come from a report printer, host or email object. The object's concrete
 * type decides which fields give the device, flags, device id, start date and physician/location
 * lists. A facility lookup may add a reviewed condition, and flag bit 16 decides whether results
 * are narrowed by physician and location IDs. The query is returned as a string and not executed
 * here.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Types;
using xLab.Enums;

namespace xLab.Common
{
    public partial class PrintReportOut
    {

        public string GetFinalReportQuery(object device_)
        {
            // Typed as dynamic so that each branch can read its own DTO's fields through one
            // variable.
            dynamic dev_ = null;
            DeviceDto device_dto = null;
            int devid_ = 0;
            int flags_1901 = -1;
            string date_ = string.Empty;
            List<rDocLocDto> dlList = new List<rDocLocDto>();
            List<rDocLocDto> doclist = new List<rDocLocDto>();
            string query = string.Empty;
            

            string final_reportQueryJoinClause = $@"
LEFT JOIN physicians ON doc_id = s_orderphysician
LEFT JOIN locations ON loc_id = s_orderlocation ";

            PatientHelper patientHelper = new PatientHelper();
            // Exact type match, so a subclass of these DTOs matches no branch and leaves
            // device_dto null. Only the report-printer branch fills the physician and location
            // lists.
            if (device_.GetType() == typeof(ReportPrinterDto))
            {
                dev_ = (ReportPrinterDto)device_;
                device_dto = dev_.device;
                flags_1901 = (int)dev_.rpd_flags;
                devid_ = (int)dev_.rpd_devid;
                // Keeps only the date and sets the time to midnight, so the collection filter
                // starts at the beginning of that day.
                date_ = dev_.rpd_dt.ToString("yyyy-MM-dd 00:00:00");
                dlList = dev_.docList;
                doclist = dev_.loclist;
            }
            else if (device_.GetType() == typeof(HostDto))
            {
                dev_ = (HostDto)device_;
                device_dto = dev_.device;
                flags_1901 = (int)dev_.host_attributes;
                devid_ = (int)dev_.host_devid;
                date_ = dev_.host_dt.ToString("yyyy-MM-dd 00:00:00");
            }

            else if (device_.GetType() == typeof(EmailDto))
            {
                dev_ = (EmailDto)device_;
                device_dto = dev_.device;
                flags_1901 = (int)dev_.email_attributes;
                devid_ = (int)dev_.device.dev_id;
                date_ = dev_.email_dt.ToString("yyyy-MM-dd 00:00:00");
            }

            bool review_required = getReviewRequired(device_dto.dev_facility);

            string final_reportQuery = @"
SELECT 
    s_id, s_accno 
FROM 
    samples
LEFT JOIN soutlist ON so_sid = s_id";

            query = @"WHERE 
    s_status = 'V' AND s_dtcollected >='{0}'
AND 
    so_dt ='{1}'
AND 
    so_devid ={2} 
";
            // The so_dt argument is DateTime.MinValue, formatted as "0001-01-01 00:00:00".
            string date_final = string.Format(query, date_, DateTime.MinValue.ToString("yyyy-MM-dd 00:00:00"), devid_);

            // The reviewed text is appended to the SELECT/JOIN string before the WHERE text is
            // added.
            if (review_required)
                final_reportQuery += " AND s_reviewed = TRUE ";

            // Bit 16 clear means the output is limited to chosen physicians or locations; when it
            // is set, only the base WHERE is used.
            if ((flags_1901 & 16) != 16)
            {
                final_reportQuery += "\r\n" + final_reportQueryJoinClause;

                string PhysiList = string.Empty;
                // Builds an IN list from item IDs, e.g. IDs 3 and 5 give " doc_id IN (3,5) ". An
                // empty list leaves the string empty.
                foreach (var item in dlList)
                {
                    if (PhysiList == string.Empty)
                        PhysiList = string.Format(" doc_id IN ({0}", item.xdl_dlid);
                    else
                        PhysiList = string.Format("{0},{1}", PhysiList, item.xdl_dlid);
                }
                if (PhysiList != string.Empty)
                    PhysiList = PhysiList + ") ";

                string Loclist = string.Empty;
                // Uses the same xdl_dlid field, but this list is from loclist and its IDs are
                // matched against loc_id.
                foreach (var item in doclist)
                {
                    if (Loclist == string.Empty)
                        Loclist = string.Format(" loc_id IN ({0}", item.xdl_dlid);
                    else
                        Loclist = string.Format("{0},{1}", Loclist, item.xdl_dlid);
                }
                if (Loclist != string.Empty)
                    Loclist = Loclist + ") ";

                string sql_doc_loc_clause = string.Empty;
                // The two lists are joined with Or, so a sample qualifies by physician or by
                // location, e.g. " AND ( doc_id IN (3,5)  Or  loc_id IN (7) ) ".
                if (PhysiList != string.Empty || Loclist != string.Empty)
                {
                    sql_doc_loc_clause = " AND (";
                    if (PhysiList != string.Empty && Loclist == string.Empty)
                    {
                        sql_doc_loc_clause = sql_doc_loc_clause + " " + PhysiList + ") ";
                    }
                    else if (PhysiList == string.Empty && Loclist != string.Empty)
                    {
                        sql_doc_loc_clause = sql_doc_loc_clause + " " + Loclist + ") ";
                    }
                    else
                    {
                        sql_doc_loc_clause = sql_doc_loc_clause + " " + PhysiList + " Or " + Loclist + ") ";
                    }
                }

                final_reportQuery = final_reportQuery + "\r\n" + date_final + "\r\n" + sql_doc_loc_clause;
            }
            else
            {
                final_reportQuery = final_reportQuery + "\r\n" + date_final;
            }

            // Grouping by s_id gives one row per sample even when the joins match several rows.
            final_reportQuery = final_reportQuery + "\r\nGroup By s_id;";

            return final_reportQuery;
        }
    }
}
