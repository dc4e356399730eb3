/*
 * Turns exceptions from attribute-routed actions whose template starts with "api/" into
 * problem-details responses and marks them handled, while other routes pass through. Known
 * exception types map to fixed status codes and titles, and ApiProblemDetailsException supplies
 * its own prebuilt problem.
 */
using System;
using System.Threading.Tasks;

using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

using MySqlConnector;

using WebPortal.UI.Extensions;
using WebPortal.Services;
using WebPortal.Types;
using WebPortal.UI;

namespace WebPortal.UI.Filters
{
	public class ControllerExceptionFilter : IAsyncExceptionFilter
	{
		public Task OnExceptionAsync(
			ExceptionContext context_)
		{	// do not handle Kestrel requests, NotFound, etc.
			if (!context_.ActionDescriptor.AttributeRouteInfo!.Template!.StartsWith("api/"))
			{
				// No Result is set, so the exception keeps propagating to the framework's other
				// handlers.
				return Task.CompletedTask;
			}

			// Type is the exception's short class name, e.g. "MySqlException", and Detail its
			// message; both are replaced when the exception carries its own problem.
			var problem = new ApiProblemDetails
			{
				Type = context_.Exception.GetType().Name,
				Detail = context_.Exception.Message,
			};
			switch (context_.Exception)
			{
				case WP2ObjectExistsException _:
					problem.Status = 409;
					problem.Title = "Object already exists";
					break;
				case WP2StoredProcedureException _:
					problem.Status = 500;
					problem.Title = "SQL stored procedure error";
					break;
				case WP2NotImplementedException _:
					problem.Status = 501;
					problem.Title = "Not Implemented";
					break;
				case MySqlException mse:
					problem.Status = 500;
					problem.Title = "Internal server error";
					// Adds the driver's error code as an extra member of the problem.
					problem["MySqlErrorCode"] = mse.ErrorCode;
					break;
				case ApiProblemDetailsException pdex:
					problem = pdex.ProblemDetails;
					break;
				default:
					problem.Status = 500;
					problem.Title = "Unexpected error occured";
					break;
			}

			context_.Result = problem.ToObjectResult();
			// Marking the exception handled stops further propagation and makes this result the
			// response.
			context_.ExceptionHandled = true;

			return Task.CompletedTask;
		}
	}
}
