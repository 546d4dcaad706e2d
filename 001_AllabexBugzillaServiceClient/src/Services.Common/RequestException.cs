using System;
using System.Net;

namespace Allabex.Services.Common.Exceptions
{
    /// <summary>
    /// A service answered a request with a non-success status.
    /// </summary>
    public class RequestException : Exception
    {
        public RequestException(string uri, HttpStatusCode statusCode, string reason, string body)
            : base($"{uri}: {(int)statusCode} {reason}. {body}")
        {
        }
    }
}
