using System.ComponentModel.DataAnnotations;

namespace WebPortal.Types
{
	/// <summary>Submitted to test the userinfo.</summary>
	public class AuthClientIdReq
	{
		/// <summary>
		/// Client id is limited to 10 characters, the same limit as on the login form.
		/// </summary>
		[Required, MaxLength(10)]
		public string ClientId { get; set; }
	}
}
