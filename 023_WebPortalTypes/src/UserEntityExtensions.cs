/*
 * Maps a WebPortalUser to a UserViewModel, copying action_name into homePage. The view's
 * Permissions list is rebuilt so that it holds one entry per defined flag in the effective access
 * mask.
 */
namespace WebPortal.Types
{
    public static class UserEntityExtensions
    {
        public static UserViewModel ToViewModel(this WebPortalUser entity_)
        {
            if (entity_ == null)
                return null;

            var viewModel = new UserViewModel
                            {
                                id        = entity_.user_id,
                                code      = entity_.user_code,
                                firstName = entity_.user_fname,
                                lastName  = entity_.user_lname,
                                username  = entity_.username,
                                homePage  = entity_.action_name,
                                enabled   = entity_.enabled,
                            };
            // A non-empty Permissions list wins, and its flags are ORed together; otherwise acl is
            // used. For example, Orders and Inbox give 1|4 = 5, which becomes [Orders, Inbox]. A
            // null list makes the comparison false, so acl is used.
            viewModel.Permissions = WebPortalUser.PermissionList.FromAcl((int)( entity_.Permissions?.Count > 0 ? (WebPortalUser.eACL)entity_.Permissions.Serialize() : entity_.acl) );

            return viewModel;
        }
    }
}
