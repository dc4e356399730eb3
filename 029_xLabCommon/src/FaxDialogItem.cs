/*
 * Pairs a fax number with a display name for the selection dialog.
 */
namespace xLab.Common
{
    public class FaxDialogItem
    {
        public string faxNumber { get; set; }
        public string faxName { get; set; }
    }
}
