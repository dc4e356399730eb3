/*
 * ValueListResponse over SaveUpdateError items, adding no members of its own.
 */
namespace WebPortal.Types
{
    public class InsertOrUpdateResp : ValueListResponse<SaveUpdateError>
    {
        public InsertOrUpdateResp() : base()
        {

        }
    }
}
