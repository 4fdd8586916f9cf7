/*
 * Lists allowed origins under the CorsOptions section; the array is null when unset.
 */
namespace Dranovex.Api.Shared.Models
{
    public class CorsOptions
    {
        public const string SectionName = "CorsOptions";
        public string[] AllowedOrigins { get; set; }
    }
}
