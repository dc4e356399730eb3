/*
 * Empty common base through which the portal's page models derive from PageModel.
 */
using Microsoft.AspNetCore.Mvc.RazorPages;

namespace WebPortal.UI.Pages
{
	public class BasePageModel : PageModel
	{
	}
}
