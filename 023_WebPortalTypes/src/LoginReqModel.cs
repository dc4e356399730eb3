/*
 * Login form fields, each required, with length limits: client id up to 10 characters, username up
 * to 20 and password up to 70. Prompt supplies placeholder text.
 */
using System.ComponentModel.DataAnnotations;

namespace WebPortal.Types
{
	/// <summary>Submitted to initiate a web-session.</summary>
	public class LoginReqModel
	{
		[Required, MaxLength(10)]
		[Display(Prompt = "Client Id")]
		public string ClientId { get; set; }

		[Required, MaxLength(20)]
		[Display(Prompt = "Username")]
		public string Username { get; set; }

		[Required, MaxLength(70)]
		[DataType(DataType.Password)]
		[Display(Prompt = "Password")]
		public string Password { get; set; }
	}
}
