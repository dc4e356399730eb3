/*
 * Plain settings record for one workstation. It holds nullable ids for instrument, facility and
 * sample type, a download flag, and enum values for type, status and reference. Unlike TestsDto,
 * its strings have no initializer, so they start null.
 */
namespace xLab.Common
{
    public class WorkStation
    {
        public int? w_id { get; set; }
        public string w_code { get; set; }
        public string w_name { get; set; }
        public int? w_instrument { get; set; }
        public WorkstationDownloadType w_type { get; set; }
        public WorkstationStatus w_status { get; set; }
        public int? w_facility { get; set; }
        public bool w_download { get; set; }
        public int? w_sampletype { get; set; }
        public WorkstationRefBy w_referenceby { get; set; }
    }
}
