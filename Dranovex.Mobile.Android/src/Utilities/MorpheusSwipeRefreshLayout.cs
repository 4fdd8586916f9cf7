/*
 * Swipe-to-refresh layout that runs a bindable async command when the user pulls down and stops
 * the spinner once the command finishes.
 */
using System;
using System.Threading.Tasks;
using Android.Content;
using AndroidX.SwipeRefreshLayout.Widget;
using MvvmCross.Commands;

namespace Dranovex.Mobile.Android.Utilities
{
    public class MorpheusSwipeRefreshLayout : SwipeRefreshLayout
    {
        public MorpheusSwipeRefreshLayout(Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
            // Only this constructor subscribes, and the one-argument constructor chains into it,
            // so both end up wired.
            Refresh += OnRefresh;
        }

        public MorpheusSwipeRefreshLayout(Context context) : this(context, null)
        {
        }

        public IMvxAsyncCommand RefreshCommand { get; set; }

        private async void OnRefresh(object sender, EventArgs e)
        {
            // With no command set, or a command that cannot run, the spinner is stopped at once.
            if (RefreshCommand == null || !RefreshCommand.CanExecute())
            {
                Refreshing = false;
                return;
            }

            // The continuation runs on the captured synchronization context, so Refreshing is
            // cleared on the UI thread whether the command succeeds or faults.
            await RefreshCommand.ExecuteAsync(null).ContinueWith(_ => Refreshing = false, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
