/*
 * Sets up the MvvmCross application and routes crashes to reporting. The constructor hooks the
 * AppDomain's unhandled-exception event, and Initialize makes AuthenticationViewModel the first
 * screen and resolves seven services from the IoC container into public properties. When an
 * unhandled exception arrives, the handler passes it to the three reporting helpers that
 * Initialize resolved.
 */
using System;
using MvvmCross;
using MvvmCross.IoC;
using MvvmCross.ViewModels;
using Dranovex.Api.Client;
using Dranovex.Mobile.Application.AppCenter;
using Dranovex.Mobile.Application.Helpers;
using Dranovex.Mobile.Application.ViewModels;
using Dranovex.Mobile.Domain.Services;
using Dranovex.Mobile.Infrastructure.Security;

namespace Dranovex.Mobile.Application
{
	public class App : MvxApplication
	{
		public const string ClearBackStackFlag = "ClearBackStack";
		public const string CurrentReleaseVersion = "1.35.3";

		/// <summary>
		/// Read-only and set to true here, so this declaration is the only place that can switch
		/// crash reporting off.
		/// </summary>
		private readonly bool _unhandledExceptionReportingEnabled = true;

		public DiagnosticsHelper DiagnosticsHelper { get; private set; }

		public IFirebaseTracker FirebaseTracker { get; private set; }

		public IMorpheusApiClient ApiClient { get; private set; }

		public INetworkHelper NetworkHelper { get; private set; }

		public ISessionManager SessionManager { get; private set; }

		public ITokenService TokenService { get; private set; }

		public PendoHelper PendoHelper { get; private set; }

		public App()
		{
			// The handler is subscribed before Initialize runs, so it relies on Initialize having
			// already filled the helper properties it calls.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomainOnUnhandledException;
		}

		public override void Initialize()
		{
			RegisterAppStart<AuthenticationViewModel>();

			DiagnosticsHelper = Mvx.IoCProvider.Resolve<DiagnosticsHelper>();
			FirebaseTracker = Mvx.IoCProvider.Resolve<IFirebaseTracker>();
			ApiClient = Mvx.IoCProvider.Resolve<IMorpheusApiClient>();
			NetworkHelper = Mvx.IoCProvider.Resolve<INetworkHelper>();
			SessionManager = Mvx.IoCProvider.Resolve<ISessionManager>();
			TokenService = Mvx.IoCProvider.Resolve<ITokenService>();
			PendoHelper = Mvx.IoCProvider.Resolve<PendoHelper>();
		}

		private void CurrentDomainOnUnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			if (_unhandledExceptionReportingEnabled)
			{
				// The same exception goes to every reporter in turn, and `as Exception` yields
				// null when the thrown object is not an Exception.
				DiagnosticsHelper.ProcessException(e.ExceptionObject as Exception);
				FirebaseTracker.LogException(e.ExceptionObject as Exception);
				PendoHelper.ProcessException(e.ExceptionObject as Exception);
			}
		}
	}
}
