/*
 * Wires the mobile app's object graph into the MvvmCross IoC container: domain registrations run
 * first, the current configuration settings are read once, then API clients, navigation, helpers,
 * user actions and view models are registered as factories. Registrations use either RegisterType,
 * which runs its factory on every resolve, or RegisterSingleton/LazyConstructAndRegisterSingleton,
 * which build one instance on first resolve and reuse it. Each factory calls provider.Resolve only
 * when it runs, so a dependency may be registered later in the method than the type that needs it.
 * Every dependency must still be registered by the time its consumer is first resolved.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.Localization;
using MvvmCross.Navigation;
using MvvmCross.Plugin.Messenger;
using Dranovex.Api.Client;
using Dranovex.Api.Client.RestClient;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Commands;
using Dranovex.Mobile.Application.Configuration;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.Helpers.Tasks;
using Dranovex.Mobile.Application.Navigation;
using Dranovex.Mobile.Application.Notifications;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Application.ViewModels.BatchEntries;
using Dranovex.Mobile.Application.ViewModels.BatchEntries.Protocols;
using Dranovex.Mobile.Application.ViewModels.Cohs;
using Dranovex.Mobile.Application.ViewModels.Cohs.AddAnimal;
using Dranovex.Mobile.Application.ViewModels.Cohs.EditCowItem;
using Dranovex.Mobile.Application.ViewModels.Tasks;
using Dranovex.Mobile.Application.ViewModels.Worklist;
using Dranovex.Mobile.Application.ViewModels.Worklist.Vetlist;
using Dranovex.Mobile.Application.Actions.Tasks;
using Dranovex.Mobile.Application.Themes;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Domain.EventRules;
using Dranovex.Mobile.Domain.Extensions;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;

namespace Dranovex.Mobile.Application.Extensions
{
    /// <summary>
    /// Static so its methods can extend RestClient and IMvxIoCProvider; it keeps no state between
    /// calls.
    /// </summary>
    public static class ApplicationDependenciesExtensions
    {

        /// <summary>
        /// Fluent wrapper: calls SetBaseUri and hands the same client back, so a base address can
        /// be set inside the single expression of a factory lambda, as the IRestClient registration
        /// does.
        /// </summary>
        public static RestClient SetBaseUrl(this RestClient client, string url)
        {
            client.SetBaseUri(url);
            // Returns the instance it was given, so the caller keeps configuring the same object.
            return client;
        }

        /// <summary>
        /// Registers every application-level dependency and returns the same provider. Apart from
        /// the domain registrations and the settings lookup, this method only stores factories. A
        /// missing dependency therefore shows up as a resolve failure the first time a consumer is
        /// requested, not during this call.
        /// </summary>
        public static IMvxIoCProvider RegisterApplicationDependencies(this IMvxIoCProvider provider)
        {
            // Runs before the rest. IHerdService, IDairyService, ISessionManager and other
            // services resolved below are never registered in this method, so they must be
            // registered elsewhere before their consumers are first resolved.
            provider.RegisterDomainDependencies();
            // Read once here. The same settings object is captured by the IConfigurationSettings
            // factory and by the REST client factory, and the lookup is not repeated later.
            var settings = ConfigurationResolver.GetCurrentConfigurationSettings();

            //Configuration/AppCenter/Diagnostics/API clients
            provider.RegisterSingleton<IConfigurationSettings>(() => settings);
            // Registered under its concrete type, with no interface. Its factory resolves
            // IMorpheusNavigationService and INetworkHelper, so those must be registered by the
            // first resolve of DiagnosticsHelper, not by this line.
            provider.LazyConstructAndRegisterSingleton(() => new DiagnosticsHelper(provider.Resolve<IConfigurationSettings>(), provider.Resolve<IMorpheusNavigationService>(), provider.Resolve<INetworkHelper>()));

            // One shared theme instance; the lambda ignores its argument. The notification and
            // loader helpers below both resolve ITheme, so they get this same instance.
            provider.LazyConstructAndRegisterSingleton<ITheme, MainTheme>((theme) => new MainTheme());

            // Transient: every resolve of IRestClient creates a new RestClient with its own
            // HttpClient, whose per-request timeout is 600 seconds, i.e. ten minutes. The base URL
            // goes onto both the HttpClient and the RestClient. new Uri throws if ApiBaseUrl is
            // null or not an absolute URI, but only when this factory runs, not at registration.
            provider.RegisterType<IRestClient, RestClient>(i => new RestClient(new HttpClient() { Timeout = TimeSpan.FromSeconds(600), BaseAddress = new Uri(settings.ApiBaseUrl) })
                .SetBaseUrl(settings.ApiBaseUrl));
            // Transient. Platform and Version both come from RuntimeInformation. The explicit cast
            // converts Platform to ClientType by numeric value, so the two must keep matching
            // underlying values.
            provider.RegisterType(() => new ClientInformation((Dranovex.Models.Ops.ClientType)provider.Resolve<RuntimeInformation>().Platform,provider.Resolve<RuntimeInformation>().Version));
            // A new listener per resolve. Because MorpheusApiClient below is a singleton, the
            // listener it holds is the one created when that singleton was first built.
            provider.RegisterType(() => new ApiClientListener());
            // Singleton: IRestClient and ApiClientListener are transient, but this factory runs
            // once. Every consumer of IMorpheusApiClient therefore shares one RestClient, one
            // HttpClient and one listener.
            provider.LazyConstructAndRegisterSingleton<IMorpheusApiClient, MorpheusApiClient>((morpheusApiClient) => new MorpheusApiClient(
                provider.Resolve<IRestClient>(),
                provider.Resolve<ClientInformation>(),
                provider.Resolve<ApiClientListener>()));

            // Navigation
            provider.LazyConstructAndRegisterSingleton<IMorpheusNavigationService, MorpheusNavigationService>((o) =>
                new MorpheusNavigationService(
                    provider.Resolve<IMvxNavigationService>(),
                    provider.Resolve<ILocalStorage>(),
                    provider.Resolve<IHerdService>(),
                    provider.Resolve<IDairyService>(),
                    provider.Resolve<IProtocolService>(),
                    provider.Resolve<ISessionManager>(),
                    provider.Resolve<IMvxMessenger>(),
                    provider.Resolve<INetworkHelper>(),
                    provider.Resolve<IFirebaseTracker>(),
                    provider.Resolve<DairyProductsHelper>()));

            // Transient: each consumer gets its own NotificationHelper, but all share the
            // singleton ITheme. It takes the asynchronous main-thread dispatcher, whereas the
            // loader helper below takes the synchronous IMvxMainThreadDispatcher.
            provider.RegisterType<INotificationHelper, NotificationHelper>((notificationHelper) => new NotificationHelper(provider.Resolve<IToastNotificationView>(),  provider.Resolve<ITheme>(), provider.Resolve<MvvmCross.Base.IMvxMainThreadAsyncDispatcher>()));
            // The lambda argument is unused despite its name; the view, theme and dispatcher are
            // resolved inside.
            provider.RegisterType<ILoaderAnimationHelper, LoaderAnimationHelper>((notificationHelper) => new LoaderAnimationHelper(provider.Resolve<ILoaderAnimationView>(), provider.Resolve<ITheme>(), provider.Resolve<MvvmCross.Base.IMvxMainThreadDispatcher>()));
            // MorpheusNavigationService and CowCardHeaderViewModel resolve this helper. It is
            // registered after the navigation service, which works because the navigation factory
            // resolves it only when that factory first runs.
            provider.RegisterSingleton(() => new DairyProductsHelper(provider.Resolve<IDairyService>()));
            // Singleton shared by EventEntryViewModel, VetlistAddEventViewModel and
            // AddEventViewModel, so all three work through one instance holding the navigation and
            // batch-entry services.
            provider.RegisterSingleton(() => new BatchEntryHelper(provider.Resolve<IMorpheusNavigationService>(), provider.Resolve<IBatchEntryService>()));

            // Takes the same three dependencies as DiagnosticsHelper; it is also keyed by its
            // concrete type and built once on first resolve.
            provider.LazyConstructAndRegisterSingleton(() => new PendoHelper(
                provider.Resolve<IConfigurationSettings>(),
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<INetworkHelper>()));

            //Providers
            provider.RegisterType<MakeCallCommand>(() => new MakeCallCommand(provider.Resolve<IPlatformServices>()));
            // Commands are transient: each resolve gets a fresh command bound to the resolved
            // IPlatformServices.
            provider.RegisterType<VisitWebsiteCommand>(() => new VisitWebsiteCommand(provider.Resolve<IPlatformServices>()));

            // Actions are keyed by the closed generic IUserAction<T>, so the type argument alone
            // picks the class. DairiesViewModel resolves IUserAction<DairySummaryViewModel> and
            // receives a new LeaveDairyAction.
            provider.RegisterType<IUserAction<DairySummaryViewModel>, LeaveDairyAction>((i) => new LeaveDairyAction(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<ISessionManager>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IUserService>()));

            // Consumed by WorklistLandingViewModel through IUserAction<WorklistLandingViewModel>.
            // It is transient like the other actions, so each view model instance gets its own.
            provider.RegisterType<IUserAction<WorklistLandingViewModel>, ProcessWorklistAction>((i) => new ProcessWorklistAction(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<ISessionManager>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IWorklistService>()));

            // Keyed by WorklistAnimalViewModel; needs only navigation and the worklist service.
            provider.RegisterType<IUserAction<WorklistAnimalViewModel>, WorklistUndoDoneAction>((i) => new WorklistUndoDoneAction(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IWorklistService>()));

            // TasksViewModel receives this through IUserAction<TaskItemViewModel>.
            provider.RegisterType<IUserAction<TaskItemViewModel>, TaskUndoDoneAction>((i) => new TaskUndoDoneAction(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IProtocolService>()));

            // With six dependencies, the widest action here. EventEntryViewModel receives it as
            // IUserAction<EventItemChangeViewModel>.
            provider.RegisterType<IUserAction<EventItemChangeViewModel>, EventUndoAction>((i) => new EventUndoAction(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IWorklistService>(),
                provider.Resolve<IDairyService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<INetworkHelper>()));

            // EventEntryViewModel also receives this one, as IUserAction<EventEntryViewModel>. It
            // therefore holds two different actions, told apart only by the generic argument.
            provider.RegisterType<IUserAction<EventEntryViewModel>, ProcessEventsAction>((i) => new ProcessEventsAction(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<ISessionManager>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IBatchEntryService>()));

            //register the view model types that you want to constructed
            provider.RegisterType<AuthenticationViewModel>(() => new AuthenticationViewModel(
                provider.Resolve<IList<Type>>(),
                provider.Resolve<IUserService>(),
                provider.Resolve<ISessionManager>(),
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IAuthenticationService>()));

            // Every view model in this method except MorpheusHeaderViewModel is registered
            // transient. Each Resolve call runs the factory and builds a new instance, along with
            // new instances of any transient dependencies.
            provider.RegisterType<LoginViewModel>(() => new LoginViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IAuthenticationService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<INotificationHelper>()));

            // Listed in the IList<Type> registered below, ahead of LoginViewModel.
            provider.RegisterType<UsersViewModel>(() => new UsersViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IAuthenticationService>()));

            // Besides authentication, it resolves ISetupService and IHerdService, both registered
            // outside this method.
            provider.RegisterType<PinViewModel>(() => new PinViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IAuthenticationService>(),
                provider.Resolve<ISetupService>(),
                provider.Resolve<IHerdService>()));

            // The date picker resolves IBatchEntryService like the entry screens and also gets the
            // IEventRuleParams/IEventRulesHelper pair; the time picker below takes only navigation
            // and batch entry.
            provider.RegisterType<DatePickerViewModel>(() => new DatePickerViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IEventRuleParams>(),
                provider.Resolve<IEventRulesHelper>(),
                provider.Resolve<IHerdService>()));

            provider.RegisterType<TimePickerViewModel>(() => new TimePickerViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IBatchEntryService>()));

            // Resolved by AuthenticationViewModel. Transient, so each resolve builds a new list
            // holding UsersViewModel, then LoginViewModel; changes one consumer makes to its list
            // do not reach another.
            provider.RegisterType<IList<Type>, List<Type>>((i) => new List<Type>
            {
                typeof(UsersViewModel),
                typeof(LoginViewModel)
            });

            // Takes both INotificationService and INotificationHelper, the transient UI helper
            // registered above.
            provider.RegisterType<DairyTabsViewModel>(() => new DairyTabsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<INotificationService>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<INetworkHelper>()));

            // The widest dairy view model. It gets LeaveDairyAction through
            // IUserAction<DairySummaryViewModel>, plus ILoaderAnimationHelper, IUserService and
            // IAuthenticationService.
            provider.RegisterType<DairiesViewModel>(() => new DairiesViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IDairyService>(),
                provider.Resolve<IImageService>(),
                provider.Resolve<ISessionManager>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<ILoaderAnimationHelper>(),
                provider.Resolve<IUserAction<DairySummaryViewModel>>(),
                provider.Resolve<IUserService>(),
                provider.Resolve<IAuthenticationService>()));

            // Same first five dependencies as DairiesViewModel, but it takes INotificationHelper
            // in place of the loader, the leave action and the user and authentication services.
            provider.RegisterType<DairySearchViewModel>(() => new DairySearchViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IDairyService>(),
                provider.Resolve<IImageService>(),
                provider.Resolve<ISessionManager>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<INotificationHelper>()));

            provider.RegisterType<DairyInfoViewModel>(() => new DairyInfoViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IDairyService>(),
                provider.Resolve<ISessionManager>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<ILoaderAnimationHelper>()));

            provider.RegisterType<ForgotPasswordViewModel>(() => new ForgotPasswordViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IAuthenticationService>()));

            // Needs only navigation; InfoErrorViewModel below also gets IPlatformServices.
            provider.RegisterType<InfoSuccessViewModel>(() => new InfoSuccessViewModel(
                provider.Resolve<IMorpheusNavigationService>()));

            provider.RegisterType<InfoErrorViewModel>(() => new InfoErrorViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IPlatformServices>()));

            // Receives IMvxMessenger directly, as do the cow detail tab view models further down.
            provider.RegisterType<HomeTabViewModel>(() => new HomeTabViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<INotificationService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IBluetoothHelper>(),
                provider.Resolve<ISoundHelper>(),
                provider.Resolve<IMvxMessenger>()));

            provider.RegisterType<HomeViewModel>(() => new HomeViewModel(provider.Resolve<IMorpheusNavigationService>(), provider.Resolve<IHerdService>(), provider.Resolve<INetworkHelper>()));
            // CowCardHeaderViewModel is transient and registered further down, so each cow card
            // gets its own header. Order does not matter, because the header is resolved only when
            // this factory runs.
            provider.RegisterType<CowCardViewModel>(() => new CowCardViewModel(
                provider.Resolve<CowCardHeaderViewModel>(),
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<ISoundHelper>(),
                provider.Resolve<IBluetoothHelper>()));

            provider.RegisterType<HerdViewModel>(() => new HerdViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<IHerdService>()));

            // Takes eight services. Each WorklistsViewModel resolves them anew, so transient ones
            // such as INotificationHelper are not shared between instances.
            provider.RegisterType<WorklistsViewModel>(() => new WorklistsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<IWorklistService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IDairyService>(),
                provider.Resolve<IProtocolService>()));

            // Singleton keyed by its concrete type; the same FilterHelper is handed to every
            // TasksViewModel.
            provider.LazyConstructAndRegisterSingleton<FilterHelper, FilterHelper>((filterHelper) => new FilterHelper(provider.Resolve<IHerdService>()));
            // One WorklistSoundHelper for the app; ScanWorklistHelper and TasksViewModel both
            // resolve it and so share it.
            provider.LazyConstructAndRegisterSingleton<WorklistSoundHelper, WorklistSoundHelper>((worklistssoundHelper) => new WorklistSoundHelper(provider.Resolve<IMorpheusNavigationService>(), provider.Resolve<ISoundHelper>()));
            // Also a singleton. The INotificationHelper it captures on first resolve stays the
            // same for its lifetime, even though INotificationHelper is otherwise transient.
            provider.LazyConstructAndRegisterSingleton<ScanWorklistHelper, ScanWorklistHelper>(
                (scanWorklistHelper) => new ScanWorklistHelper(
                    provider.Resolve<WorklistSoundHelper>(),
                    provider.Resolve<IBluetoothHelper>(),
                    provider.Resolve<INotificationHelper>()));

            // Mixes transient and shared dependencies: a new TaskUndoDoneAction per instance, but
            // the singleton WorklistSoundHelper, FilterHelper and ScanWorklistHelper.
            provider.RegisterType<TasksViewModel>(() => new TasksViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IProtocolService>(),
                provider.Resolve<IUserAction<TaskItemViewModel>>(),
                provider.Resolve<WorklistSoundHelper>(),
                provider.Resolve<FilterHelper>(),
                provider.Resolve<ScanWorklistHelper>(),
                provider.Resolve<IBluetoothHelper>(),
                provider.Resolve<IBatchEntryService>()));

            provider.RegisterType<BatchEntryViewModel>(() => new BatchEntryViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IDairyService>()));

            // Twelve constructor arguments. It combines both event actions, the shared
            // BatchEntryHelper and the event-rule pair.
            provider.RegisterType<EventEntryViewModel>(() => new EventEntryViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IUserAction<EventItemChangeViewModel>>(),
                provider.Resolve<ISoundHelper>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IBluetoothHelper>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<IUserAction<EventEntryViewModel>>(),
                provider.Resolve<IEventRuleParams>(),
                provider.Resolve<IEventRulesHelper>(),
                provider.Resolve<BatchEntryHelper>()));

            // Calf entry and several other entry screens take the event-rule pair. Each gets a new
            // transient EventRuleParams but the single EventRulesHelper.
            provider.RegisterType<CalfEntryViewModel>(() => new CalfEntryViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IEventRuleParams>(),
                provider.Resolve<IEventRulesHelper>()));

            // Singleton shared by CowItemEditorViewModel and AddAnimalViewModel; its factory
            // argument is unused.
            provider.LazyConstructAndRegisterSingleton<CohsHelper, CohsHelper>(
              (serviceLocator) => new CohsHelper(provider.Resolve<IMorpheusNavigationService>(), provider.Resolve<IBatchEntryService>(), provider.Resolve<IDairyService>(), provider.Resolve<IHerdService>()));

            provider.RegisterType<CowItemEditorViewModel>(() => new CowItemEditorViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IDairyService>(),
                provider.Resolve<CohsHelper>()));

            provider.RegisterType<ConceptionDateViewModel>(() => new ConceptionDateViewModel(
                    provider.Resolve<IMorpheusNavigationService>(),
                    provider.Resolve<IBatchEntryService>(),
                    provider.Resolve<IHerdService>(),
                    provider.Resolve<INetworkHelper>(),
                    provider.Resolve<IEventRuleParams>(),
                    provider.Resolve<IEventRulesHelper>()));

            // Same services as ConceptionDateViewModel, minus the event-rule pair.
            provider.RegisterType<EmbryoSelectionViewModel>(() => new EmbryoSelectionViewModel(provider.Resolve<IMorpheusNavigationService>(), provider.Resolve<IBatchEntryService>(), provider.Resolve<IHerdService>(), provider.Resolve<INetworkHelper>()));

            // Resolves IWorklistService, INotificationHelper and IUserService in addition to the
            // herd and batch-entry services.
            provider.RegisterType<SireSearchViewModel>(() => new SireSearchViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IWorklistService>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IUserService>()));

            // Gets the shared CohsHelper; AddAnimalDetailsViewModel below does not.
            provider.RegisterType<AddAnimalViewModel>(() => new AddAnimalViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<CohsHelper>()));

            provider.RegisterType<AddAnimalDetailsViewModel>(() => new AddAnimalDetailsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                 provider.Resolve<IHerdService>(),
                 provider.Resolve<INetworkHelper>()));

            provider.RegisterType<EventOptionsViewModel>(() => new EventOptionsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IEventRuleParams>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<IEventRulesHelper>()));

            provider.RegisterType<WorklistLandingViewModel>(() => new WorklistLandingViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IWorklistService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IBluetoothHelper>(),
                provider.Resolve<IUserAction<WorklistLandingViewModel>>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<ISoundHelper>(),
                provider.Resolve<IDairyService>()));

            provider.RegisterType<TaskLandingViewModel>(() => new TaskLandingViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IBluetoothHelper>(),
                provider.Resolve<ISoundHelper>()));

            // Twelve dependencies, including ILocalStorage and IMvxMessenger resolved directly
            // alongside the services.
            provider.RegisterType<OptionsViewModel>(() => new OptionsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<ICarePackagesService>(),
                provider.Resolve<ILocalStorage>(),
                provider.Resolve<ISessionManager>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<INotificationHelper>(),
                provider.Resolve<ILoaderAnimationHelper>(),
                provider.Resolve<IBluetoothHelper>(),
                provider.Resolve<IMvxMessenger>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IUserService>(),
                provider.Resolve<IDairyService>()));

            provider.RegisterType<RfidConnectionsViewModel>(() => new RfidConnectionsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IBluetoothHelper>(),
                provider.Resolve<IUserService>(),
                provider.Resolve<INetworkHelper>()));

            provider.RegisterType<CowSearchViewModel>(() => new CowSearchViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IUserService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IEventRuleParams>(),
                provider.Resolve<IEventRulesHelper>()));

            // RuntimeInformation is resolved directly here and in FeedbackViewModel, as well as
            // inside the ClientInformation factory.
            provider.RegisterType<MyAccountMenuViewModel>(() => new MyAccountMenuViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IAuthenticationService>(),
                provider.Resolve<RuntimeInformation>()));

            provider.RegisterType<FeedbackViewModel>(() => new FeedbackViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IUserFeedbackService>(),
                provider.Resolve<RuntimeInformation>(),
                provider.Resolve<INetworkHelper>()));

            provider.RegisterType<UserSettingsViewModel>(() => new UserSettingsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IUserService>(),
                provider.Resolve<INetworkHelper>()));

            // Transient, so each resolve, including the one inside the CowCardViewModel factory,
            // builds a new header.
            provider.RegisterType<CowCardHeaderViewModel>(() => new CowCardHeaderViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<DairyProductsHelper>()));

            // The cow tab view models each take IMvxMessenger; CowEventsViewModel also gets
            // IDairyService.
            provider.RegisterType<CowItemsViewModel>(() => new CowItemsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IMvxMessenger>()));

            provider.RegisterType<CowEventsViewModel>(() => new CowEventsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IDairyService>(),
                provider.Resolve<IMvxMessenger>()));

            provider.RegisterType<CowTestDaysViewModel>(() => new CowTestDaysViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IMvxMessenger>()));

            provider.RegisterType<CowPrevLactsViewModel>(() => new CowPrevLactsViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IMvxMessenger>()));

            provider.RegisterType<CowDailyViewModel>(() => new CowDailyViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IMvxMessenger>()));

            provider.RegisterType<MorpheusDialogViewModel>(() => new MorpheusDialogViewModel(
                provider.Resolve<IMorpheusNavigationService>()));

            provider.RegisterType<EditEntryDialogViewModel>(() => new EditEntryDialogViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IEventRuleParams>(),
                provider.Resolve<IEventRulesHelper>()));

            // The only view model registered as a singleton, keyed by its concrete type. Every
            // consumer that resolves MorpheusHeaderViewModel gets the same instance, built on
            // first resolve.
            provider.LazyConstructAndRegisterSingleton(() => new MorpheusHeaderViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<INetworkHelper>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<IWorklistService>(),
                provider.Resolve<IBatchEntryService>(),
                provider.Resolve<IProtocolService>()));

            // HerdFilterViewModel gets IBluetoothHelper; TaskFilterViewModel below does not.
            provider.RegisterType<HerdFilterViewModel>(() => new HerdFilterViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<ISoundHelper>(),
                provider.Resolve<IBluetoothHelper>()));

            provider.RegisterType<TaskFilterViewModel>(() => new TaskFilterViewModel(
                provider.Resolve<IMorpheusNavigationService>(),
                provider.Resolve<IHerdService>(),
                provider.Resolve<ISoundHelper>()));

            // Transient, so each consumer gets its own EventRuleParams. It is registered after the
            // view models that use it, which works because their factories resolve it only when
            // they run.
            provider.RegisterType<IEventRuleParams, EventRuleParams>((i) =>new EventRuleParams(
                provider.Resolve<IHerdService>(),
                provider.Resolve<ILocalStorage>(),
                provider.Resolve<IMorpheusNavigationService>()));

            // No factory is given: the container builds EventRulesHelper itself on first resolve
            // by resolving its constructor parameters, so each of those must be registered by
            // then.
            provider.LazyConstructAndRegisterSingleton<IEventRulesHelper, EventRulesHelper>();


            //Register Progress View Models

            provider.RegisterType<PenCorrectionViewModel>(() => new PenCorrectionViewModel(
                    provider.Resolve<IMorpheusNavigationService>(), provider.Resolve<INetworkHelper>()));

            // Argument order differs from most registrations here: IBatchEntryService comes before
            // the navigation service.
            provider.RegisterType<ProtocolSelectionViewModel>(() => new ProtocolSelectionViewModel(provider.Resolve<IBatchEntryService>(), provider.Resolve<IMorpheusNavigationService>(), provider.Resolve<INetworkHelper>()));
            // Seven dependencies, including IDairyService and the event-rule pair.
            provider.RegisterType<VetlistEventListViewModel>(() => new VetlistEventListViewModel(provider.Resolve<IMorpheusNavigationService>(),
                                                                                                provider.Resolve<INetworkHelper>(),
                                                                                                provider.Resolve<IBatchEntryService>(),
                                                                                                provider.Resolve<IDairyService>(),
                                                                                                provider.Resolve<IEventRuleParams>(),
                                                                                                provider.Resolve<IEventRulesHelper>(),
                                                                                                provider.Resolve<IHerdService>()));
            // Shares BatchEntryHelper with EventEntryViewModel and AddEventViewModel, and also
            // resolves IWorklistService.
            provider.RegisterType<VetlistAddEventViewModel>(() => new VetlistAddEventViewModel(
                                                                        provider.Resolve<IMorpheusNavigationService>(),
                                                                        provider.Resolve<INetworkHelper>(),
                                                                        provider.Resolve<IBatchEntryService>(),
                                                                        provider.Resolve<IDairyService>(),
                                                                        provider.Resolve<IHerdService>(),
                                                                        provider.Resolve<ISoundHelper>(),
                                                                        provider.Resolve<IWorklistService>(),
                                                                        provider.Resolve<IEventRuleParams>(),
                                                                        provider.Resolve<IEventRulesHelper>(),
                                                                        provider.Resolve<BatchEntryHelper>()));
            // Same dependencies as VetlistAddEventViewModel except IWorklistService.
            provider.RegisterType<AddEventViewModel>(() => new AddEventViewModel(provider.Resolve<IMorpheusNavigationService>(),
                                                                                                provider.Resolve<INetworkHelper>(),
                                                                                                provider.Resolve<IBatchEntryService>(),
                                                                                                provider.Resolve<IDairyService>(),
                                                                                                provider.Resolve<IHerdService>(),
                                                                                                provider.Resolve<ISoundHelper>(),
                                                                                                provider.Resolve<IEventRuleParams>(),
                                                                                                provider.Resolve<IEventRulesHelper>(),
                                                                                                provider.Resolve<BatchEntryHelper>()));
            // Returns the same provider that was passed in, so a setup call can chain further
            // registrations.
            return provider;
        }
    }
}
