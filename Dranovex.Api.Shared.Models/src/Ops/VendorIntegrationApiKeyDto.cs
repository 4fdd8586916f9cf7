/*
 * Carries the two key values as plain strings.
 */
namespace Dranovex.Api.Shared.Models.Ops {
    public class VendorIntegrationApiKeyDto {
        public string AwsApiKey { get; set; }
        public string AccessToken { get; set; }
    }
}
