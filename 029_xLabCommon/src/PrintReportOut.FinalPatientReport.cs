/*
 * Picks one of four delivery targets (report printer, host, fax printer, email) and reads the
 * patients for its final report through PatientModel.Read. From the target it takes the device,
 * flag bits, device id, report date and, for printers and hosts, doctor and location lists. It
 * then builds a SQL WHERE clause for samples with status 'V' collected on or after that date,
 * whose so_dt equals DateTime.MinValue and whose so_devid is the device id. Doctor and location
 * lists narrow the result only when flag bit 0x10 is clear. A facility that requires review adds a
 * reviewed-only condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using xLab.BsModel;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Converter = Syncfusion.DocToPDFConverter.DocToPDFConverter;
using Syncfusion.Pdf;
using System.Net.Mail;
using iTextSharp.text;
using iTextSharp.text.pdf.draw;
using iTextSharp.text.pdf;

namespace xLab.Common
{
    public partial class PrintReportOut
    {
        public PatientDto GetFinalPatientReport(Object device_)
        {
            PatientDto patientListResult = null;
            // Declared dynamic so the member reads below bind at runtime to whichever concrete
            // type matched.
            dynamic deviceSource = null;
            DeviceDto deviceDto = null;
            int flags = 0;
            int device_id = -1;

            string date = string.Empty;
            // These start as empty lists, so fax and email targets, which never set them, produce
            // no doctor or location filter.
            List<rDocLocDto> doclist = new List<rDocLocDto>();
            List<rDocLocDto> loclist = new List<rDocLocDto>();
            var patientHelper = new PatientHelper();
            // The types are compared exactly, so a subclass of any of these falls through to the
            // final else. A null argument throws at GetType.
            if (device_.GetType() == typeof(xLab.Common.ReportPrinterDto))
            {
                deviceSource = (ReportPrinterDto)device_;
                deviceDto = deviceSource.device;
                flags = (int)deviceSource.rpd_flags;
                device_id = (int)deviceSource.rpd_devid;
                // The time of day is replaced by midnight, so every sample collected from the
                // start of that day onward qualifies.
                date = deviceSource.rpd_dt.ToString("yyyy-MM-dd 00:00:00");
                doclist = deviceSource.docList;
                loclist = deviceSource.loclist;
            }
            else if (device_.GetType() == typeof(xLab.Common.HostDto))
            {
                deviceSource = (HostDto)device_;
                deviceDto = deviceSource.device;
                flags = (int)deviceSource.host_attributes;
                device_id = (int)deviceSource.host_devid;
                date = deviceSource.host_dt.ToString("yyyy-MM-dd 00:00:00");
                doclist = deviceSource.docList;
                loclist = deviceSource.locList;
            }
            else if (device_.GetType() == typeof(xLab.Common.FaxPrinterDto))
            {
                deviceSource = (FaxPrinterDto)device_;
                deviceDto = deviceSource.device;
                flags = (int)deviceSource.fax_flags;
                // Fax and email targets take the id from their device rather than from a field of
                // their own.
                device_id = (int)deviceSource.device.dev_id;
                date = deviceSource.fax_dt.ToString("yyyy-MM-dd 00:00:00");
            }
            else if (device_.GetType() == typeof(xLab.Common.EmailDto))
            {
                deviceSource = (EmailDto)device_;
                deviceDto = deviceSource.device;
                flags = (int)deviceSource.email_attributes;
                device_id = (int)deviceSource.device.dev_id;
                date = deviceSource.email_dt.ToString("yyyy-MM-dd 00:00:00");
            }
            else
            {
                // Unsupported target types get an empty PatientDto rather than null.
                return new PatientDto();
            }

            string NWhere = string.Empty;
            // The review requirement applies in both branches below.
            bool rev = getReviewRequired(deviceDto.dev_facility);

            // With bit 0x10 set, the doctor and location lists are ignored and every matching
            // sample for the device is read.
            if ((flags & 0x10) != 0)
            {
                NWhere = "WHERE s_status = 'V' AND " + "s_dtcollected >='" + date + "' " +
                "AND " + "so_dt ='" + DateTime.MinValue.ToString("yyyy-MM-dd 00:00:00") +
                "' AND " + string.Format("so_devid ={0} ", device_id);

                if (rev) NWhere = NWhere + " AND s_reviewed = TRUE ";

                patientListResult = PatientModel.Read(null, deviceDto.dev_facility, ePatientRead.FinalReport, eModelFlags.All, NWhere);

            }
            else
            {
                string doc_Where = string.Empty;
                string loc_Where = string.Empty;

                // This loop accumulates " doc_id IN (4" and then " doc_id IN (4,7" for ids 4 and
                // 7, and the line after the loop closes the parenthesis.
                foreach (rDocLocDto DocLocDto in doclist)
                {
                    if (doc_Where == string.Empty)
                    {
                        doc_Where = string.Format(" doc_id IN ({0}", DocLocDto.xdl_dlid);
                    }
                    else
                    {
                        doc_Where = string.Format("{0},{1}", doc_Where, DocLocDto.xdl_dlid);
                    }
                }
                if (doc_Where != string.Empty) doc_Where = doc_Where + ") ";

                foreach (rDocLocDto locLoc in loclist)
                {
                    if (loc_Where == string.Empty)
                    {
                        loc_Where = string.Format(" loc_id IN ({0}", locLoc.xdl_dlid);
                    }
                    else
                    {
                        loc_Where = string.Format("{0},{1}", loc_Where, locLoc.xdl_dlid);
                    }
                }

                if (loc_Where != string.Empty) loc_Where = loc_Where + ") ";

                string Where = string.Empty;

                // When both lists are present they are joined with Or, so a sample matches either
                // one. For example, doctors 4 and 7 and location 2 give " AND (  doc_id IN (4,7)
                // Or  loc_id IN (2) ) ".
                if (doc_Where != string.Empty || loc_Where != string.Empty)
                {
                    Where = " AND (";

                    if (doc_Where != string.Empty && loc_Where == string.Empty)
                        Where = Where + " " + doc_Where + ") ";
                    else if (doc_Where == string.Empty && loc_Where != string.Empty)
                        Where = Where + " " + loc_Where + ") ";
                    else
                        Where = Where + " " + doc_Where + " Or " + loc_Where + ") ";
                }

                // This is the same base condition as the flag branch, extended below by the
                // optional doctor/location group.
                NWhere = "WHERE s_status = 'V' AND " + "s_dtcollected >= '" + date + "' " +
                "AND " + "so_dt = '" + DateTime.MinValue.ToString("yyyy-MM-dd 00:00:00") +
                "' AND " + string.Format("so_devid = {0} ", device_id);

                if (Where != string.Empty) NWhere = NWhere + " " + Where;

                // The reviewed condition is appended last, after the doctor/location group, and is
                // joined with AND.
                if (rev) NWhere = NWhere + " AND s_reviewed = TRUE ";

                patientListResult = PatientModel.Read(null, deviceDto.dev_facility, ePatientRead.FinalReport, eModelFlags.All, NWhere);
            }
            return patientListResult;
        }
    }
}
