/*
 * Serves image bytes by handing every request to an injected image cache, passing the URL and the
 * force-refresh flag through unchanged.
 */
using System.Threading.Tasks;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Infrastructure;

namespace Dranovex.Mobile.Domain.Services
{
    public class ImagesService : IImageService
    {

        private readonly IImageCache _cache;

        public ImagesService(IImageCache imageCache)
        {
            this._cache = imageCache;
        }

        public async Task<byte[]> GetImageAsync(string imageUrl, bool forceRefresh = false)
        {
            return await _cache.GetImage(imageUrl, forceRefresh);
        }
    }
}
