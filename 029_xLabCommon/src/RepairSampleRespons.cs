/*
 * Pairs an eRepairSample status with an error message.
 */
namespace xLab.Common
{
    public class RepairSampleRespons
    {
        public eRepairSample status { get; set; }
        public string error { get; set; }
    }
}
