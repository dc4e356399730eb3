/*
 * Defines the data held for a report printer: its settings, its device and two lists of document
 * and location links. Clone builds a new DTO from another one, copying the printer fields and
 * creating new link objects so the two lists can be edited independently.
 */
using System;
using System.Collections.Generic;
using prineTia.Framework;
using MySqlClient;
using prineTia;
using prineTia.Global;
using static xLab.Common.QSCommonEnv;
using xLab.Enums;

namespace xLab.Common
{
    public class ReportPrinterDto
    {
        public int? rpd_id { get; set; } = -1;

        public int? rpd_devid { get; set; } = -1;

        public bool rpd_auto { get; set; } = false;

        public int? rpd_flags { get; set; } = 0;

        public DateTime rpd_dt { get; set; } = DateTime.MinValue;

        public string rpd_regname { get; set; } = string.Empty;

        public string rpd_regvalue { get; set; } = string.Empty;

        public bool rpd_regset { get; set; } = false;

        public bool rpd_online { get; set; } = false;

        public DateTime lastmodified { get; set; } = DateTime.Now;

        public eStatus Status { get; set; } = eStatus.NEW;

        public string dev_name { get; set; } = string.Empty;
        
        public int? dev_facility { get; set; } = -1;

        public DeviceDto device { get; set; } = null;

        public List<rDocLocDto> docList = new List<rDocLocDto>();

        public List<rDocLocDto> loclist = new List<rDocLocDto>();

        /// <summary>
        /// Reads only other_, not this instance. dev_name, dev_facility and Status are not copied,
        /// so the clone starts as NEW with the default name and facility; device is shared by
        /// reference.
        /// </summary>
        public ReportPrinterDto Clone(ReportPrinterDto other_)
        {
            ReportPrinterDto dto = new ReportPrinterDto()
            {
                rpd_auto = other_.rpd_auto,
                rpd_devid = other_.rpd_devid,
                rpd_dt = other_.rpd_dt,
                rpd_flags = other_.rpd_flags,
                rpd_id = other_.rpd_id,
                rpd_online = other_.rpd_online,
                rpd_regname = other_.rpd_regname,
                rpd_regset = other_.rpd_regset,
                rpd_regvalue = other_.rpd_regvalue,
                lastmodified = other_.lastmodified,
                device = other_.device,
            };

            // Each link is recreated with its ids, type and Status, so changing a link in the
            // clone leaves the source's link unchanged.
            foreach (rDocLocDto xsdt in other_.docList)
            {
                dto.docList.Add(new rDocLocDto()
                {
                    xdl_dlid = xsdt.xdl_dlid,
                    xdl_rpid = xsdt.xdl_rpid,
                    xdl_type = xsdt.xdl_type,
                    Status = xsdt.Status
                });
            }

            foreach (rDocLocDto xsdt in other_.loclist)
            {
                dto.loclist.Add(new rDocLocDto()
                {
                    xdl_dlid = xsdt.xdl_dlid,
                    xdl_rpid = xsdt.xdl_rpid,
                    xdl_type = xsdt.xdl_type,
                    Status = xsdt.Status
                });
            }

            return dto;

        }

        /// <summary>
        /// Sentinel entries for list controls, with rpd_id -2 to -4; None has an empty dev_name.
        /// </summary>
        public static ReportPrinterDto Select = new ReportPrinterDto() { rpd_id = -2, dev_name = "Select Report Printer", dev_facility = -1 };

        public static ReportPrinterDto New = new ReportPrinterDto() { rpd_id = -1, dev_name = "New Report Printer", dev_facility = -1 };

        public static ReportPrinterDto Default = new ReportPrinterDto() { rpd_id = -3, dev_name = "Default Report Printer" , dev_facility = -1 };
           
        public static ReportPrinterDto None = new ReportPrinterDto() { rpd_id = -4, dev_name = "", dev_facility = -1 };

    }

    /// <summary>
    /// Holds the ids and type that Clone copies; -1 and DocLocType.none are the unset defaults.
    /// </summary>
    public class rDocLocDto
    {
        public int? xdl_rpid { get; set; } = -1;

        public int? xdl_dlid { get; set; } = -1;

        public DocLocType  xdl_type { get; set; } = DocLocType.none;

        public eStatus Status { get; set; } = eStatus.NEW;
    }
}
