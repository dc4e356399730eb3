/*
 * Holds plain data for genes and their linked results, with no database code. A GeneDto keeps its
 * GeneToResultDto rows in the results list, and both types start with Status insert. GeneRef
 * carries name, ncbi, cpt and modifier, but has no id or status.
 */
using MySqlClient;
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Data.SqlTypes;
using xLab.Enums;

using static xLab.Common.QSCommonEnv;

namespace xLab.Common
{
    public class GeneDto
    {
        public int? idx { get; set; }
        public string name { get; set; } = string.Empty;
        public string cpt { get; set; } = string.Empty;
        public string modifier { get; set; } = string.Empty;
        public DateTime lastmodified { get; set; } = DateTime.MinValue;

        public eStatus Status { get; set; } = eStatus.insert;

        public List<GeneToResultDto> results = new List<GeneToResultDto>();
        public GeneDto() { }

    }
    public class GeneToResultDto
    {
        public int? idx { get; set; }
        public int? geneidx { get; set; }
       
        public int? rsid { get; set; }
        public string ncbi { get; set; } = string.Empty;
        
        public eStatus Status { get; set; } = eStatus.insert;
        public GeneToResultDto() { }
    }
    public class GeneRef
    {
        public string name { get; set; }
        public string ncbi { get; set; }
        public string cpt { get; set; }
        public string modifier { get; set; }
    }
}
