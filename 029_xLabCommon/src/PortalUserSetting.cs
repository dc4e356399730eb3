/*
 * Declares the web portal command, event, access-right and review-state enums used across the
 * common library.
 */
using System;

namespace xLab.Common
{
    public enum WebPortalCommand
    {
        None,
        PatientResults,
    }
    public enum eWebPortal
    {
        None,
        Login,
        OrderAvailable,
        NewResults,
    }

    /// <summary>
    /// The values are distinct powers of two, so rights combine with bitwise OR, for example Orders
    /// | InBox = 5.
    /// </summary>
    [Flags]
    public enum eACL
    {
        None = 0,
        Orders = 1,
        Collections = 2,
        InBox = 4,
        Dashboard = 8,
        Admin = 16,
        Logout = 32,

        AdminUsers = 64,
        AdminPhysicians = 128,
        AdminSystemSettings = 256
    }

    public enum eReviewedStatus
    {
        none,
        NotReviewed,
        Reviewed
    }
}
