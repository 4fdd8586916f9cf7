/*
 * Inflates the fresh-inventory layout through MvvmCross binding and binds its recycler view with
 * Cheeseknife. It then turns off change animations and adds vertical dividers between rows.
 */
using AndroidX.RecyclerView.Widget;
using Android.OS;
using Android.Runtime;
using Android.Views;
using MvvmCross.Droid.Support.V7.RecyclerView;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using Cheeseknife;
using MvvmCross.WeakSubscription;

namespace Dranovex.Mobile.Android.Fragments
{
    public class FreshInventoryFragment : MvvmCross.Droid.Support.V4.MvxFragment
    {
        [InjectView(Resource.Id.freshInventoryRecyclerView)]
        public MvxRecyclerView FreshInventoryRecyclerView { get; set; }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            base.OnCreateView(inflater, container, savedInstanceState);
            var view = this.BindingInflate(Resource.Layout.fragment_fresh_inventory, null);
            // Injection must follow inflation so FreshInventoryRecyclerView is set before the next
            // lines use it. The cast below assumes the default animator is a SimpleItemAnimator.
            Cheeseknife.Inject(this, view);

            ((FreshInventoryRecyclerView.GetItemAnimator()) as SimpleItemAnimator).SupportsChangeAnimations = false;
            FreshInventoryRecyclerView.AddItemDecoration(new DividerItemDecoration(Context, DividerItemDecoration.Vertical));

            return view;
        }
    }
}
