/*
 * Declares an async image fetch by URL, with an optional forced refresh.
 */
using System.Threading.Tasks;

namespace Dranovex.Mobile.Domain.Services.Interfaces
{
    public interface IImageService
    {
        Task<byte[]> GetImageAsync(string imageUrl, bool forceRefresh = false);
    }
}
