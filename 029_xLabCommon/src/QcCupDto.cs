/*
 * Describes a QC cup row with nullable ids, cup, sequence and tray-cup text, a reference kind,
 * status text, a creation time and an eStatus field. It also holds qcrlist, which starts as an
 * empty list of QcCresultsDto entries.
 */
using System;
using System.Collections.Generic;
using MySqlClient;
using prineTia.Framework;
using System.Runtime.CompilerServices;
using xLab.Enums;
using Newtonsoft.Json;
using System.Diagnostics.Eventing.Reader;

namespace xLab.Common
{
    public class QcCupDto
    {
        public List<QcCresultsDto> qcrlist = new List<QcCresultsDto>();
        public int? qcc_id { get; set; }
        public int? qcc_qcmid { get; set; }
        public int? qcc_instid { get; set; }
        public string qcc_cup { get; set; }
        public string qcc_seq { get; set; }
        public string qcc_traycup { get; set; }
        public int? qcc_wid { get; set; }
        public WorkstationRefBy qcc_referenceby;
        public string qcc_status { get; set; }
        public DateTime qcc_dtcreated { get; set; }
        public eStatus status;
    }
}
