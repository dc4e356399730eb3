/*
 * Renders the AuthenticationStatus view with no model; Task.FromResult only wraps the synchronous
 * result.
 */
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;

namespace WebPortal.UI.ViewComponents
{
	public class AuthenticationStatus : ViewComponent
	{
		public async Task<IViewComponentResult> InvokeAsync()
		{
			return await Task.FromResult(View("AuthenticationStatus"));
		}
	}
}
