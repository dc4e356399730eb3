/*
 * Defines the client record, its fixed sentinel entries, and the mapping from a client query
 * result onto those records.
 */
using System;
using System.Data;
using System.Linq;
using prineTia.Framework;
using xLab.BsModel;
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Field defaults apply only to records built in code. Init sets every field from the row,
    /// including xclient_printer, whose default is null rather than empty.
    /// </summary>
    public class ClientDto
    {
        public int? xclient_id { get; set; }
        public string xclient_guid { get; set; } = string.Empty;
        public string xclient_name { get; set; } = string.Empty;
        public string xclient_code { get; set; } = string.Empty;
        public int? xclient_facility { get; set; }
        public DateTime xclient_dtcreated { get; set; } = DateTime.MinValue;
        public string xclient_labelprinter { get; set; } = string.Empty;
        public int? xclient_flags { get; set; }
        public string xclient_printer { get; set; } = null;
        public string xClient_IP { get; set; } = string.Empty;
        public DateTime lastmodified { get; set; } = DateTime.MaxValue;
        /// <summary>
        /// New by default; rows loaded by Init are marked Persistent instead.
        /// </summary>
        public eStatus Status { get; set; } = eStatus.New;

        /// <summary>
        /// One of four fixed entries whose id is an eBsAdditions value and whose code is
        /// BSModel.FromType of that same value; None has an empty name.
        /// </summary>
        public static ClientDto Select = new ClientDto
        {
            xclient_id = (int)eBsAdditions.Select,
            xclient_code = BSModel.FromType(eBsAdditions.Select),
            xclient_name = "Select Client"
        };
        public static ClientDto New = new ClientDto
        {
            xclient_id = (int)eBsAdditions.New,
            xclient_code = BSModel.FromType(eBsAdditions.New),
            xclient_name = "New Client"
        };

        public static ClientDto Default = new ClientDto
        {
            xclient_id = (int)eBsAdditions.Default,
            xclient_code = BSModel.FromType(eBsAdditions.Default),
            xclient_name = "Default Client"
        };
        public static ClientDto None = new ClientDto
        {
            xclient_id = (int)eBsAdditions.None,
            xclient_code = BSModel.FromType(eBsAdditions.None),
            xclient_name = ""
        };


    }
    public static class ClientModelExtensions
    {
        /// <summary>
        /// Appends one ClientDto per row to lDto without clearing it first. Calling Init twice on
        /// one model lists each client twice, and an empty table adds nothing.
        /// </summary>
        public static void Init(this ClientModel model_, DataTable dt_)
        {
            foreach (DataRow row in dt_.Rows)
            {
                model_.lDto.Add(new ClientDto
                {
                    xclient_id = row.ToInt("xclient_id"),
                    xclient_guid = row.ToDbString("xclient_guid"),
                    xclient_name = row.ToDbString("xclient_name"),
                    xclient_code = row.ToDbString("xclient_code"),
                    xclient_facility = row.ToInt("xclient_facility"),
                    xclient_dtcreated = row.DbToDateTime("xclient_dtcreated"),
                    xclient_labelprinter = row.ToDbString("xclient_labelprinter"),
                    xclient_printer = row.ToDbString("xclient_printer"),
                    xclient_flags = row.ToInt("xclient_flags"),
                    xClient_IP = row.ToDbString("xClient_IP"),
                    lastmodified = row.DbToDateTime("lastmodified"),
                    Status = eStatus.Persistent
                });
            }
        }
    }
}
