/*
 * Turns a worklist status into the localized text and theme color shown for it, set once in the
 * constructor. Both values have private setters, so a changed status needs a new instance.
 */
using MvvmCross;
using Dranovex.Mobile.Application.Themes.Interface;

namespace Dranovex.Mobile.Application.ViewModels.Worklist
{
    public class WorklistStatusViewModel: BaseViewModel
    {
        public enum ListStatus
        {

            ToDo,
            InProgress,
            Queued,
            Processed
        }

        public WorklistStatusViewModel(ListStatus status)
        {
            Status = status;
            SetValues();
        }

        public ListStatus Status { get; private set; }
        public string StatusText { get; private set; }
        public MvvmCross.UI.MvxColor StatusColor { get; private set; }

        private void SetValues()
        {
            // The theme is resolved from the MvvmCross IoC container, so ITheme must be registered
            // before any instance is built.
            var theme = Mvx.IoCProvider.Resolve<ITheme>();
            switch (Status)
            {
         
                case ListStatus.InProgress:
                    StatusText = LocalizedResources.Misc_InProgress;
                    StatusColor = theme.GlacierBlue;
                    break;
                case ListStatus.Queued:
                    StatusText = LocalizedResources.Misc_Queued;
                    StatusColor = theme.PacificBlue;
                    break;
                case ListStatus.Processed:
                    StatusText = LocalizedResources.Misc_Processed;
                    StatusColor = theme.MidGreen;
                    break;
                default:
                    StatusText = LocalizedResources.Misc_ToDo;
                    StatusColor = theme.NotificationInfoBackground;
                    break;

            }
        }
    }
}
