/*
 * Builds themed toast notifications and shows them on the main thread through the async
 * dispatcher, with a timed auto-dismiss for chosen types. Each public show method picks a factory
 * that fills in the type, theme colors and message, then hands the result to
 * ShowToastNotification. For auto-dismissed types, a static counter shared by all instances tags
 * each toast, so only the timer of the latest such toast closes the view. Dismissal is itself
 * dispatched to the main thread, so it can be requested from any thread, including the timer
 * continuation.
 */
using System;
using MvvmCross.Base;
using MvvmCross.UI;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Application.Notifications
{
    public class NotificationHelper : INotificationHelper
    {
        /// <summary>
        /// Fixed part of every auto-dismiss delay, added before the per-character time.
        /// </summary>
        private const int SlideUpTimeInMilliseconds = 300;
        /// <summary>
        /// Static, so every NotificationHelper instance shares one token sequence for pending
        /// auto-dismiss timers.
        /// </summary>
        private static int _notificationHandle;

        private readonly IToastNotificationView _toastView;
        private readonly ITheme _theme;
        private readonly IMvxMainThreadAsyncDispatcher _dispatcher;

        public NotificationHelper(IToastNotificationView toastView, ITheme theme, IMvxMainThreadAsyncDispatcher dispatcher)
        {
            _toastView = toastView;
            _theme = theme;
            _dispatcher = dispatcher;
        }

        public void ShowToastNotification(ToastNotification notification)
        {
            _dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                _toastView.Show(notification);
	            // The double negation reduces to this: auto-dismiss when Type is the enum's zero
	            // value, ScannerStatus, Warning, Success, AnimalAdded, Info or Error. Any other
	            // type, such as NetworkError unless it is the zero value, stays up until
	            // DismissToastNotification is called. Those types do not bump the handle, so a
	            // timer left over from an earlier toast can still close them.
	            if (!(notification.Type != default(NotificationType) && notification.Type != NotificationType.ScannerStatus && notification.Type != NotificationType.Warning
								&& notification.Type != NotificationType.Success && notification.Type != NotificationType.AnimalAdded
								&& notification.Type != NotificationType.Info) || notification.Type == NotificationType.Error)
	            {
					// Each auto-dismissed toast takes a new token, and the atomic increment keeps
					// tokens distinct even when shows race.
					int current = System.Threading.Interlocked.Increment(ref _notificationHandle);
		            // The delay is 300 ms plus message length times the type's rate. For example,
		            // a 20-character Error waits 300 + 20 × 200 = 4300 ms, and a 50-character Info
		            // waits 300 + 50 × 30 = 1800 ms. Message must be non-null, because its Length
		            // is read after the toast is already shown.
		            System.Threading.Tasks.Task.Delay(SlideUpTimeInMilliseconds + (notification.Message.Length * GetMillisecondsPerCharacter(notification.Type)))
			            .ContinueWith(t =>
			            {
				            // Runs off the main thread once the delay ends. It dismisses only if
				            // no later auto-dismissed toast has taken a newer token, so a fresh
				            // toast is not cut short by an older timer.
				            if (_notificationHandle == current)	DismissToastNotification();
			            });
	            }
	            
            }, true);
        }

        public void ShowNoConnectionNotification()
        {
            ShowToastNotification(NoConnectionNofification);
        }

	    public void ShowInfoNotification(string message)
	    {
			// Clears any current toast first so the info toast replaces it; both requests go
			// through the dispatcher, with the dismissal queued first.
			DismissToastNotification();
			ShowToastNotification(InfoNotification(message));
	    }

	    public void ShowErrorNotification(string message)
	    {
		    ShowToastNotification(ErrorNotification(message));
	    }

	    public void DismissToastNotification()
        {
            // Passes false for the dispatcher's maskExceptions flag, where showing passes true, so
            // exceptions thrown by Dismiss are not masked.
            _dispatcher.ExecuteOnMainThreadAsync(() =>
            {
                _toastView.Dismiss();

            }, false);
        }

        public void ShowScannerOnNotification()
        {
            ShowToastNotification(ScannerOnNotification());
        }

        public void ShowScannerOffNotification()
        {
            ShowToastNotification(ScannerOffNotification());
        }

	    public void ShowWarningNotification(string message)
	    {
		    ShowToastNotification(WarningNotification(message));
	    }

		public void ShowAnimalAddedNofification(string aniamlId)
		{
			ShowToastNotification(AnimalAddedNofification(aniamlId));
		}

		public void ShowSuccessMessageNofification(string message)
		{
			ShowToastNotification(SuccessMessageNofification(message));
		}

		/// <summary>
		/// The argument fills the placeholder of the localized animal-added template through
		/// string.Format.
		/// </summary>
		private ToastNotification AnimalAddedNofification(string message) => new ToastNotification
		{
			Type = NotificationType.AnimalAdded,
			BackgroundColor = _theme.MidGreen,
			ForegroundColor = _theme.White,
			Message = string.Format(LocalizedResources.Misc_Animal_Added_Successfully, message)
		};

		private ToastNotification SuccessMessageNofification(string message) => new ToastNotification
		{
			Type = NotificationType.Success,
			BackgroundColor = _theme.MidGreen,
			ForegroundColor = _theme.White,
			Message = message
		};


		/// <summary>
		/// A property rather than a method, but it still builds a new instance on each access.
		/// </summary>
		private ToastNotification NoConnectionNofification => new ToastNotification
        {
            Type = NotificationType.NetworkError,
            BackgroundColor = _theme.Red,
            ForegroundColor = _theme.White,
            Message = LocalizedResources.Misc_Network_Offline
        };

        private ToastNotification ErrorNotification(string message) => new ToastNotification
        {
            Type = NotificationType.Error,
            BackgroundColor = _theme.Red,
            ForegroundColor = _theme.White,
            Message = message
        };

	    private ToastNotification InfoNotification(string message) => new ToastNotification
		{
			Type = NotificationType.Info,
			BackgroundColor = _theme.NotificationInfoBackground,
			ForegroundColor = _theme.White,
			Message = message
	    };


	    /// <summary>
	    /// Scanner-on and scanner-off toasts share the ScannerStatus type, and so the same 200 ms
	    /// per-character timing; only color and text differ.
	    /// </summary>
	    private ToastNotification ScannerOnNotification() => new ToastNotification
	    {
		    Type = NotificationType.ScannerStatus,
		    BackgroundColor = _theme.Atlantis,
			ForegroundColor = _theme.White,
		    Message = LocalizedResources.Rfid_Scanner_On
	    };

	    private ToastNotification ScannerOffNotification() => new ToastNotification
	    {
		    Type = NotificationType.ScannerStatus,
		    BackgroundColor = _theme.LightGray,
			ForegroundColor = _theme.White,
		    Message = LocalizedResources.Rfid_Scanner_Off
	    };

	    private ToastNotification WarningNotification(string message) => new ToastNotification
		{
			Type = NotificationType.Warning,
			BackgroundColor = _theme.Red,
			ForegroundColor = _theme.White,
			Message = message
	    };

	    /// <summary>
	    /// Per-character display time is 200 ms for Success, ScannerStatus, Warning, Error and
	    /// AnimalAdded, 30 ms for Info and 60 ms for any other type. Among auto-dismissed types,
	    /// the 60 ms rate reaches only the zero value, and only if it is none of those listed.
	    /// </summary>
	    private int GetMillisecondsPerCharacter(NotificationType type)
	    {
		    switch (type)
		    {
				case NotificationType.Success:
				case NotificationType.ScannerStatus:
				case NotificationType.Warning:
				case NotificationType.Error:
				case NotificationType.AnimalAdded:
					return 200;
				case NotificationType.Info:
					return 30;
				default:
					return 60;
		    }
	    }
    }
}
