/*
 * Response carrying a sample report as raw file bytes.
 */
namespace WebPortal.Types
{
    public class SampleReportRespModel
    {
        public byte[] file_data { get; set; }
    }
}
