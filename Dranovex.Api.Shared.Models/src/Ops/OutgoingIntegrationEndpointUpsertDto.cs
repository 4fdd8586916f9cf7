using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Ops;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Create or update body for an endpoint; Id is left at zero when creating.
    /// </summary>
    public class OutgoingIntegrationEndpointUpsertDto
    {
        public ulong Id { get; set; }

        [Required]
        public ulong OutgoingIntegrationId { get; set; }

        [Required]
        public string EndpointDescription { get; set; }

        [Required]
        public ApiType ApiType { get; set; }

        [Required]
        public string EndpointUrl { get; set; }

        [Required]
        public HttpVerb HttpVerb { get; set; }

        /// <summary>
        /// The base configuration in the form of a jobject with default values. Since some endpoints are configurable
        /// with forms it is important to know what the default config is, and to also provide the partner with default
        /// data they are able to modify and re-send.
        /// </summary>
        [JsonObject]
        public string Configuration { get; set; }

        /// <summary>
        /// Not required, so an omitted value binds to the enum default.
        /// </summary>
        public DomainType DomainType { get; set; }

        public bool IsEnabled { get; set; }

        /// <summary>
        /// Sort key among the integration's endpoints; zero when omitted.
        /// </summary>
        public int ExecutionOrder { get; set; }
    }
}
