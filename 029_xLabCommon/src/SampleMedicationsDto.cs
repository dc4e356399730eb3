/*
 * Data holder for one medication entry on a sample, combining medication fields (name, class, all
 * flag) with nullable link and hour fields; a new instance starts with an empty name, nulls and
 * status New.
 */
using xLab.Enums;

namespace xLab.Common
{
    /// <summary>
    /// Data Model Info for Medications
    /// </summary>
    public class SampleMedicationsDto
    {
        //Medications      
        public string pmed_name { get;  set; } = string.Empty;       
        public int? pmed_class { get; set; } = default;
        public int? sd_idx { get; set; } = default;
        public int? sd_sid { get; set; } = default;
        public int? sd_mid { get; set; } = default;
        public int? sd_hrs { get; set; } = default;

        public bool pmed_all { get;  set; } = false;
        public eStatus Status { get; set; } = eStatus.New;  // Object Status
    }
}
