/*
 * An async MvvmCross command that passes its string parameter to the platform's
 * MakePhoneCallAsync.
 */
using MvvmCross.Commands;
using Dranovex.Mobile.Application.Helpers;

namespace Dranovex.Mobile.Application.Commands
{
    public class MakeCallCommand : MvxAsyncCommand<string>
    {
        public MakeCallCommand(IPlatformServices platformServices) : base(platformServices.MakePhoneCallAsync)
        {
        }
    }
}
