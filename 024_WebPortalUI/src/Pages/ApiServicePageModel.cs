/*
 * Page-model base holding ApiService and the client id read once from the user's claims at
 * construction.
 */
using System.Security.Claims;

using WebPortal.Services;

namespace WebPortal.UI.Pages
{
	public class ApiServicePageModel : BasePageModel
	{
		protected readonly ApiService api;
		protected readonly string clientId;

		public ApiServicePageModel(
			ApiService api_, ClaimsPrincipal user_)
		{
			api = api_;
			clientId = user_.GetClientId();
		}
	}
}
