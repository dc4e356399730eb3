/*
 * Rejects any request that has no X-LORVOLIX-TOKEN header. The attribute marks a controller or
 * action, and MVC builds the filter through TypeFilterAttribute. The filter then sets a 401
 * problem result, which ends the request before the action runs.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Primitives;
using WebPortal.Types;
using WebPortal.UI.Extensions;

namespace LORVOLIX
{
    public class ValidateLorvolixTokenAttribute : TypeFilterAttribute
    {
        public ValidateLorvolixTokenAttribute() : base(typeof(ValidateLorvolixTokenFilter))
        {
        }
    }

    public class ValidateLorvolixTokenFilter : IAuthorizationFilter
    {
        public void OnAuthorization(AuthorizationFilterContext context)
        {
            context.HttpContext.Request.Headers.TryGetValue("X-LORVOLIX-TOKEN", out var lorvolixToken);
            // When the header is absent, TryGetValue leaves the out value as an empty
            // StringValues, so its Count is zero.
            if (lorvolixToken.Count <= 0)
            {
                var error = new ApiProblemDetails
                {
                    Title = "Authentication error",
                    Detail = "Bad token",
                    Status = 401,
                };
                context.Result = error.ToObjectResult();
            }
        }
    }
}
