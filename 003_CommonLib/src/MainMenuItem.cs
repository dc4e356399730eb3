/*
 * Plain data holders for menu entries, users, user groups and group-to-menu links; each field is a
 * container whose value is set and read through Set and Get, as MainMenuHelper does when it maps
 * mainmenu rows onto MainMenuItem and binds UserGroupMenu values into xgrptomenu. The types carry
 * no logic and no checks of their own.
 */
using xLabShared;


namespace CommonLib
{
    /// <summary>
    /// One mainmenu row; the field names follow its columns.
    /// </summary>
    public class MainMenuItem
    {
        public NullableInt32Container m_ID = new NullableInt32Container();
        public StringContainer m_Item = new StringContainer();
        public StringContainer m_Text = new StringContainer();
        public StringContainer m_Tag = new StringContainer();
        /// <summary>
        /// Non-nullable, unlike m_ID and m_FormID; readChildren matches children by this value
        /// against the parent's m_ID, and getStartUpMenus leaves out rows whose m_Parent is 0.
        /// </summary>
        public Int32Container m_Parent = new Int32Container();
        public StringContainer m_Device = new StringContainer();
        public NullableInt32Container m_FormID = new NullableInt32Container();
        public StringContainer m_type = new StringContainer();
    }
    public class Users
    {
        public NullableInt32Container UID = new NullableInt32Container();
        public StringContainer UFname = new StringContainer();
        public StringContainer ULname = new StringContainer();
        public StringContainer ULogin = new StringContainer();
        public StringContainer UPassword = new StringContainer();
        public StringContainer UPermission = new StringContainer();
        public NullableInt32Container UType = new NullableInt32Container();
        public StringContainer USignPass = new StringContainer();
        public StringContainer USignature = new StringContainer();
        public StringContainer Ucode = new StringContainer();
        public Int32Container ugroup = new Int32Container();
        public NullableInt32Container ustartup = new NullableInt32Container();
    }
    public class UserGroup
    {
        public NullableInt32Container grp_id = new NullableInt32Container();
        public StringContainer grp_name = new StringContainer();
        public NullableInt32Container gro_permissions = new NullableInt32Container();
        /// <summary>
        /// The group's menu links, one UserGroupMenu per entry.
        /// </summary>
        public ABList<UserGroupMenu> menulist = new ABList<UserGroupMenu>();
    }
    public class UserGroupMenu
    {
        public NullableInt32Container grp_id = new NullableInt32Container();
        /// <summary>
        /// x_grp and x_menu are the two values insertGrpToMenu writes into the x_grp and x_menu
        /// columns of xgrptomenu.
        /// </summary>
        public NullableInt32Container x_grp = new NullableInt32Container();
        public NullableInt32Container x_menu = new NullableInt32Container();
    }



}
