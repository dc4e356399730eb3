/*
 * Handles the login form post by signing the user in with a cookie. It first clears any existing
 * cookie session. It then checks the credentials through ApiService and looks up a physician for
 * the user's code. Finally it signs in a principal whose claims carry the client, user and
 * physician ids. Bad credentials return to this page with a message in TempData.
 */
using System.Collections.Generic;
using System.Security.Claims;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Authentication;
using Microsoft.AspNetCore.Authentication.Cookies;
using Microsoft.AspNetCore.Mvc;

using WebPortal.Services;
using WebPortal.Types;

namespace WebPortal.UI.Pages
{
    /// <summary>
    /// Antiforgery validation is turned off for this page's handlers.
    /// </summary>
    [IgnoreAntiforgeryToken]
    public class Login : BasePageModel
    {
        [BindProperty]
        public LoginReqModel LoginReq { get; set; }

        [BindProperty(SupportsGet = true)]
        public string ReturnUrl { get; set; }

        public async Task<ActionResult> OnPost([FromServices] ApiService api_)
        {
            await HttpContext.SignOutAsync(CookieAuthenticationDefaults.AuthenticationScheme);

            if (ModelState.IsValid)
            {
                try
                {
                    WebPortalUser user = await api_.Login(LoginReq);

                    var physician = await api_.GetPhysicianByCode(LoginReq.ClientId, user.user_code);

                    // The physician claim is an empty string when no physician matches the user
                    // code.
                    var claims = new List<Claim>
                    {
                        new Claim(WpClaimTypes.ClientId, LoginReq.ClientId),

                        new Claim(WpClaimTypes.UserId, user.user_id.ToString()),
                        new Claim(WpClaimTypes.UserCode, user.user_code),
                        new Claim(WpClaimTypes.FullName, user.full_name),
                        new Claim(WpClaimTypes.PhysicianId, physician?.id.ToString() ?? string.Empty),
                    };

                    var id = new ClaimsIdentity(claims, CookieAuthenticationDefaults.AuthenticationScheme);
                    var principal = new ClaimsPrincipal(id);

                    await HttpContext.SignInAsync(CookieAuthenticationDefaults.AuthenticationScheme, principal);

                    // When NullIfEmptyNullOrWhitespace yields null, the redirect goes to
                    // user.action_name; LocalRedirect throws rather than redirect to a non-local
                    // URL.
                    return LocalRedirect(ReturnUrl.NullIfEmptyNullOrWhitespace() ?? user.action_name);
                }
                catch (WP2InvalidCredentialsException ex_)
                {
                    TempData["WP2InvalidCredentialsException"] = ex_.Message;
                    // Redirecting, not rendering, lets the next GET show the TempData message.
                    return RedirectToPage();
                }
            }

            return Page();
        }
    }
}
