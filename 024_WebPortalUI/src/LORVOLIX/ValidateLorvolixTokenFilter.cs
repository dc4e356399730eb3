/*
 * Guards actions by checking the X-LORVOLIX-TOKEN header: the attribute builds the filter through
 * dependency injection so it gets an ApiService, and the filter decodes the header, regenerates
 * the expected token for the named client, and rejects any mismatch with a 401 problem result.
 */
using System;
using System.Text;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.Extensions.Primitives;
using WebPortal.Services;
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
        private readonly ApiService api;

        public ValidateLorvolixTokenFilter(ApiService api_)
        {
            api = api_;
        }

        public void OnAuthorization(AuthorizationFilterContext context)
        {
            context.HttpContext.Request.Headers.TryGetValue("X-LORVOLIX-TOKEN", out var lorvolixToken);
            // The token is base64 of "clientId:password" and must be the one GenerateLorvolixAuthToken
            // makes from that client's LORVOLIX credential; a client without one gets no token.
            string[] client = null;
            // Splitting into at most two parts keeps any further colons inside the password; a
            // header that is not valid base64 leaves client null.
            try { client = Encoding.UTF8.GetString(Convert.FromBase64String(lorvolixToken.ToString())).Split(':', 2); }
            catch (FormatException) { }
            // A decoded "abc:" gives an empty password and is rejected before any lookup; the
            // async token call is blocked on synchronously.
            if (lorvolixToken.Count <= 0 || client?.Length != 2 || client[1].Length == 0
                || lorvolixToken.ToString() != api.GenerateLorvolixAuthToken(client[0]).GetAwaiter().GetResult())
            {
                var error = new ApiProblemDetails
                {
                    Title = "Authentication error",
                    Detail = "Bad token",
                    Status = 401,
                };
                // Setting Result stops the request here; leaving it unset lets the action run.
                context.Result = error.ToObjectResult();
            }
        }
    }
}
