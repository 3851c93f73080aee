using RestSharp;
using System;
using System.Net;

namespace Talvano.Webshop.Client.Library.Models
{
    /// <summary>
    /// A request the webshop refused or that failed; the message is the response body.
    /// </summary>
    public class HttpException : Exception
    {
        public HttpStatusCode Status { get; set; }
        public ResponseStatus ResponseStatus { get; set; }
        public string Content { get; set; }
        public string Error { get; set; }

        public HttpException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
