/*
 * Wraps an ApiProblemDetails in an ObjectResult whose HTTP status is the problem's Status.
 */
using Microsoft.AspNetCore.Mvc;

using WebPortal.Types;

namespace WebPortal.UI.Extensions
{
	public static class ApiProblemDetailsExtensions
	{
		public static ObjectResult ToObjectResult(
			this ApiProblemDetails pd_)
		{
			return new ObjectResult(pd_)
			{
				StatusCode = pd_.Status
			};
		}
	}

}
