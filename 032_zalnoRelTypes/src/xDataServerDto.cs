/*
 * Maps one row of the xdataserver table for Dapper.Contrib. Status holds connection state only in
 * memory and starts as Disconnected.
 */
using System;
using Dapper.Contrib.Extensions;
using xLab.Enums;

namespace xLab.Types
{
    [Table("xdataserver")]
    public class xDataServerDto
    {
        [Key]
        public int xds_id { get; set; }
        public string xds_guid { get; set; }
        public string xds_ip { get; set; }
        public string xds_port { get; set; }
        public string xds_name { get; set; }
        public bool xds_tls { get; set; }
        public DateTime xds_dtcreated { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Write(false) leaves Status out of Dapper.Contrib inserts and updates, so its value is
        /// never stored in the table.
        /// </summary>
        [Write(false)]
        public eStatus Status { get; set; } = eStatus.Disconnected;
    }
}
