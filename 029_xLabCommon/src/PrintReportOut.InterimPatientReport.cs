/*
 * Reads the patients whose validated samples are due on an interim report for one output device.
 * The caller passes a report printer, host or fax printer object, and the method copies that
 * device's flags, id, start date and doctor and location lists into locals. It then builds a SQL
 * WHERE clause as a string and hands it, with the device's facility, to PatientModel.Read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Windows.Forms;
using System.Drawing.Printing;
using Ghostscript.NET;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Data.OleDb;
namespace xLab.Common
{
    public partial class PrintReportOut
    {
		public PatientDto GetInterimPatientReport(object device_)
        {
            PatientDto pDto = null;
			// Declared dynamic so each branch can read its own type's differently named members
			// through one variable.
			dynamic device = null;
            DeviceDto _device = null;
            int rpdFlags = 0;
            int DeviceId = -1;
            string lastUpdatedDateResult = string.Empty;
            List<rDocLocDto> docList = new List<rDocLocDto>();
            List<rDocLocDto> locList = new List<rDocLocDto>();
            PatientHelper pHelper = new PatientHelper();
            // The checks compare exact runtime types, so an object of a derived type takes none of
            // the branches.
            if (device_.GetType() == typeof(ReportPrinterDto))
            {
                device = (ReportPrinterDto)device_;
                _device = device.device;
                rpdFlags = (int)device.rpd_flags;
                DeviceId = (int)device.rpd_devid;
                // The time is forced to midnight, so a date of 14:30 still matches every sample
                // collected from the start of that day.
                lastUpdatedDateResult = device.rpd_dt.ToString("yyyy-MM-dd 00:00:00");
                docList = device.docList;
                locList = device.loclist;
            }
            else if (device_.GetType() == typeof(HostDto))
            {
                device = (HostDto)device_;
                _device = device.device;
                rpdFlags = (int)device.host_attributes;
                DeviceId = (int)device.host_devid;
                lastUpdatedDateResult = device.host_dt.ToString("yyyy-MM-dd 00:00:00");
                docList = device.docList;
                locList = device.locList;
            }
            else if (device_.GetType() == typeof(FaxPrinterDto))
            {
                device = (FaxPrinterDto)device_;
                _device = device.device;
                // Fax devices always take the bit-16 path, so they ignore doctor and location
                // lists.
                rpdFlags = 16;
                DeviceId = (int)device.device.dev_id;
                lastUpdatedDateResult = device.fax_dt.ToString("yyyy-MM-dd 00:00:00");
            }
            else
            {
                // Any other device type gets an empty PatientDto instead of null, and no query is
                // run.
                return new PatientDto();
            }
            string whereCommand = string.Empty;
            // This reads _device.dev_facility, so the device object held by the DTO must be set.
            bool reviewRequired= getReviewRequired(_device.dev_facility);
            // Tests bit 16 alone: a flags value of 18 takes this path, while 2 takes the list
            // path.
            if ((rpdFlags & 16) != 0)
            {
                // Matches rows whose so_dt equals DateTime.MinValue, which formats as 0001-01-01
                // 00:00:00.
                whereCommand = "WHERE s_status = 'V' AND s_dtcollected >='" + lastUpdatedDateResult + "' " + "AND so_dt ='" + DateTime.MinValue.ToString("yyyy-MM-dd 00:00:00")
                                               + "' AND so_devid =" + DeviceId + " ";

                if (reviewRequired) whereCommand += " AND s_reviewed = TRUE ";
                pDto = PatientModel.Read(null, _device.dev_facility, ePatientRead.IntrimReport, eModelFlags.All, whereCommand);
            }
            else
            {
                string doc_id = string.Empty;
                // Joins the ids into one IN list: ids 3 and 7 give " doc_id IN (3,7) ". An empty
                // list leaves doc_id empty and adds no doctor filter.
                foreach (var item in docList)
                {
                    if (doc_id == string.Empty)
                    {
                        doc_id = string.Format(" doc_id IN ({0}", item.xdl_dlid);
                    }
                    else
                    {
                        doc_id = string.Format("{0},{1}", doc_id, item.xdl_dlid);
                    }
                }
                if (doc_id != string.Empty) doc_id += ") ";
                string loc_id = string.Empty;
                // Builds the location list the same way. Its ids also come from xdl_dlid.
                foreach (var item in locList)
                {
                    if (loc_id == string.Empty)
                    {
                        loc_id = string.Format(" loc_id IN ({0}", item.xdl_dlid);
                    }
                    else
                    {
                        loc_id = string.Format("{0},{1}", loc_id, item.xdl_dlid);
                    }
                }
                if (loc_id != string.Empty) loc_id += ") ";

                string lastCommand = string.Empty;
                // With both lists present, a row matches either one, giving " AND (  doc_id IN (3)
                // Or  loc_id IN (5) ) ". With neither list, there is no doctor or location filter.
                if (doc_id != string.Empty || loc_id != string.Empty)
                {
                    lastCommand = " AND (";
                    if (doc_id != string.Empty && loc_id == string.Empty) lastCommand += " " + doc_id + ") ";
                    else if (doc_id == string.Empty && loc_id != string.Empty) lastCommand += " " + loc_id + ") ";
                    else lastCommand += " " + doc_id + " Or " + loc_id + ") ";
                }

                // Same base conditions as the bit-16 path. The doctor and location filter is
                // appended after them.
                whereCommand = "WHERE s_status = 'V' AND s_dtcollected >= '" + lastUpdatedDateResult + "'" +
                                              " AND so_dt = '" + DateTime.MinValue.ToString("yyyy-MM-dd 00:00:00") + "' AND " + string.Format("so_devid = {0} ", DeviceId);
                if (lastCommand != string.Empty) whereCommand += " " + lastCommand;

                // The review condition comes last in both paths, after any doctor or location
                // filter.
                if (reviewRequired) whereCommand += " AND s_reviewed = TRUE ";
                pDto = PatientModel.Read(null, _device.dev_facility, ePatientRead.IntrimReport, eModelFlags.All, whereCommand);
            }
            // Holds whatever PatientModel.Read returned, since both query paths assign it.
            return pDto;
        }
    }
}
