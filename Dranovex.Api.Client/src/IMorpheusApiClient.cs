/*
 * Gathers the API client's feature areas into one entry point. Each get-only property returns a
 * sub-client for one area, such as dairies, herds, feed, reports or users. The interface extends
 * IBaseApiClient, and IMorpheusAdminApiClient extends it in turn with admin sub-clients. Property
 * names mostly drop the Client suffix, though a few keep it, so check the exact name when adding
 * or looking up a sub-client.
 */
using System.IO;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Auth;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Api.Shared.Models.Herd;
using Refit;
using Dranovex.Api.Client.Clients;
using Dranovex.Models.Ops;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Shared.Models.Reporting;
using Dranovex.Models.Herd;
using Dranovex.Api.Client.RestClient;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Client.Clients.HerdConfiguration;

namespace Dranovex.Api.Client
{
    public interface IMorpheusApiClient : IBaseApiClient
    {
        /// <summary>
        /// IMorpheusAdminApiClient declares a property with this name typed as
        /// IDairyOutgoingIntegrationsAdminClient, which hides this one when accessed through the
        /// admin interface.
        /// </summary>
        IDairyOutgoingIntegrationsClient DairyOutgoingIntegrationsClient { get; }
        IAddressesClient Addresses { get; }
        ICompaniesClient Companies { get; }
        IDairiesClient Dairies { get; }
        IDairySireClient DairySires { get; }
        IDairyCommandClient DairyCommands { get; }
        IDisposalCodeDefinitionClient DisposalCodeDefinitions { get; }
        IReproductionCodeDefinitionClient ReproductionCodeDefinitions { get; }
        ISavedCommandClient SavedCommands { get; }
        IDairyConfigurationsClient DairyConfigs { get; }
        ICowItemDefinitionClient CowItemDefinitions { get; }
        IBreedingCodeDefinitionClient BreedingCodeDefinitions { get; }
        IProtocolDefinitionClient ProtocolDefinitions { get; }
        IProtocolTemplateClient ProtocolTemplate { get; }
        IProductFeatureManagementClient ProductFeatureManagement { get; }
        IOverheadItemClient OverheadItems { get; }
        IDairyRolesClient DairyRoles { get; }
        IZonesClient Zones { get; }
        IZoneIntegrationsClient ZoneIntegrations { get; }
        IHerdClient Herd { get; }
        IFeedClient Feed { get; }
        IFeedLocationsClient FeedLocations { get; }
        IParlorClient Parlor { get; }
        IParlorReportsClient ParlorReportsClient { get; }
        ICarePackagesClient CarePackages { get; }
        IDairyTechniciansClient DairyTechnicians { get; }
        IPensClient Pens { get; }
        IUsersClient Users { get; }
        ITypesClient Types { get; }
        ISystemClient System { get; }
        ICurrentUserClient CurrentUser { get; }
        IDairyWidgetsClient DairyWidgets { get; }
        IWidgetTemplatesClient WidgetTemplates { get; }
        IReportsClient Reports { get; }
        IReportCommandDefinitionsClient ReportCommandDefinitions { get; }
        IDairyDashboardsClient DairyDashboards { get; }
        ICompanyDashboardsClient CompanyDashboards { get; }
        IServiceAgreementClient ServiceAgreementClient { get; }
        IFeedbackMessagesClient FeedbackMessages { get; }
        IHerdWorklistClient Worklists { get; }
        IEventEntryClient EventEntry { get; }
        IItemsClient Items { get; }
        IEmbryoClient Embryos { get; }
        IFeedPensClient FeedPens { get; }
        /// <summary>
        /// The admin interface adds a second IMessagesClient property named MessagesClient
        /// alongside this one.
        /// </summary>
        IMessagesClient Messages { get; }
        IFileClient File { get; }
        ICompanyAccessClient CompanyAccess { get; }
        ICompanyWidgetsClient CompanyWidgets { get; }
        IFeatureFlagsClient FeatureFlags { get; }
        IDairyVendorIntegrationsClient DairyVendorIntegrationsClient { get; }
        IFeedVendorsClient FeedVendors { get; }
        IProductsClient Products { get; }
        IProductLocationsClient ProductLocations { get; }
        IProtocolPlansClient ProtocolPlans { get; }
        ILocationsClient Locations { get; }
        IFeaturesClient Features { get; }
        IAnimalTasksClient AnimalTasks { get; }
        IEntityAuthClient EntityAuthClient { get; }
        IDairyScheduledActivitiesClient DairyScheduledActivitiesClient { get; }
        IHerdChangeClient HerdChange { get; }
        IGeneticsHerdExportClient GeneticsHerdExport { get; }
        ISourceFarmsClient SourceFarms { get; }
        IEventTeamsClient EventTeams { get; }
        ITestDaysClient TestDays { get; }
        /// <summary>
        /// The admin interface hides this property with its own DairyInventory of type
        /// IAdminDairyInventoryClient. That type extends IDairyInventoryClient, so the admin
        /// version still offers every call this one does.
        /// </summary>
        IDairyInventoryClient DairyInventory { get; }
        IBillingUserManagementClient BillingUserManagement { get; }
        IDairySettingsClient DairySettings { get; }
        ICowItemCardClient CowItemCard { get; }
        /// <summary>
        /// Distinct from ProductFeatureManagement above; the two properties have separate client
        /// types.
        /// </summary>
        IProductFeatureClient ProductFeature { get; }
        ISoundClient Sound { get; }
    }
}
