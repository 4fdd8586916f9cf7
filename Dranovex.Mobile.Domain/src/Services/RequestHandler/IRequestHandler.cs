/*
 * Contract for checking a RestResult and returning one of the same type.
 */
using Dranovex.Api.Client.Result;

namespace Dranovex.Mobile.Domain.Services.RequestHandler
{
    public interface IRequestHandler
    {
        RestResult<T> ValidateRequest<T>(RestResult<T> result);
    }
}
