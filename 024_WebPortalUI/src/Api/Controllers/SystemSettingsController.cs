/*
 * Reads client settings at three levels, all by GET: every setting, the settings of one module, or
 * one parameter within a module. Each is fetched from ApiService with the client id from User.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Logging;
using System.Threading.Tasks;
using WebPortal.Services;

namespace WebPortal.UI.Api.Controllers
{
    [ApiController]
    [Route("/api/wp2")]
    [Authorize]
    [ValidateAntiForgeryToken]
    public class SystemSettingsController : ControllerBase
    {
        private readonly ApiService api;
        private readonly ILogger<SystemSettingsController> log;

        public SystemSettingsController(ApiService api_, ILogger<SystemSettingsController> log_)
        {
            api = api_;
            log = log_;
        }

        [HttpGet("settings/list")]
        public async Task<ActionResult> GetAllSettings()
        {
            var clientId = User.GetClientId();
            var settings = await api.GetAllSettings(clientId);
            return Ok(settings);
        }


        /// <summary>
        /// The literal route settings/list takes precedence, so a module named "list" cannot be
        /// read through this action; that path returns all settings instead.
        /// </summary>
        [HttpGet("settings/{module}")]
        public async Task<ActionResult> GetSettingsByModule([FromRoute(Name = "module")] string moduleName_)
        {
            var clientId = User.GetClientId();
            var settings = await api.GetSettingsByModule(clientId, moduleName_);
            return Ok(settings);
        }

        /// <summary>
        /// Both route segments are passed on as strings; for settings/lab/timeout the module is
        /// "lab" and the parameter is "timeout".
        /// </summary>
        [HttpGet("settings/{module}/{param}")]
        public async Task<ActionResult> GetSetting([FromRoute(Name = "module")] string moduleName_, [FromRoute(Name = "param")] string paramName_)
        {
            var clientId = User.GetClientId();
            var setting = await api.GetSetting(clientId, moduleName_, paramName_);
            return Ok(setting);
        }
    }
}
