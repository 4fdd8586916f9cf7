/*
 * Gathers the standard API's resource clients behind one object. The base constructor runs first,
 * setting the client headers and wiring any listener. This constructor then creates each
 * sub-client over that one REST client, so an Authorization header set through AuthenticateAsync
 * applies to all of them at once. CurrentUser is the only sub-client also given the listener. The
 * sub-clients are created once and exposed through get-only properties, so the set cannot change
 * after construction.
 */
using Dranovex.Api.Client.Clients;
using Dranovex.Api.Client.Clients.HerdConfiguration;
using Dranovex.Api.Client.Clients.Interfaces;
using Dranovex.Api.Client.RestClient;

namespace Dranovex.Api.Client
{
    /// <summary>
    /// Subclasses such as MorpheusAdminApiClient call this constructor; a null listener is allowed
    /// and skips event wiring in the base.
    /// </summary>
    public class MorpheusApiClient : BaseApiClient, IMorpheusApiClient
    {
        public MorpheusApiClient(IRestClient restClient, ClientInformation clientInformation, IApiClientListener listener = null) : base(
            restClient, clientInformation, listener)
        {
            // RestClient is the base field assigned from the restClient parameter, so both names
            // refer to the same object here.
            Addresses = new AddressesClient(RestClient);
            Companies = new CompaniesClient(RestClient);
            Dairies = new DairiesClient(RestClient);
            DairySires = new DairySireClient(RestClient);
            DairyCommands = new DairyCommandClient(RestClient);
            SavedCommands = new SavedCommandClient(RestClient);
            DairyConfigs = new DairyConfigurationsClient(RestClient);
            CowItemDefinitions = new CowItemDefinitionClient(RestClient);
            BreedingCodeDefinitions = new BreedingCodeDefinitionClient(RestClient);
            DairyRoles = new DairyRolesClient(RestClient);
            Zones = new ZonesClient(RestClient);
            ZoneIntegrations = new ZoneIntegrationsClient(RestClient);
            Herd = new HerdClient(RestClient);
            Feed = new FeedClient(RestClient);
            FeedLocations = new FeedLocationsClient(RestClient);
            Parlor = new ParlorClient(RestClient);
            ParlorReportsClient = new ParlorReportsClient(RestClient);
            CarePackages = new CarePackagesClient(RestClient);
            DairyTechnicians = new DairyTechniciansClient(RestClient);
            Pens = new PensClient(RestClient);
            Users = new UsersClient(RestClient);
            Types = new TypesClient(RestClient);
            // Inside this class an unqualified System resolves to this property rather than the
            // namespace, so framework types named here must be written with global::System.
            System = new SystemClient(RestClient);
            // ApiClientListener may be null at this point, since the listener parameter defaults
            // to null and the admin subclass passes none.
            CurrentUser = new CurrentUserClient(RestClient, ApiClientListener);
            DairyWidgets = new DairyWidgetsClient(RestClient);
            WidgetTemplates = new WidgetTemplatesClient(RestClient);
            Reports = new ReportsClient(RestClient);
            DairyDashboards = new DairyDashboardsClient(RestClient);
            CompanyDashboards = new CompanyDashboardsClient(RestClient);
            ServiceAgreementClient = new ServiceAgreementClient(RestClient);
            FeedbackMessages = new FeedbackMessagesClient(RestClient);
            Worklists = new HerdWorklistClient(RestClient);
            EventEntry = new EventEntryClient(RestClient);
            Items = new ItemsClient(RestClient);
            Embryos = new EmbryoClient(RestClient);
            FeedPens = new FeedPenClient(RestClient);
            Messages = new MessagesClient(RestClient);
            // Like System above, an unqualified File inside this class resolves to this property.
            File = new FileClient(RestClient);
            CompanyAccess = new CompanyAccessClient(RestClient);
            CompanyWidgets = new CompanyWidgetsClient(RestClient);
            FeatureFlags = new FeatureFlagsClient(RestClient);
            // MorpheusAdminApiClient declares its own DairyOutgoingIntegrationsClient of an admin
            // type, which hides this property; this object is still created and stays reachable
            // through a MorpheusApiClient or IMorpheusApiClient reference.
            DairyOutgoingIntegrationsClient = new DairyOutgoingIntegrationsClient(RestClient);
            // Uses the restClient parameter rather than the RestClient field; both hold the same
            // reference, so this sub-client sees the same headers as the rest.
            DairyVendorIntegrationsClient = new DairyVendorIntegrationsClient(restClient);
            FeedVendors = new FeedVendorsClient(RestClient);
            Products = new ProductsClient(RestClient);
            ProductLocations = new ProductLocationsClient(RestClient);
            ProtocolPlans = new ProtocolPlansClient(RestClient);
            Locations = new LocationsClient(RestClient);
            Features = new FeaturesClient(RestClient);
            AnimalTasks = new AnimalTasksClient(RestClient);
            ProductFeatureManagement = new ProductFeatureManagementClient(RestClient);
            ReproductionCodeDefinitions = new ReproductionCodeDefinitionClient(RestClient);
            EntityAuthClient = new EntityAuthClient(RestClient);
            DairyScheduledActivitiesClient = new DairyScheduledActivitiesClient(RestClient);
            HerdChange = new HerdChangeClient(RestClient);
            GeneticsHerdExport = new GeneticsHerdExportClient(RestClient);
            DisposalCodeDefinitions = new DisposalCodeDefinitionClient(RestClient);
            ProtocolDefinitions = new ProtocolDefinitionClient(RestClient);
            OverheadItems = new OverheadItemClient(RestClient);
            ReportCommandDefinitions = new ReportCommandDefinitionsClient(RestClient);
            SourceFarms = new SourceFarmsClient(RestClient);
            EventTeams = new EventTeamsClient(RestClient);
            TestDays = new TestDaysClient(RestClient);
            // The admin subclass also hides DairyInventory with an admin client of a different
            // type, so which client a caller gets depends on the static type of its reference.
            DairyInventory = new DairyInventoryClient(RestClient);
            BillingUserManagement = new BillingUserManagementClient(RestClient);
            DairySettings = new DairySettingsClient(RestClient);
            ProtocolTemplate = new ProtocolTemplateClient(RestClient);
            CowItemCard = new CowItemCardClient(RestClient);
            ProductFeature = new ProductFeatureClient(RestClient);
            Sound = new SoundClient(RestClient);
        }

