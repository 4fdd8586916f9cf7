/*
 * Checks a user-entered web address and returns a usable http or https form of it through
 * properUrl.
 */
using System;
using System.Text.RegularExpressions;

namespace Dranovex.Mobile.Application.Helpers
{
    public static class WebHelper
    {
        private static readonly Regex WebUrlRegex = CreateRegEx();

        public static bool WebIsValid(string webUrl, out string properUrl)
        {
            properUrl = string.Empty;

            if (string.IsNullOrWhiteSpace(webUrl))
                return false;

            if (!webUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase))
                webUrl = "http://" + webUrl;

            // Only the start must match, since the pattern has no end anchor. The host needs at
            // least one dot, so a host without one fails, and the rest of the address is left to
            // Uri.TryCreate.
            if (WebUrlRegex.Match(webUrl).Length == 0)
                return false;

            if (IsHttpSchemeValid(webUrl))
                properUrl = webUrl;

            return !string.IsNullOrEmpty(properUrl);
        }

        private static Regex CreateRegEx()
        {
            return new Regex("^http(s)?://([\\w-]+\\.)+[\\w-]+(/[\\w- ;,./?%&=]*)?", RegexOptions.Compiled | RegexOptions.ExplicitCapture | RegexOptions.IgnoreCase);
        }

        private static bool IsHttpSchemeValid(string webUrl)
        {
            var uriResult = Uri.TryCreate(webUrl, UriKind.Absolute, out var url);
            return uriResult && (url.Scheme == Uri.UriSchemeHttp || url.Scheme == Uri.UriSchemeHttps);
        }
    }
}
