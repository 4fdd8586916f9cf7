/*
 * Converts the model's HttpVerb enum to the matching HttpMethod from System.Net.Http.
 */
using System;
using System.Net.Http;

namespace Dranovex.Models.Ops
{
    public static class HttpVerbExtensions
    {
        public static HttpMethod ToHttpMethod(this HttpVerb httpVerb)
        {
            // Only Post, Put, Get and Delete convert.
            switch (httpVerb)
            {
                case HttpVerb.Post:
                    return HttpMethod.Post;
                case HttpVerb.Put:
                    return HttpMethod.Put;
                case HttpVerb.Get:
                    return HttpMethod.Get;
                case HttpVerb.Delete:
                    return HttpMethod.Delete;
                // Undefined and any other value both throw ArgumentException, with different
                // messages, so a caller can tell an unset verb from an unsupported one.
                case HttpVerb.Undefined:
                    throw new ArgumentException("Invalid HTTP Verb for HttpVerbExtensions", "HttpVerb");
                default:
                    throw new ArgumentException("Unsupported HTTP Verb for HttpVerbExtensions", "HttpVerb");
            }
        }
    }
}
