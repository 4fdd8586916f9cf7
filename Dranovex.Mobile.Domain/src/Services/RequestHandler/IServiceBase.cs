/*
 * Session and token operations, each awaited and reporting success as bool.
 */
using System.Threading.Tasks;

namespace Dranovex.Mobile.Domain.Services.RequestHandler
{
    public interface IServiceBase
    {
        Task<bool> EnsureSessionClient();
        Task<bool> RefreshToken();
    }
}
