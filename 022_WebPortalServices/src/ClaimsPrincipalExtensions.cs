/*
 * Reads single claim values from a ClaimsPrincipal. Each named accessor passes one WpClaimTypes
 * constant to GetClaim and returns its value, or null.
 */
using WebPortal.Types;
using System.Security.Claims;

namespace WebPortal.Services
{
    public static class ClaimsPrincipalExtensions
    {
		/// <summary>
		/// Returns the first claim whose type equals claim_ exactly, using case-sensitive ordinal
		/// comparison. Later duplicates are ignored, and a missing claim gives null through ?.;
		/// principal_ itself must not be null.
		/// </summary>
		public static string GetClaim ( this ClaimsPrincipal principal_, string claim_ ) => principal_.FindFirst ( claim => claim.Type == claim_ ) ?.Value;

		/// <summary>
		/// Null when absent; LorvolixHttpClient takes its ClientId from here.
		/// </summary>
		public static string GetClientId ( this ClaimsPrincipal principal_ ) => principal_.GetClaim ( WpClaimTypes.ClientId );

        public static string GetUserId ( this ClaimsPrincipal principal_ ) => principal_.GetClaim ( WpClaimTypes.UserId );

        public static string GetFullName ( this ClaimsPrincipal principal_ ) => principal_.GetClaim ( WpClaimTypes.FullName );

        public static string GetPhysicianId ( this ClaimsPrincipal principal_ ) => principal_.GetClaim ( WpClaimTypes.PhysicianId );
    }
}
