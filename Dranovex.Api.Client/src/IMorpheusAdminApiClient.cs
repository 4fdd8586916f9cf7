/*
 * Extends the main API client with admin sub-clients exposed as get-only properties.
 * DairyInventory and DairyOutgoingIntegrationsClient reuse base property names with admin types,
 * so the client a caller gets depends on whether it holds this interface or IMorpheusApiClient.
 */
using Dranovex.Api.Shared.Models.Ops;
using Refit;
using Dranovex.Models.Ops;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.Clients.HerdConfiguration;
using Dranovex.Api.Client.Clients.Admin;

namespace Dranovex.Api.Client
{
    public interface IMorpheusAdminApiClient : IMorpheusApiClient
    {
        IAdminClient AdminClient { get; }
        IDairyStatisticsClient AdminStatistics { get; }
        IHerdStatisticsClient HerdStatistics { get; }
        IUserStatisticsClient UserStatistics { get; }
        IMetricsClient MetricsClient { get; }
        IAdminDairyInventoryClient DairyInventory { get; }
        IOutgoingIntegrationsClient OutgoingIntegrationsClient { get; }
        IOutgoingIntegrationsEndpointsClient OutgoingIntegrationsEndpointsClient { get; }
        IVendorIntegrationsClient VendorIntegrationsClient { get; }
        IDairyOutgoingIntegrationsAdminClient DairyOutgoingIntegrationsClient { get; }
        /// <summary>
        /// Same IMessagesClient type as the base Messages property, under a different name.
        /// </summary>
        IMessagesClient MessagesClient { get; }
    }
}
