/*
 * Exception that carries an ApiProblemDetails payload; its Message is not built from that payload.
 */
using System;

namespace WebPortal.Types
{
	public class ApiProblemDetailsException : Exception
	{
		public ApiProblemDetails ProblemDetails { get; }

		public ApiProblemDetailsException(ApiProblemDetails pd_)
			=> ProblemDetails = pd_;
	}
}
