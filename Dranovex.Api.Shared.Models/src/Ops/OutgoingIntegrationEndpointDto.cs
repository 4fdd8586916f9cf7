/*
 * Read model of one endpoint of an outgoing integration, linked through OutgoingIntegrationId,
 * with its URL, verb, API and domain types, execution order and enabled and deleted flags.
 */
using Dranovex.Models.Ops;
using Dranovex.Api.Shared.Validation;
using System;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class OutgoingIntegrationEndpointDto
    {
        public ulong Id { get; set; }

        public ulong OutgoingIntegrationId { get; set; }

        public string EndpointDescription { get; set; }

        /// <summary>
        /// Configuration travels as a string, not a parsed object, and is marked with the
        /// JsonObject attribute.
        /// </summary>
        [JsonObject]
        public string Configuration { get; set; }

        public ApiType ApiType { get; set; }

        public int ExecutionOrder { get; set; }

        public DomainType DomainType { get; set; }

        public string EndpointUrl { get; set; }

        public HttpVerb HttpVerb { get; set; }

        public bool IsEnabled { get; set; }

        public bool IsDeleted { get; set; }

        public DateTimeOffset CreatedAt { get; set; }

        public DateTimeOffset UpdatedAt { get; set; }
    }
}
