/*
 * Extends the success-or-error result with the HTTP status, response headers and validation errors
 * that RestClient fills in after each call; null dictionaries passed in become empty ones.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Dranovex.Api.Shared.Models;

namespace Dranovex.Api.Client.Result
{
    public class RestResult<TResponse> : Result<TResponse, ErrorMessageDto>
    {
        public RestResult(HttpStatusCode httpStatusCode, TResponse content, Dictionary<string, IEnumerable<string>> headers = null, Dictionary<string, IEnumerable<string>> validationErrors = null) : base(content)
        {
            HttpStatusCode = httpStatusCode;

            Headers = headers ?? new Dictionary<string, IEnumerable<string>>();
            ValidationErrors = validationErrors ?? new Dictionary<string, IEnumerable<string>>();
        }
        public RestResult(HttpStatusCode httpStatusCode, ErrorMessageDto error, Dictionary<string, IEnumerable<string>> headers = null, Dictionary<string, IEnumerable<string>> validationErrors = null) : base(error)
        {
            HttpStatusCode = httpStatusCode;

            Headers = headers ?? new Dictionary<string, IEnumerable<string>>();
            ValidationErrors = validationErrors ?? new Dictionary<string, IEnumerable<string>>();
        }

        public HttpStatusCode HttpStatusCode { get; }
        public Dictionary<string, IEnumerable<string>> Headers { get; }
        public Dictionary<string, IEnumerable<string>> ValidationErrors { get; }

        /// <summary>
        /// The success flag becomes the bool value and is also set again explicitly, so a failed
        /// result gives false with IsSuccessResult false; ErrorValue is not carried over.
        /// </summary>
        public RestResult<bool> ToBooleanRestResult()
        {
            return new RestResult<bool>(HttpStatusCode, IsSuccessResult, Headers, ValidationErrors)
            {
                IsSuccessResult = IsSuccessResult
            };
        }
        /// <summary>
        /// Runs the selector on SuccessValue even for a failed result, so the selector must handle
        /// a default value; validation errors are not passed on, which leaves an empty dictionary.
        /// </summary>
        public RestResult<T> MapResponseValue<T>(Func<TResponse, T> newResultSelector)
        {
            return new RestResult<T>(HttpStatusCode, newResultSelector.Invoke(SuccessValue), Headers)
            {
                IsSuccessResult = IsSuccessResult
            };
        }
    }

}
