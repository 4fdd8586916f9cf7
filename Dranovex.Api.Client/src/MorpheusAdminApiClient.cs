/*
 * Extends the standard API client with administrative sub-clients, all built over the same REST
 * client, so an Authorization header set on it reaches admin calls too. Its constructor passes no
 * listener to the base, so no refresh or request events are wired for this client and
 * AutoRefreshToken has no effect.
 */
using Dranovex.Api.Client.Clients.Admin;
using Dranovex.Api.Client.RestClient;

namespace Dranovex.Api.Client
{
    public class MorpheusAdminApiClient : MorpheusApiClient, IMorpheusAdminApiClient
    {
        /// <summary>
        /// Base construction runs first, so the ClientType and ClientVersion headers are already on
        /// restClient when the admin clients are created.
        /// </summary>
        public MorpheusAdminApiClient(IRestClient restClient, ClientInformation clientInformation) : base(restClient,
            clientInformation)
        {
            AdminClient = new AdminClient(restClient);
            AdminStatistics = new DairyStatisticsClient(restClient);
            HerdStatistics = new HerdStatisticsClient(restClient);
            UserStatistics = new UserStatisticsClient(restClient);
            MetricsClient = new MetricsClient(restClient);
            OutgoingIntegrationsClient = new OutgoingIntegrationsClient(restClient);
            OutgoingIntegrationsEndpointsClient = new OutgoingIntegrationsEndpointsClient(restClient);
            VendorIntegrationsClient = new VendorIntegrationsClient(restClient);
            DairyOutgoingIntegrationsClient = new DairyOutgoingIntegrationsAdminClient(restClient);
            // This is a separate object from the one the base constructor stores in the inherited
            // Messages property; both wrap the same REST client.
            MessagesClient = new MessagesClient(restClient);
            DairyInventory = new AdminDairyInventoryClient(restClient);
        }

        public IAdminClient AdminClient { get; }
        public IDairyStatisticsClient AdminStatistics { get; }
        public IHerdStatisticsClient HerdStatistics { get; }
        public IUserStatisticsClient UserStatistics { get; }
        public IMetricsClient MetricsClient { get; }
        public IAdminDairyInventoryClient DairyInventory { get; }
        public IOutgoingIntegrationsClient OutgoingIntegrationsClient { get; }
        public IOutgoingIntegrationsEndpointsClient OutgoingIntegrationsEndpointsClient { get; }
        public IVendorIntegrationsClient VendorIntegrationsClient { get; }
        public IDairyOutgoingIntegrationsAdminClient DairyOutgoingIntegrationsClient { get; }
        public IMessagesClient MessagesClient { get; }
    }
}
