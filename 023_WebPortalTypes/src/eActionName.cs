/*
 * Route paths for portal pages as compile-time constants; Logout points at the login route rather
 * than a separate path.
 */
namespace WebPortal.Types
{
	public class eActionName
	{
		public const string Orders = "/portal/orders";
		public const string Collections = "/portal/collections";
		public const string Inbox = "/portal/inbox";
		public const string Dashboard = "/portal/dashboard";
		public const string Logout = "/auth/login";
		public const string AdminUsers = "/portal/admin/users";
		public const string AdminPhysicians = "/portal/admin/physicians";
		public const string AdminSystemSettings = "/portal/admin/settings";
	}
}
