/*
 * Read model for a user. fullName is computed on each read from the first and last names.
 */
namespace WebPortal.Types
{
    public class UserViewModel
    {
        public int                      id          { get; set; }
        public string                   code        { get; set; }
        public string                   username    { get; set; }
        public string                   firstName   { get; set; }
        public string                   lastName    { get; set; }
        public string                   fullName    => firstName + " " + lastName;
        public string                   homePage    { get; set; }
        public bool                     enabled     { get; set; }
        public WebPortalUser.PermissionList Permissions { get; set; }
    }
}
