/*
 * Defines the row shape for QC cup results, with nullable ids, text result fields, a run time, dp
 * and an eStatus field. QcCResultsModel has only an empty constructor and no queries.
 */
using System;
using System.Net.Sockets;
using xLab.Common;
using xLab.Enums;
using prineTia.Connector.ClientSocket;
using prineTia.Framework;
using xWidgets;
using Newtonsoft.Json;
using MySqlClient;

namespace xLab.Common
{
    public class QcCresultsDto
    {
        public eStatus status;
        public int? qccr_id { get; set; }
        public int? qccr_qccid { get; set; }
        public int? qccr_rsid { get; set; }
        public string qccr_status { get; set; }
        public string qccr_result { get; set; }
        public DateTime qccr_dtrun { get; set; }
        public string qccr_sd { get; set; }
        public string qccr_wg { get; set; }
        public string qccr_comments { get; set; }
        public int? dp { get; set; }
    }

    public class QcCResultsModel
    {
      
        public QcCResultsModel()
        {
        }
    }
}
