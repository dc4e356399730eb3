/*
 * Defines the add and edit forms for a portal user, and their mapping to WebPortalUser. Both forms
 * carry the same fields, and the edit form adds the id. On the edit form the password pair is
 * optional, while Compare still requires confirmPassword to equal password. In both mappings
 * full_name is built as first name, a space, then last name, so a null first name gives " Smith".
 * homePage is stored in action_name. Permissions are rebuilt from the acl flags, one entry per set
 * flag.
 */
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;


namespace WebPortal.Types
{
    public class UserAddModel
    {
        [Required]
        [Display(Name = "Code")]
        [MaxLength(12)]
        public string code { get; set; }


        [Required]
        [Display(Name = "First name")]
        [MaxLength(100)]
        public string firstName { get; set; }


        [Required]
        [Display(Name = "Last name")]
        [MaxLength(100)]
        public string lastName { get; set; }


        [Required]
        [Display(Name = "Username")]
        public string username { get; set; }


        /// <summary>
        /// Required on the add form only. UserEditModel leaves the password unrequired.
        /// </summary>
        [Required]
        [Display(Name = "Password")]
        [DataType(DataType.Password)]
        public string password { get; set; }


        /// <summary>
        /// Validation fails unless this equals password.
        /// </summary>
        [Required]
        [Compare("password")]
        [Display(Name = "Confirm password")]
        [DataType(DataType.Password)]
        public string confirmPassword { get; set; }


        [Required]
        [Display(Name = "Home page")]
        public string homePage { get; set; }


        /// <summary>
        /// The JSON field is chkEnabled while the C# name is enabled.
        /// </summary>
        [Display(Name = "Enabled")]
        [JsonProperty("chkEnabled")]
        public bool enabled { get; set; }


        /// <summary>
        /// Bit flags from WebPortalUser.eACL. The ToEntity mappings expand them into a Permissions
        /// list.
        /// </summary>
        public WebPortalUser.eACL acl { get; set; }
    }


    public class UserEditModel
    {
        [Required]
        [Display(Name = "Id")]
        public int id { get; set; }

        [Required]
        [Display(Name = "Code")]
        [MaxLength(12)]
        public string code { get; set; }


        [Required]
        [Display(Name = "First name")]
        [MaxLength(100)]
        public string firstName { get; set; }


        [Required]
        [Display(Name = "Last name")]
        [MaxLength(100)]
        public string lastName { get; set; }


        [Required]
        [Display(Name = "Username")]
        public string username { get; set; }

        /// <summary>
        /// Not required here, so an edit can submit it blank. The value is still copied to the
        /// entity as given.
        /// </summary>
        [DataType(DataType.Password)]
        [Display(Name = "Password")]
        public string password { get; set; }


        [Compare("password")]
        [Display(Name = "Confirm password")]
        [DataType(DataType.Password)]
        public string confirmPassword { get; set; }


        [Required]
        [Display(Name = "Home page")]
        public string homePage { get; set; }


        [Display(Name = "Enabled")]
        [JsonProperty("chkEnabled")]
        public bool enabled { get; set; }


        public WebPortalUser.eACL acl { get; set; }
    }

    public static class UserModelExtensions
    {
        /// <summary>
        /// A null model gives null. user_id is left at 0.
        /// </summary>
        public static WebPortalUser ToEntity(this UserAddModel model_)
        {
            if (model_ == null)
                return null;

            return new WebPortalUser
            {
                user_code     = model_.code,
                user_fname    = model_.firstName,
                user_lname    = model_.lastName,
                full_name     = model_.firstName + " " + model_.lastName,
                username      = model_.username,
                password      = model_.password,
                action_name   = model_.homePage,
                enabled       = model_.enabled,
                acl           = model_.acl,
                
                Permissions = WebPortalUser.PermissionList.FromAcl( model_.acl )
            };
        }

        /// <summary>
        /// Unlike the add mapping, this one copies id into user_id so the existing row is
        /// identified.
        /// </summary>
        public static WebPortalUser ToEntity(this UserEditModel model_)
        {
            return new WebPortalUser
            {
                user_id       = model_.id,
                user_code     = model_.code,
                user_fname    = model_.firstName,
                user_lname    = model_.lastName,
                full_name     = model_.firstName + " " + model_.lastName,
                username      = model_.username,
                password      = model_.password,
                action_name   = model_.homePage,
                enabled       = model_.enabled,
                acl           = model_.acl,

                Permissions   = WebPortalUser.PermissionList.FromAcl(model_.acl)
            };
        }
    }
}
