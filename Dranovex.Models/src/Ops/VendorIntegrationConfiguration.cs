/*
 * Vendor integration settings: file mappings, plus separate whitelists of the API Gateway
 * resources a vendor may read and write.
 */
using System.Collections.Generic;

namespace Dranovex.Models.Ops
{
    public class VendorIntegrationConfiguration
    {
        public IList<FileMapping> FileMappings { get; set; }
        public IEnumerable<ApiGatewayResource> ReadResourcesWhitelist { get; set; }
        public IEnumerable<ApiGatewayResource> WriteResourcesWhitelist { get; set; }
    }
}
