/*
 * Maps a dairy access request status to a label, badge colors and flags for the list row. Invited
 * and Submitted get a localized label and a theme color, with a background of that color at 15%
 * alpha. Every other status, Connected included, gets empty text and one white color for both
 * foreground and background. Hard-coded colors are used when the theme manager is null.
 */
#region Contributors

using MvvmCross;
using MvvmCross.UI;
using MvvmCross.ViewModels;
using Dranovex.Mobile.Application.Extensions;
using Dranovex.Mobile.Application.Themes.Interface;
using Dranovex.Mobile.Data.Entities;
using Dranovex.Mobile.Domain.Services;

#endregion Contributors

namespace Dranovex.Mobile.Application.ViewModels
{
    public class DairyAccessStatusViewModel
    {
        public DairyAccessStatusViewModel(RequestStatus status)
        {
            Status = status;
            var themeMngr = Mvx.IoCProvider.Resolve<ITheme>();

            switch (status)
            {
                case RequestStatus.Invited:
                    Description = LocalizedResources.Dairy_Invited;
                    ForegroundColor = themeMngr?.OceanBoatBlue ?? new MvxColor(0, 191, 191, 255);
                    BackgroundColor = ForegroundColor.WithAlpha(0.15f);
                    break;
                case RequestStatus.Submitted:
                    Description = LocalizedResources.Dairy_Requested;
                    ForegroundColor = themeMngr?.Pear ?? new MvxColor(214, 222, 35, 255);
                    BackgroundColor = ForegroundColor.WithAlpha(0.15f);
                    break;
                default:
                    Description = string.Empty;
                    var background = themeMngr?.White ?? MvxColors.White;
                    BackgroundColor = background;
                    ForegroundColor = background;
                    break;
            }

            IsConnected = status == RequestStatus.Connected;
        }

        public RequestStatus Status { get; }
        public bool IsConnected { get; }

        public string Description { get; }

        public MvxColor BackgroundColor { get; }
        public MvxColor ForegroundColor { get; }

        /// <summary>
        /// Access can be requested only when no request exists yet (NotSet) or the previous one was
        /// Rejected.
        /// </summary>
        public bool CanRequestAccess => Status == RequestStatus.NotSet || Status == RequestStatus.Rejected;
        public bool HasPendingRequest => Status == RequestStatus.Submitted;
        public bool HasPendingInvite => Status == RequestStatus.Invited;
    }
}
