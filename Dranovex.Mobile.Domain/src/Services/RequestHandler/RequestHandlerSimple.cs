/*
 * Innermost request check: a failed result with status 408 Request Timeout becomes a
 * TimeoutException. Every other result, failed or not, is returned unchanged.
 */
using System;
using System.Net;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;

namespace Dranovex.Mobile.Domain.Services.RequestHandler
{
    public class RequestHandlerSimple : IRequestHandler
    {
        public RestResult<T> ValidateRequest<T>(RestResult<T> result)
        {
            if (!result.IsSuccessResult)
            {
                if (result.HttpStatusCode == HttpStatusCode.RequestTimeout)
                    throw new TimeoutException();
            }

            return result;
        }
    }
}
