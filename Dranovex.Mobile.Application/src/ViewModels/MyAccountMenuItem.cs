/*
 * Pairs an account menu option with the action to run when it is picked and whether it is enabled,
 * all fixed at construction.
 */
using System;

namespace Dranovex.Mobile.Application.ViewModels
{
    public class MyAccountMenuItem
    {
        public MyAccountMenuItem(MyAccountOption option, Action action, bool isEnabled)
        {
            Option    = option;
            Action    = action;
            IsEnabled = isEnabled;
        }

        public MyAccountOption Option { get; }
        public bool            IsEnabled { get; }
        public Action          Action { get; }
    }
}
