/*
 * Inbox request type that adds nothing to SyncfusionGridReqModel's members.
 */
namespace WebPortal.Types
{
    public class InboxReqModel: SyncfusionGridReqModel
    {
        public InboxReqModel(): base()
        {
        }
    }
}
