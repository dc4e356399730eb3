/*
 * Save or update error, naming the field involved and giving error text.
 */
namespace WebPortal.Types
{
    public class SaveUpdateError
    {
        public int ErrorCode { get; set; }

        public string FieldName { get; set; }

        public string ErrorText { get; set; }
    }
}
