/*
 * Renders the inbox after loading the client's system date and time formats for the view. When a
 * setting is absent or has a null value, the page falls back to Defaults.DateFormat or
 * Defaults.TimeFormat.
 */
using Microsoft.AspNetCore.Mvc;
using System;
using System.Threading.Tasks;
using WebPortal.Services;
using WebPortal.Types;
using WebPortal.Types.Magic;
using WebPortal.UI.Extensions;
using System.Linq;
using System.Security.Claims;
using WebPortal.UI.Attributes;

namespace WebPortal.UI.Pages
{
    public class InboxPage : ApiServicePageModel
    {
        public string SystemDateFormat
        { get; set; }

        public string SystemTimeFormat
        { get; set; }

        public InboxPage(ApiService api_, ClaimsPrincipal user_) : base(api_, user_)
        { }

        public async Task<ActionResult> OnGet()
        {
            // The lookup is limited to the "system_settings" module for this client, and entries
            // are matched by exact name.
            var system_settings = await api.GetSettingsByModule(clientId, "system_settings");
            SystemDateFormat = system_settings.FirstOrDefault(x => x.name == "dateformat")?.value ?? Defaults.DateFormat;
            SystemTimeFormat = system_settings.FirstOrDefault(x => x.name == "timeformat")?.value ?? Defaults.TimeFormat;
            return Page();
        }
    }
}
