/*
 * Gives API services a shared way to run requests: CallApi runs a request under a 30-second
 * overall timeout wrapped around a retry policy, ensures the session before each attempt and
 * validates the result through the injected request handler. Session and connectivity checks go to
 * the authentication helper.
 */
using System;
using System.Net;
using System.Threading.Tasks;
using Polly;
using Polly.Timeout;
using Dranovex.Api.Client.Result;
using Dranovex.Mobile.Domain.Services.RequestHandler;

namespace Dranovex.Mobile.Domain.Services
{
    public class ServiceBase : IServiceBase
    {
        private const int RetryCount = 2;
        private const int WaitTime = 2;

        private readonly IRequestHandler _validator;
        private MorpheusAuthenticationHelper _morpheusAuthenticationHelper;


        public ServiceBase(MorpheusAuthenticationHelper morpheusAuthenticationHelper,
                           IRequestHandler validator)
        {
            _morpheusAuthenticationHelper = morpheusAuthenticationHelper;
            _validator = validator;
        }

        public Task<bool> EnsureSessionClient() => _morpheusAuthenticationHelper.EnsureSession();

        public Task<bool> RefreshToken() => _morpheusAuthenticationHelper.RefreshToken();

        public bool IsConnectionAvalaible => _morpheusAuthenticationHelper.IsConnectionAvalaible;

        /// <summary>
        /// The request is started inside the retry delegate, so each retry sends a new request.
        /// </summary>
        protected async Task<RestResult<T>> CallApi<T>(Func<Task<RestResult<T>>> func = null)
        {
            AsyncTimeoutPolicy overallTimeoutPolicy = Policy.TimeoutAsync(30);

            // Only WebException and TaskCanceledException are retried, at most RetryCount (2)
            // times, with waits of 2^attempt seconds: 2 s before the second try, then 4 s before
            // the third.
            var waitAndRetryPolicy = Policy.Handle<WebException>()
                                           .Or<TaskCanceledException>()
                                           .WaitAndRetryAsync(RetryCount, retryAttempt => TimeSpan.FromSeconds(Math.Pow(2, retryAttempt)));

            // With the timeout outermost, its 30 seconds span all attempts and the waits between
            // them.
            var combinedPolicy = overallTimeoutPolicy.WrapAsync(waitAndRetryPolicy);

            return await combinedPolicy.ExecuteAsync(async () =>
            {
                if (await EnsureSessionClient())
                {
                    var result = await func();
                    return _validator.ValidateRequest(result);
                }

                // Returned without calling func when the session can't be ensured, so callers get
                // null rather than a failed result.
                return null;
            });
        }
    }
}
