/*
 * An async MvvmCross command that passes its string parameter to the platform's
 * NavigateToWebsiteAsync.
 */
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Application.Commands
{
    public class VisitWebsiteCommand : MvxAsyncCommand<string>
    {
        public VisitWebsiteCommand(IPlatformServices platformServices) : base(platformServices.NavigateToWebsiteAsync)
        {
        }
    }
}
