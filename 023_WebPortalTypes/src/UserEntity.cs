/*
 * Row type for the user table, with the home page held in home_page. WebPortalUser maps the same
 * table but names that field action_name.
 */
using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    [Table("user")]
    public class UserEntity
    {
        [Key]
        public int    user_id      { get; set; }

        public bool   enabled      { get; set; }
        public string user_code    { get; set; }
        public string user_fname   { get; set; }
        public string user_lname   { get; set; }
        public string full_name    { get; set; }
        public string username     { get; set; }
        public string password     { get; set; }
        public string home_page    { get; set; }
    }
}
