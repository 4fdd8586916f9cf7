/*
 * Wires the mobile domain layer into the MvvmCross container. The local database context is built
 * at once, a group of shared helpers and services are singletons built on first resolve, and most
 * services are registered with factories that build a new instance on each resolve. Each factory
 * resolves its dependencies only when it runs, so the order of registrations here does not matter.
 * Types such as IMorpheusApiClient, IImageCache, INetworkHelperProxy, IReachabilityMonitor,
 * ILocalSettings, IEncryptionService and ITokenService are not registered in this method and must
 * be in the container before these services are resolved.
 */
using System;
using MvvmCross.IoC;
using Dranovex.Api.Client;
using Dranovex.Mobile.Data.Context;
using Dranovex.Mobile.Domain.LocalStorage;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Domain.Services.Interfaces;
using Dranovex.Mobile.Domain.Services.RequestHandler;
using Dranovex.Mobile.Infrastructure;
using Dranovex.Mobile.Infrastructure.Network;
using Dranovex.Mobile.Infrastructure.Security;
using Dranovex.Mobile.Infrastructure.Settings;
using ISystemService = Dranovex.Mobile.Domain.Services.Interfaces.ISystemService;
using SystemService = Dranovex.Mobile.Domain.Services.SystemService;

namespace Dranovex.Mobile.Domain.Extensions
{
    public static class DomainDependenciesExtensions
    {
        /// <summary>
        /// Runs the settings migration on the given UserService and returns that same instance, so
        /// the call can sit inside the IUserService factory expression.
        /// </summary>
        public static UserService MigrateFromLocalSettingsToDbExtension(this UserService provider)
        {
            provider.MigrateFromLocalSettingsToDb();
            return provider;
        }

        /// <summary>
        /// Returns the same provider so that registration calls can be chained.
        /// </summary>
        public static IMvxIoCProvider RegisterDomainDependencies(this IMvxIoCProvider provider)
        {
            // The database sits under the platform's local app data folder, for example
            // <LocalApplicationData>/DRANOVEX/local.db.
            var appDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);

            // Registered as a ready instance, so the context is created as soon as this method
            // runs, and every service that resolves LocalDbContext shares it.
            provider.RegisterSingleton(new LocalDbContext(appDataFolder + "/DRANOVEX/local.db", false));
            // Lazy singleton: created through constructor injection on first resolve, then shared
            // by every service that takes ISessionManager.
            provider.LazyConstructAndRegisterSingleton<ISessionManager, SessionManager>();
            // Registered as a type, so each resolve builds a new SignUpService, while the helper
            // and request handler it receives are the shared singletons registered below.
            provider.RegisterType<ISignUpService, SignUpService>(c => new SignUpService(
                                                                     provider.Resolve<IMorpheusApiClient>(),
                                                                     provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                     provider.Resolve<RequestHandlerTokenSession>()));
            // A singleton with no dependencies, built on first resolve.
            provider.LazyConstructAndRegisterSingleton(() => new RequestHandlerSimple());

            // Built once, on first resolve, around the shared RequestHandlerSimple, and every
            // service factory here passes this same instance on.
            provider.LazyConstructAndRegisterSingleton(() =>
                new RequestHandlerTokenSession(provider.Resolve<RequestHandlerSimple>()));

            // Registered under its concrete type, which is how each factory here resolves it.
            provider.LazyConstructAndRegisterSingleton<MorpheusAuthenticationHelper, MorpheusAuthenticationHelper>();
            provider.LazyConstructAndRegisterSingleton<IAuthenticationService, AuthenticationService>();

            // As a singleton, SetupService keeps the DairyService, CarePackagesService and
            // NotificationService it receives on first resolve, so those per-resolve DairyService
            // and CarePackagesService instances live as long as it does.
            provider.LazyConstructAndRegisterSingleton<ISetupService, SetupService>(i =>
                new SetupService(provider.Resolve<IDairyService>(),
                    provider.Resolve<ICarePackagesService>(),
                    provider.Resolve<INotificationService>()));

            // Each resolve builds a new DairyService over the shared database context, local
            // storage and session manager.
            provider.RegisterType<IDairyService, DairyService>(c => new DairyService(
                                                                   provider.Resolve<LocalDbContext>(),
                                                                   provider.Resolve<IMorpheusApiClient>(),
                                                                   provider.Resolve<IImageCache>(),
                                                                   provider.Resolve<ILocalStorage>(),
                                                                   provider.Resolve<ISessionManager>(),
                                                                   provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                   provider.Resolve<RequestHandlerTokenSession>()));

            // Each resolve builds a new HerdService; BatchEntryService and ProtocolService each
            // get their own through this factory.
            provider.RegisterType<IHerdService, HerdService>(c => new HerdService(
                                                                 provider.Resolve<IMorpheusApiClient>(),
                                                                 provider.Resolve<ILocalStorage>(),
                                                                 provider.Resolve<ISessionManager>(),
                                                                 provider.Resolve<INetworkHelperProxy>(),
                                                                 provider.Resolve<LocalDbContext>(),
                                                                 provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                 provider.Resolve<RequestHandlerTokenSession>()));

