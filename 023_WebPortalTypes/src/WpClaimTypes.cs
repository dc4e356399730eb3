/*
 * Fixed claim type strings for the client, user id, user code, full name and physician id values.
 */
namespace WebPortal.Types
{
	public static class WpClaimTypes
	{
		public static readonly string ClientId = "WP2.ClientId";
		public static readonly string UserId = "WP2.UserId";
		public static readonly string UserCode = "WP2.UserCode";
		public static readonly string FullName = "WP2.FullName";
		public static readonly string PhysicianId = "WP2.PhysicianId";
	}
}
