/*
 * Describes one gateway resource by its identifier, its URL and the HTTP method it answers.
 */
using System.Net.Http;

namespace Dranovex.Models.Ops
{
    public class ApiGatewayResource
    {
        public string ResourceId { get; set; }
        public string ResourceUrl { get; set; }
        public HttpMethod HttpVerb { get; set; }
    }
}