            // Each resolve builds a new CarePackagesService; the SetupService and
            // CarePackageLocalStorage singletons each keep the one they received on first resolve.
            provider.RegisterType<ICarePackagesService, CarePackagesService>(c => new CarePackagesService(
                                                                                 provider.Resolve<IMorpheusApiClient>(),
                                                                                 provider.Resolve<LocalDbContext>(),
                                                                                 provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                                 provider.Resolve<RequestHandlerTokenSession>()));

            // One CarePackageLocalStorage, built on first resolve with the ICarePackagesService
            // and ISessionManager its constructor asks for, is shared by every service that takes
            // ILocalStorage, so they all see the same Herd.
            provider.LazyConstructAndRegisterSingleton<ILocalStorage, CarePackageLocalStorage>();

            provider
                .RegisterType<IImageService, ImagesService>(c => new ImagesService(provider.Resolve<IImageCache>()));

            // A singleton, so the ISystemService it resolves once on first use stays the same
            // SystemService for its whole life, even though ISystemService itself is registered
            // per resolve.
            provider.LazyConstructAndRegisterSingleton<INotificationService, NotificationService>(c =>
                new NotificationService(provider.Resolve<IMorpheusApiClient>(),
                    provider.Resolve<ISessionManager>(),
                    provider.Resolve<IReachabilityMonitor>(),
                    provider.Resolve<ISystemService>(),
                    provider.Resolve<MorpheusAuthenticationHelper>(),
                    provider.Resolve<RequestHandlerTokenSession>()));

            // Resolving an AgreementService also resolves an IUserService, which runs the settings
            // migration again through the factory below.
            provider.RegisterType<IAgreementService, AgreementService>(c => new AgreementService(
                                                                           provider.Resolve<IMorpheusApiClient>(),
                                                                           provider.Resolve<IUserService>(),
                                                                           provider.Resolve<ISessionManager>(),
                                                                           provider.Resolve<ITokenService>(),
                                                                           provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                           provider.Resolve<RequestHandlerTokenSession>()));

            // Takes no dependencies, and each resolve gets a new listener.
            provider.RegisterType<ApiClientListener>(() => new ApiClientListener());

            // Each resolve of IUserService builds a new UserService and runs
            // MigrateFromLocalSettingsToDb on it before it is handed out.
            provider.RegisterType<IUserService, UserService>(c => new UserService(
                                                                 provider.Resolve<LocalDbContext>(),
                                                                 provider.Resolve<ILocalSettings>(),
                                                                 provider.Resolve<IMorpheusApiClient>(),
                                                                 provider.Resolve<IEncryptionService>())
                                                             .MigrateFromLocalSettingsToDbExtension());

            // Like SignUpService, it takes only the API client and the two shared authentication
            // and request singletons.
            provider.RegisterType<IUserFeedbackService, UserFeedbackService>(c => new UserFeedbackService(
                                                                                 provider.Resolve<IMorpheusApiClient>(),
                                                                                 provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                                 provider.Resolve<RequestHandlerTokenSession>()));

            provider.RegisterType<ISystemService, SystemService>(c => new SystemService(
                                                                     provider.Resolve<IMorpheusApiClient>(),
                                                                     provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                     provider.Resolve<RequestHandlerTokenSession>()));

            provider.RegisterType<IWorklistService, WorklistService>(c => new WorklistService(
                                                                         provider.Resolve<ILocalStorage>(),
                                                                         provider.Resolve<LocalDbContext>(),
                                                                         provider.Resolve<INetworkHelperProxy>(),
                                                                         provider.Resolve<IMorpheusApiClient>(),
                                                                         provider.Resolve<ISessionManager>(),
                                                                         provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                         provider.Resolve<RequestHandlerTokenSession>()));

            // Receives a new HerdService from the IHerdService factory above on each resolve,
            // alongside the shared storage and database context.
            provider.RegisterType<IBatchEntryService, BatchEntryService>(c => new BatchEntryService(
                                                                             provider.Resolve<LocalDbContext>(),
                                                                             provider.Resolve<INetworkHelperProxy>(),
                                                                             provider.Resolve<IMorpheusApiClient>(),
                                                                             provider.Resolve<ILocalStorage>(),
                                                                             provider.Resolve<ISessionManager>(),
                                                                             provider.Resolve<IHerdService>(),
                                                                             provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                             provider.Resolve<RequestHandlerTokenSession>()));

            // Like BatchEntryService, it receives a new HerdService on each resolve together with
            // the shared singletons.
            provider.RegisterType<IProtocolService, ProtocolService>(c => new ProtocolService(
                                                                         provider.Resolve<IMorpheusApiClient>(),
                                                                         provider.Resolve<ILocalStorage>(),
                                                                         provider.Resolve<IHerdService>(),
                                                                         provider.Resolve<MorpheusAuthenticationHelper>(),
                                                                         provider.Resolve<RequestHandlerTokenSession>(),
                                                                         provider.Resolve<INetworkHelperProxy>(),
                                                                         provider.Resolve<LocalDbContext>()));

            return provider;
        }
    }
}
