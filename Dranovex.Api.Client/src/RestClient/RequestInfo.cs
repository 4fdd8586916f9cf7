/*
 * Carries the final URL, HTTP method, response status and sent request headers of one request to
 * RequestPerformed handlers.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;

namespace Dranovex.Api.Client.RestClient
{
    public class RequestInfo : EventArgs
    {
        public string Url { get; set; }
        public HttpMethod Method { get; set; }
        public HttpStatusCode HttpStatus { get; set; }
        public HttpHeaders RequestHeaders { get; set; }
    }
}
