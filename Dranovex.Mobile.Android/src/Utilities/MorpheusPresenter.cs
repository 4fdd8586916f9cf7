/*
 * Presents view models through MvvmCross and adds one extra path that starts the target activity
 * in a fresh task, clearing the back stack.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.OS;
using MvvmCross.ViewModels;
using MvvmCross.Droid.Support.V7.AppCompat;
using Plugin.CurrentActivity;

namespace Dranovex.Mobile.Android.Utilities
{
    public class MorpheusPresenter : MvxAppCompatViewPresenter
    {
        public MorpheusPresenter(IEnumerable<Assembly> androidViewAssemblies) : base(androidViewAssemblies)
        {
        }

        public Activity TopActivity => CurrentActivity;

        public override async Task<bool> Show(MvxViewModelRequest request)
        {
            // Only the presence of the "ClearBackStack" key matters, not its value; the request's
            // activity starts with ClearTask and NewTask and success is reported without calling
            // the base presenter.
            if (request?.PresentationValues != null && request.PresentationValues.ContainsKey("ClearBackStack"))
            {
                Intent intent = CreateIntentForRequest(request);
                intent.SetFlags(ActivityFlags.ClearTask | ActivityFlags.NewTask);
                ShowIntent(intent, Bundle.Empty);

                return await Task.FromResult(true);
            }

            return await base.Show(request);
        }

        /// <summary>
        /// The current activity comes from the CrossCurrentActivity plugin, and TopActivity exposes
        /// the same value publicly.
        /// </summary>
        protected override Activity CurrentActivity => CrossCurrentActivity.Current.Activity;
    }
}
