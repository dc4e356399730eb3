/*
 * Decides which eStatus results from asking to move one status to another. Active, Inactive and
 * Locked move freely among themselves, and any other request leaves them as they are. OutOfService
 * stays only when asked to stay, and drops to None otherwise; Error and unlisted values never
 * change.
 */
using xLab.Enums;

namespace xLab.Common
{
    public static class eStatusExtensions
    {
        public static eStatus eStatusChangeState(this eStatus status, eStatus toState)
        {
            switch (status)
            {
                case eStatus.OutOfService:
                    // E.g. OutOfService asked to become Active gives None.
                    if (toState != eStatus.OutOfService) return eStatus.None;
                    return status;

                case eStatus.None:
                    // Inactive requested from None gives OutOfService, not Inactive; any other
                    // request keeps None.
                    if (toState != eStatus.Inactive) return eStatus.None;
                    return eStatus.OutOfService;

                case eStatus.Locked:
                    if ((toState == eStatus.Inactive | toState == eStatus.Active | toState == eStatus.Locked)) { return toState; }
                    return status;

                case eStatus.Inactive:
                    if ((toState == eStatus.Active | toState == eStatus.Locked | toState == eStatus.Inactive)) { return toState; }
                    return status;

                case eStatus.Active:
                    if ((toState == eStatus.Inactive | toState == eStatus.Locked | toState == eStatus.Active)) { return toState; }
                    return status;

                case eStatus.Error:
                    return status;

                default:
                    return status;
            }
        }

    }
}
