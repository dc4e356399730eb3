/*
 * Holds one group's id, name and permissions in container fields, plus a status that starts as
 * Empty until a loader marks it Current.
 */
using xLabShared;
using xLab.Enums;

namespace CommonLib
{
    //Contains group information
    public class Group
    {
        #region Variables
        public NullableInt32Container grp_id = new NullableInt32Container();
        public StringContainer grp_name = new StringContainer();
        public NullableInt32Container grp_permissions = new NullableInt32Container();

        #endregion

        public eStatus status;

        public Group() 
        {
            status = eStatus.Empty;
                    }
    }
}
