/*
 * A GET ends the cookie session and sends the user to the Login page; antiforgery validation is
 * off for it.
 */
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;

namespace WebPortal.UI.Pages
{
    [IgnoreAntiforgeryToken]
    public class Logout : BasePageModel
    {
        public async Task<ActionResult> OnGet()
        {
            await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);

            return RedirectToPage("Login");
        }
    }
}