        /// <summary>
        /// Each get-only property is assigned exactly once in the constructor, so adding a client
        /// means adding both the property and its assignment; a property left unassigned stays
        /// null.
        /// </summary>
        public IDairyOutgoingIntegrationsClient DairyOutgoingIntegrationsClient { get; }
        public IAddressesClient Addresses { get; }
        public ICompaniesClient Companies { get; }
        public IDairiesClient Dairies { get; }
        public IDairySireClient DairySires { get; }
        public IDairyCommandClient DairyCommands { get; }
        public ISavedCommandClient SavedCommands { get; }
        public IDairyConfigurationsClient DairyConfigs { get; }
        public ICowItemDefinitionClient CowItemDefinitions { get; }
        public IBreedingCodeDefinitionClient BreedingCodeDefinitions { get; }
        public IDairyRolesClient DairyRoles { get; }
        public IReproductionCodeDefinitionClient ReproductionCodeDefinitions { get; }
        public IZonesClient Zones { get; }
        public IZoneIntegrationsClient ZoneIntegrations { get; }
        public IHerdClient Herd { get; }
        public IFeedClient Feed { get; }
        public IFeedLocationsClient FeedLocations { get; }
        public IParlorClient Parlor { get; }
        public IParlorReportsClient ParlorReportsClient { get; }
        public ICarePackagesClient CarePackages { get; }
        public IDairyTechniciansClient DairyTechnicians { get; }
        public IPensClient Pens { get; }
        public IUsersClient Users { get; }
        public ITypesClient Types { get; }
        public ISystemClient System { get; }
        public ICurrentUserClient CurrentUser { get; }
        public IDairyWidgetsClient DairyWidgets { get; }
        public IWidgetTemplatesClient WidgetTemplates { get; }
        public IReportsClient Reports { get; }
        public IDairyDashboardsClient DairyDashboards { get; }
        public ICompanyDashboardsClient CompanyDashboards { get; }
        public IServiceAgreementClient ServiceAgreementClient { get; }
        public IFeedbackMessagesClient FeedbackMessages { get; }
        public IHerdWorklistClient Worklists { get; }
        public IEventEntryClient EventEntry { get; }
        public IItemsClient Items { get; }
        public IEmbryoClient Embryos { get; }
        public IFeedPensClient FeedPens { get; }
        public IMessagesClient Messages { get; }
        public IFileClient File { get; }
        public ICompanyAccessClient CompanyAccess { get; }
        public ICompanyWidgetsClient CompanyWidgets { get; }
        public IFeatureFlagsClient FeatureFlags { get; }
        public IDairyVendorIntegrationsClient DairyVendorIntegrationsClient { get; }
        public IFeedVendorsClient FeedVendors { get; }
        public IProductsClient Products { get; }
        public IProductLocationsClient ProductLocations { get; }
        public IProtocolPlansClient ProtocolPlans { get; }
        public ILocationsClient Locations { get; }
        public IFeaturesClient Features { get; }
        public IAnimalTasksClient AnimalTasks { get; }
        public IProductFeatureManagementClient ProductFeatureManagement { get; }
        public IEntityAuthClient EntityAuthClient { get; }
        public IDairyScheduledActivitiesClient DairyScheduledActivitiesClient { get; }
        public IHerdChangeClient HerdChange { get; }
        public IGeneticsHerdExportClient GeneticsHerdExport { get; }
        public IDisposalCodeDefinitionClient DisposalCodeDefinitions { get; }
        public IProtocolDefinitionClient ProtocolDefinitions { get; }
        public IOverheadItemClient OverheadItems { get; }
        public IReportCommandDefinitionsClient ReportCommandDefinitions { get; }
        public ISourceFarmsClient SourceFarms{ get; }
        public IEventTeamsClient EventTeams { get; }
        public ITestDaysClient TestDays { get; }
        /// <summary>
        /// Reached through a MorpheusAdminApiClient reference, this name gives the admin
        /// DairyInventory instead; the base one is reached only through a base-typed reference.
        /// </summary>
        public IDairyInventoryClient DairyInventory { get; }
        public IBillingUserManagementClient BillingUserManagement { get; }
        public IDairySettingsClient DairySettings { get; }
        public IProtocolTemplateClient ProtocolTemplate { get; }
        public ICowItemCardClient CowItemCard { get; }
        public IProductFeatureClient ProductFeature { get; }
        public ISoundClient Sound { get; }
    }
}
