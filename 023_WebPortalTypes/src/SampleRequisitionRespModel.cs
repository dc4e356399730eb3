/*
 * Response carrying a sample requisition as raw file bytes.
 */
namespace WebPortal.Types
{
    public class SampleRequisitionRespModel
    {
        public byte[] file_data { get; set; }
    }
}
