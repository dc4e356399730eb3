/*
 * For requests whose Authorization header starts with "Bearer", adds an antiforgery policy at the
 * last filter scope. ASP.NET Core's antiforgery filters act only when they are the closest
 * IAntiforgeryPolicy. This added policy therefore makes them skip token validation for such
 * requests, while other requests keep normal antiforgery checks.
 */
using System;

using Microsoft.AspNetCore.Mvc.Filters;
using Microsoft.AspNetCore.Mvc.ViewFeatures;
using Microsoft.Net.Http.Headers;

namespace WebPortal.UI.Services
{
	public class SkipAntiForgeryForJwtFilterProvider : IFilterProvider
	{
		public int Order => 999;

		public void OnProvidersExecuting(
			FilterProviderContext context)
		{
			if (context == null)
			{
				throw new ArgumentNullException(nameof(context));
			}

			// Actions without filter descriptors get nothing added.
			if (context.ActionContext.ActionDescriptor.FilterDescriptors is not null)
			{
				var headers = context.ActionContext.HttpContext.Request.Headers;
				if (headers.TryGetValue(HeaderNames.Authorization, out var auth_header) &&
					auth_header.Count > 0 &&
					auth_header[0].StartsWith("Bearer", StringComparison.OrdinalIgnoreCase))
				{
					var descriptor = new FilterDescriptor(
						SkipAntiforgeryPolicy.Instance, FilterScope.Last);
					var item = new FilterItem(descriptor, SkipAntiforgeryPolicy.Instance);

					context.Results.Add(item);
				}
			}
		}

		public void OnProvidersExecuted(
			FilterProviderContext context)
		{
		}

		private class SkipAntiforgeryPolicy : IAntiforgeryPolicy, IAsyncAuthorizationFilter
		{
			/// <summary>
			/// One shared instance; its authorization step does nothing, and only its presence as
			/// the closest policy matters.
			/// </summary>
			public static SkipAntiforgeryPolicy Instance { get; } = new SkipAntiforgeryPolicy();

			public System.Threading.Tasks.Task OnAuthorizationAsync(
				AuthorizationFilterContext context)
			{
				return System.Threading.Tasks.Task.CompletedTask;
			}
		}
	}
}
