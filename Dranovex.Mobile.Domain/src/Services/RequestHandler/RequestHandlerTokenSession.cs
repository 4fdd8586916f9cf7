/*
 * Decorator that throws UnauthorizedAccessException for a failed result with status 401
 * Unauthorized and otherwise hands the result to the wrapped handler. Wrapping
 * RequestHandlerSimple adds that handler's timeout check as well.
 */
using System;
using System.Net;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;

namespace Dranovex.Mobile.Domain.Services.RequestHandler
{
    public class RequestHandlerTokenSession : IRequestHandler
    {
        private readonly IRequestHandler _validator;

        public RequestHandlerTokenSession(IRequestHandler validator)
        {
            _validator = validator;
        }

        public RestResult<T> ValidateRequest<T>(RestResult<T> result)
        {
            if (!result.IsSuccessResult)
            {
                if (result.HttpStatusCode == HttpStatusCode.Unauthorized)
                    throw new UnauthorizedAccessException();
            }

            // The 401 check runs first, so an unauthorized failure never reaches the inner
            // handler.
            return _validator.ValidateRequest(result);
        }
    }
}
