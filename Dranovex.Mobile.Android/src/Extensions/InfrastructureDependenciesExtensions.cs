/*
 * Registers Android implementations of the settings, security, tracking, network, notification,
 * Bluetooth, platform, sound and dialog services in an MvvmCross IoC provider, then returns that
 * same provider. The factory lambdas call provider.Resolve only when their service is requested.
 * ContextWrapper, INotificationHelper and IMorpheusNavigationService are not registered in this
 * method, so they must be in the container before any type that depends on them is resolved. The
 * applicationContext argument is captured only by the Bluetooth helper factories.
 */
namespace Dranovex.Mobile.Android.Extensions
{
    using global::Android.Content;
    using MvvmCross.IoC;
    using Dranovex.Mobile.Application.Helpers;
    using Dranovex.Mobile.Application.Navigation;
    using Dranovex.Mobile.Application.Notifications;
    using Dranovex.Mobile.Data.Extensions;
    using Dranovex.Mobile.Infrastructure;
    using Dranovex.Mobile.Infrastructure.Network;
    using Dranovex.Mobile.Infrastructure.Security;
    using Dranovex.Mobile.Infrastructure.Settings;
    using Plugin.Settings;

    using Helpers = Dranovex.Mobile.Android.Helpers;
    using Infrastructure = Dranovex.Mobile.Android.Infrastructure;
    using Utilities = Dranovex.Mobile.Android.Utilities;

    /// <summary>
    /// Registers the Android platform services. RegisterType builds a new instance on every
    /// resolve, while the lazy singletons are built once on first use.
    /// </summary>
    public static class InfrastructureDependenciesExtensions
    {
        public static IMvxIoCProvider RegisterInfrastructureDependencies(
            this IMvxIoCProvider provider, Context applicationContext)
        {
            // Each resolve wraps the plugin's shared CrossSettings.Current in a new LocalSettings
            // instance.
            provider.RegisterType<ILocalSettings, LocalSettings>(c => new LocalSettings(CrossSettings.Current));
            provider.RegisterType<IEncryptionService, EncryptionService>(c => new EncryptionService());
            provider.RegisterType<ITokenService, TokenService>(c => new TokenService());
            provider.RegisterType<IFirebaseTracker, Helpers.FirebaseTracker>(c => new Helpers.FirebaseTracker());
            // Without a factory, the container builds the singleton through its constructor on
            // first resolve and fills the constructor parameters from registered types.
            provider.LazyConstructAndRegisterSingleton<INetworkHelperProxy, NetworkHelperProxy>();
            provider.LazyConstructAndRegisterSingleton<IReachabilityMonitor, Infrastructure.ReachabilityMonitor>();
            // Dependencies are resolved when the type is resolved, not at registration, so
            // ContextWrapper only has to be registered before first use.
            provider.RegisterType<IStatusBarNotificationHelper, Helpers.StatusBarNotificationHelper>(c => new Helpers.StatusBarNotificationHelper(provider.Resolve<ContextWrapper>()));
            // Each resolve creates a new NetworkHelper, but every one shares the same
            // IReachabilityMonitor and INetworkHelperProxy singletons registered above.
            provider.RegisterType<INetworkHelper, Helpers.NetworkHelper>(
                c =>
                    new Helpers.NetworkHelper(
                        provider.Resolve<IReachabilityMonitor>(),
                        provider.Resolve<INotificationHelper>(),
                        provider.Resolve<INetworkHelperProxy>()));

            // ILocalSettings is registered per resolve, so every ImageCache gets its own
            // LocalSettings instance.
            provider.RegisterType<IImageCache, ImageCache>(c => new ImageCache( provider.Resolve<ILocalSettings>() ));

            // This registers the same mapping again, and the later registration is the one that
            // applies.
            provider.RegisterType<IStatusBarNotificationHelper, Helpers.StatusBarNotificationHelper>(c => new Helpers.StatusBarNotificationHelper(provider.Resolve<ContextWrapper>()));

            //bluetooth
            provider.RegisterType<IBluetoothMonitor, Infrastructure.BluetoothMonitor>(c => new Infrastructure.BluetoothMonitor(provider.Resolve<ContextWrapper>()));

            // IScanner<string> and IBluetoothHelper are separate singletons, so each resolves its
            // own BluetoothHelper instance.
            provider.LazyConstructAndRegisterSingleton<IScanner<string>, Helpers.BluetoothHelper>(c =>
                    new Helpers.BluetoothHelper(applicationContext,
                            provider.Resolve<IBluetoothMonitor>(),
                            provider.Resolve<IStatusBarNotificationHelper>(),
                            provider.Resolve<IMorpheusNavigationService>()));

            // IBluetoothMonitor is also built per resolve, so each of the two helpers gets its own
            // BluetoothMonitor.
            provider.LazyConstructAndRegisterSingleton<IBluetoothHelper, Helpers.BluetoothHelper>(c =>
                    new Helpers.BluetoothHelper(applicationContext,
                            provider.Resolve<IBluetoothMonitor>(),
                            provider.Resolve<IStatusBarNotificationHelper>(),
                            provider.Resolve<IMorpheusNavigationService>()));

            // Like the other helpers that take a ContextWrapper, a new instance is created on
            // every resolve.
            provider.RegisterType<IPlatformServices, Helpers.AndroidPlatformServices>(c => new Helpers.AndroidPlatformServices(provider.Resolve<ContextWrapper>()));
            // Version name of the installed package, read on every resolve. Flag 0 requests no
            // extra package details.
            provider.RegisterType<Application.Helpers.RuntimeInformation>(() => new Application.Helpers.RuntimeInformation(ClientType.Morpheus, provider.Resolve<ContextWrapper>().PackageManager.GetPackageInfo(provider.Resolve<ContextWrapper>().PackageName, 0).VersionName, System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName));

            // Makes LocalizedResourceBindingParser the language binding parser that this container
            // resolves.
            provider.RegisterType<MvvmCross.Binding.Parse.Binding.Lang.IMvxLanguageBindingParser, LocalizedResourceBindingParser>(c => new LocalizedResourceBindingParser());

            // Both dialog views are single shared instances, constructed through their
            // constructors on first resolve.
            provider.LazyConstructAndRegisterSingleton<IToastNotificationView, Utilities.ToastNotificationDialog>();
            provider.LazyConstructAndRegisterSingleton<ILoaderAnimationView, Utilities.LoaderAnimationDialog>();

            provider.RegisterType<ISoundHelper, Helpers.SoundHelper>(c => new Helpers.SoundHelper(provider.Resolve<ContextWrapper>()));

            // Returning the provider lets the caller chain further registrations.
            return provider;
        }
    }
}
