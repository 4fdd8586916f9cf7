using System;
using System.Net.Http;
using System.Threading.Tasks;
using Dranovex.Mobile.Infrastructure.Settings;

namespace Dranovex.Mobile.Infrastructure
{
    public interface IImageCache
    {
        Task<byte[]> GetImage(string imageUrl, bool forceRefresh = false);
    }

    /// <summary>
    /// Downloads images and keeps them in the local settings under their address, so a later call
    /// is served from there unless a refresh is forced.
    /// </summary>
    public class ImageCache : IImageCache
    {
        private static readonly HttpClient Http = new HttpClient();
        private readonly ILocalSettings _localSettings;

        public ImageCache(ILocalSettings localSettings)
        {
            _localSettings = localSettings;
        }

        public async Task<byte[]> GetImage(string imageUrl, bool forceRefresh = false)
        {
            if (string.IsNullOrEmpty(imageUrl))
                return null;

            var key = "image:" + imageUrl;
            var cached = forceRefresh ? null : _localSettings.GetValueOrDefault<byte[]>(key, null);
            if (cached != null)
                return cached;

            var image = await Http.GetByteArrayAsync(new Uri(imageUrl));
            _localSettings.AddOrUpdateValue(key, image);
            return image;
        }
    }
}
