/*
 * Maps the user table for Dapper.Contrib, and defines the eACL access flags and a permission list
 * that converts to and from those flags. acl is not written to the database. Serialize ORs the
 * flags of every entry into an int, so duplicate entries collapse. FromAcl does the reverse: it
 * adds one named entry for each nonzero defined flag set in the value.
 */
using System;
using System.Collections.Generic;
using Dapper.Contrib.Extensions;


namespace WebPortal.Types
{
    [Table("user")]
    public class WebPortalUser
    {
        /// <summary>
        /// One bit per area. For example, Orders | Inbox | Admin is 1 + 4 + 16 = 21.
        /// </summary>
        [Flags]
        public enum eACL
        {
            None                = 0,
            Orders              = 1 << 0,
            Collections         = 1 << 1,
            Inbox               = 1 << 2,
            Dashboard           = 1 << 3,
            Admin               = 1 << 4,
            Logout              = 1 << 5,
            AdminUsers          = 1 << 6,
            AdminPhysicians     = 1 << 7,
            AdminSystemSettings = 1 << 8,
        }


        [Key]
        public int    user_id      { get; set; }

        public bool   enabled      { get; set; }
        public string user_code    { get; set; }
        public string user_fname   { get; set; }
        public string user_lname   { get; set; }
        public string full_name    { get; set; }
        public string username     { get; set; }
        public string password     { get; set; }
        public string action_name  { get; set; }

        [Write(false)]
        public eACL acl { get; set; }

        public PermissionList Permissions { get; set; } = new PermissionList();

        public class Permission
        {
            public eACL  Acl  { get; set; }
            public string Name { get; set; }
        }

        public class PermissionList : List< Permission >
        {
            public int Serialize()
            {
                var result = eACL.None;
                foreach( var p in this )
                    result |= p.Acl;

                return (int)result;
            }


            public static PermissionList FromAcl(eACL value_) => FromAcl( (int)value_ );
            /// <summary>
            /// Skips None and any flag not set. Bits that match no defined flag, such as 512, are
            /// dropped, so 512 gives an empty list.
            /// </summary>
            public static PermissionList FromAcl(int value_)
            {
                var acl = (eACL)value_;

                var permissions = new PermissionList();
                foreach( eACL v in Enum.GetValues( typeof( eACL ) ) )
                {
                    if( ( (int)v == 0 ) || ( ( acl & v ) == 0 ) )
                        continue;

                    permissions.Add(new Permission {Acl = v, Name = Enum.GetName(typeof(eACL), v)});
                }

                return permissions;
            }
        }
    }
}
