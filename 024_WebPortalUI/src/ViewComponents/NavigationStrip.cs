/*
 * Fetches navigation entries for the current user's client id and user id, then renders the
 * NavigationStrip view with a tuple of the entries array and false.
 */
using System.Linq;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;

using WebPortal.Services;

namespace WebPortal.UI.ViewComponents
{
	public class NavigationStrip : ViewComponent
	{
		private readonly ApiService api;

		public NavigationStrip(
			ApiService api_)
		{
			api = api_;
		}

		public async Task<IViewComponentResult> InvokeAsync()
		{
			return View("NavigationStrip",
				((await api.GetNavStripFor(
					UserClaimsPrincipal.GetClientId(),
					UserClaimsPrincipal.GetUserId())).ToArray(),
				false));
		}
	}
}
