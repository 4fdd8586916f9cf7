/*
 * Subset of an OpenID Connect discovery document; JsonProperty maps the snake_case names jwks_uri
 * and userinfo_endpoint onto these properties.
 */
using Newtonsoft.Json;

namespace Dranovex.Api.Shared.Models.Auth {
    public class OpenIdConfigurationDto {
        public string Issuer { get; set; }

        [JsonProperty("jwks_uri")]
        public string JwksUri { get; set; }

        [JsonProperty("userinfo_endpoint")]
        public string UserinfoEndpoint { get; set; }
    }
}
