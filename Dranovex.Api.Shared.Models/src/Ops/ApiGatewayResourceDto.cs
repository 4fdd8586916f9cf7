using System.Net.Http;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// A lightweight dto treatment used to retrieve information used when syncing
    /// periodically with Amazon API Gateway.
    /// </summary>
    public class ApiGatewayResourceDto
    {
        #region Properties

        /// <summary>
        /// The AWS Identifier of the resource.
        /// </summary>
        public string ResourceId { get; set; }

        /// <summary>
        /// The URL / path of the resource defined in AWS API Gateway.
        /// </summary>
        public string ResourceUrl { get; set; }

        /// <summary>
        /// The http methods defined in HttpMethods.
        /// </summary>
        public HttpMethod HttpVerb { get; set; }
        #endregion
    }
}
