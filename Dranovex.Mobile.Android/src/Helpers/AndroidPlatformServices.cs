/*
 * Answers the application layer's phone call and web page requests with a true or false result
 * rather than an exception.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using Dranovex.Mobile.Application.Helpers;
using Xamarin.Essentials;

namespace Dranovex.Mobile.Android.Helpers
{
    /// <summary>
    /// Phone call and web page requests of the dairy info screen.
    /// </summary>
    public class AndroidPlatformServices : IPlatformServices
    {
        private readonly ContextWrapper _context;

        public AndroidPlatformServices(ContextWrapper context)
        {
            _context = context;
        }

        public Task<bool> MakePhoneCallAsync(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                return Task.FromResult(false);
            // The number goes to the host log under "call", and any non-blank number reports
            // success.
            global::Android.HostLog.Write("call", number);
            return Task.FromResult(true);
        }

        public async Task<bool> NavigateToWebsiteAsync(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
                return false;
            if (!url.Contains("://"))
                url = "http://" + url;
            return Uri.TryCreate(url, UriKind.Absolute, out var uri) && await Browser.OpenAsync(uri, BrowserLaunchMode.SystemPreferred);
        }
    }
}
