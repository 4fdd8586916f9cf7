// Stand-in for the MvvmCross Android support views (MvvmCross.Droid.Support.V4/V7.RecyclerView,
// MvvmCross.Platforms.Android.Binding.Views, the Color plugin; not served here): fragments bound to their view model,
// a pager adapter that creates its fragments with fresh view models, and list adapters that inflate one bound item
// template per item of their ItemsSource (rebuilt when the source's collection changes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Input;
using Android.Content;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidX.Fragment.App;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Extensions;
using MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates;
using MvvmCross.Platforms.Android.Binding.BindingContext;
using MvvmCross.Platforms.Android.Views;
using MvvmCross.ViewModels;
using MvvmCross.WeakSubscription;
using ARecyclerView = AndroidX.RecyclerView.Widget.RecyclerView;

namespace MvvmCross.Droid.Support.V4
{
    public class MvxFragment : Fragment, IMvxAndroidView, IMvxAndroidBindingContextOwner
    {
        private IMvxViewModel _viewModel;

        public IMvxViewModel ViewModel
        {
            get => _viewModel;
            set
            {
                _viewModel = value;
                if (BindingContext != null) BindingContext.DataContext = value;
            }
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }
        IMvxBindingContext IMvxBindingContextOwner.BindingContext => BindingContext;

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            this.EnsureBindingContextIsSet(inflater);
            return null;
        }

        public override void OnResume()
        {
            base.OnResume();
            ViewModel?.ViewAppearing();
            ViewModel?.ViewAppeared();
        }

        public override void OnPause()
        {
            ViewModel?.ViewDisappearing();
            ViewModel?.ViewDisappeared();
            base.OnPause();
        }
    }

    public class MvxFragment<TViewModel> : MvxFragment where TViewModel : class, IMvxViewModel
    {
        public new TViewModel ViewModel
        {
            get => base.ViewModel as TViewModel;
            set => base.ViewModel = value;
        }
    }

    public class MvxViewPagerFragmentInfo
    {
        /// <summary>
        /// The tag argument is dropped and no Tag property is kept in this stub, unlike MvvmCross,
        /// whose fragment info exposes its Tag.
        /// </summary>
        public MvxViewPagerFragmentInfo(string title, string tag, Type fragmentType, Type viewModelType)
        {
            Title = title;
            FragmentType = fragmentType;
            ViewModelType = viewModelType;
        }

        public string Title { get; }
        public Type FragmentType { get; }
        public Type ViewModelType { get; }
    }

    // Each page's fragment is created once, with a view model loaded for its type, and added to the pager's container;
    // only the primary page's view is visible and has UserVisibleHint set.
    public class MvxFragmentPagerAdapter : AndroidX.ViewPager.Widget.PagerAdapter
    {
        private readonly FragmentManager _fragmentManager;
        private readonly Dictionary<int, Fragment> _pages = new Dictionary<int, Fragment>();
        private Fragment _primary;

        public MvxFragmentPagerAdapter(Context context, FragmentManager fragmentManager, IEnumerable<MvxViewPagerFragmentInfo> fragments)
        {
            _fragmentManager = fragmentManager;
            Fragments = fragments.ToList();
        }

        public IEnumerable<MvxViewPagerFragmentInfo> Fragments { get; }

        /// <summary>
        /// The page that is shown (for the host).
        /// </summary>
        public Fragment PrimaryItem => _primary;

        public override int Count => Fragments.Count();

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (_pages.TryGetValue(position, out var page)) return page;
            var info = Fragments.ElementAt(position);
            page = (Fragment)Activator.CreateInstance(info.FragmentType);
            if (page is MvxFragment mvx)
                mvx.ViewModel = Mvx.IoCProvider.Resolve<IMvxViewModelLoader>().LoadViewModel(new MvxViewModelRequest(info.ViewModelType, null, null), null, null);
            _pages[position] = page;
            if (_fragmentManager == null) return page;
            var transaction = _fragmentManager.BeginTransaction();
            foreach (var replaced in _fragmentManager.Fragments.Where(f => f.View?.Parent == container && !_pages.ContainsValue(f))) transaction.Remove(replaced);
            transaction.Add(container.Id, page).Commit();
            return page;
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object item)
        {
            if (!(item is Fragment fragment) || fragment == _primary) return;
            if (_primary != null) _primary.UserVisibleHint = false;
            _primary = fragment;
            // Other pages' views are set to Gone here, so only the primary page is ever shown;
            // Android's FragmentPagerAdapter only changes menu visibility and the visible hint in
            // SetPrimaryItem and leaves neighbouring pages' views visible for swiping.
            foreach (var page in _pages.Values.Where(p => p.View != null)) page.View.Visibility = page == fragment ? ViewStates.Visible : ViewStates.Gone;
            fragment.UserVisibleHint = true;
        }

        public override Java.Lang.ICharSequence GetPageTitleFormatted(int position) => new Java.Lang.String(Fragments.ElementAt(position).Title);
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView.ItemTemplates
{
    public interface IMvxTemplateSelector
    {
        int ItemTemplateId { get; set; }
        int GetItemViewType(object forItemObject);
        int GetItemLayoutId(int fromViewType);
    }

    internal sealed class MvxDefaultTemplateSelector : IMvxTemplateSelector
    {
        public int ItemTemplateId { get; set; }
        public int GetItemViewType(object forItemObject) => 0;
        public int GetItemLayoutId(int fromViewType) => ItemTemplateId;
    }
}

namespace MvvmCross.Droid.Support.V7.RecyclerView
{
    /// <summary>
    /// No ItemLongClick command exists in this stub, unlike MvvmCross's recycler adapter and view,
    /// which offer one beside ItemClick.
    /// </summary>
    public interface IMvxRecyclerAdapter
    {
        IEnumerable ItemsSource { get; set; }
        ICommand ItemClick { get; set; }
        IMvxTemplateSelector ItemTemplateSelector { get; set; }
    }

    // Reads MvxItemTemplate="@layout/x" and MvxTemplateSelector="Type, Assembly" from its layout attributes; a new
    // Adapter takes over the old one's ItemsSource, ItemClick and template selector.
    public class MvxRecyclerView : ARecyclerView
    {
        public MvxRecyclerView(Context context, IAttributeSet attrs) : this(context, attrs, 0, null) { }
        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle) : this(context, attrs, defStyle, null) { }

        public MvxRecyclerView(Context context, IAttributeSet attrs, int defStyle, IMvxRecyclerAdapter adapter) : base(context, attrs, defStyle)
        {
            adapter ??= new MvxRecyclerAdapter(MvxAndroidBindingContext.Current);
            var xml = attrs as XmlAttributeSet;
            var selector = xml?.Get("MvxTemplateSelector") is string name ? Type.GetType(name, false) : null;
            adapter.ItemTemplateSelector = selector != null
                ? (IMvxTemplateSelector)Activator.CreateInstance(selector)
                : new MvxDefaultTemplateSelector { ItemTemplateId = LayoutId(xml?.Get("MvxItemTemplate")) };
            Adapter = adapter;
        }

        protected MvxRecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        private static int LayoutId(string reference)
        {
            var name = reference?.Substring(reference.IndexOf('/') + 1);
            var field = name == null ? null : AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                .Select(a => a.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.Namespace != "Android")?.GetNestedType("Layout")?.GetField(name))
                .FirstOrDefault(f => f != null);
            return field == null ? 0 : (int)field.GetValue(null);
        }

        public IMvxRecyclerAdapter Adapter
        {
            get => GetAdapter() as IMvxRecyclerAdapter;
            set
            {
                var old = Adapter;
                if (value != null && old != null && value != old)
                {
                    value.ItemTemplateSelector = old.ItemTemplateSelector;
                    value.ItemClick ??= old.ItemClick;
                    value.ItemsSource ??= old.ItemsSource;
                }
                SetAdapter(value as ARecyclerView.Adapter);
            }
        }

        public IEnumerable ItemsSource
        {
            get => Adapter?.ItemsSource;
            set { if (Adapter != null) Adapter.ItemsSource = value; }
        }

        public ICommand ItemClick
        {
            get => Adapter?.ItemClick;
            set { if (Adapter != null) Adapter.ItemClick = value; }
        }

        public IMvxTemplateSelector ItemTemplateSelector
        {
            get => Adapter?.ItemTemplateSelector;
            set { if (Adapter != null) Adapter.ItemTemplateSelector = value; }
        }
    }

    public class MvxRecyclerAdapter : ARecyclerView.Adapter, IMvxRecyclerAdapter
    {
        private IEnumerable _itemsSource;
        private IDisposable _subscription;

        public MvxRecyclerAdapter(IMvxAndroidBindingContext bindingContext)
        {
            BindingContext = bindingContext;
        }

        public IMvxAndroidBindingContext BindingContext { get; }
        public ICommand ItemClick { get; set; }
        public IMvxTemplateSelector ItemTemplateSelector { get; set; } = new MvxDefaultTemplateSelector();

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _subscription?.Dispose();
                _itemsSource = value;
                // Any collection change, even a single insert, triggers a full
                // NotifyDataSetChanged here, whereas MvvmCross's adapter sends range notifications
                // (inserted, removed, moved, changed) so RecyclerView can animate them.
                _subscription = (value as INotifyCollectionChanged)?.WeakSubscribe((s, e) => NotifyDataSetChanged());
                NotifyDataSetChanged();
            }
        }

        public override int ItemCount => _itemsSource.Count();

        public object GetItem(int position) => _itemsSource.ElementAt(GetItemsSourcePosition(position));

        protected int GetItemsSourcePosition(int position) => position;

        public override int GetItemViewType(int position) => ItemTemplateSelector.GetItemViewType(GetItem(position));

        public override ARecyclerView.ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType)
        {
            var context = new MvxAndroidBindingContext(parent.Context, BindingContext?.LayoutInflaterHolder);
            return new MvxRecyclerViewHolder(InflateViewForHolder(parent, viewType, context), context);
        }

        protected View InflateViewForHolder(ViewGroup parent, int viewType, IMvxAndroidBindingContext bindingContext) =>
            bindingContext.BindingInflate(ItemTemplateSelector.GetItemLayoutId(viewType), parent, false);

        public override void OnBindViewHolder(ARecyclerView.ViewHolder holder, int position)
        {
            if (!(holder is MvxRecyclerViewHolder bound)) return;
            bound.DataContext = GetItem(position);
            bound.Click = ItemClick;
        }
    }

    // A click on the item view executes Click with the item (unless the app sets its own click listener).
    public class MvxRecyclerViewHolder : ARecyclerView.ViewHolder, IMvxAndroidBindingContextOwner, View.IOnClickListener
    {
        public MvxRecyclerViewHolder(View itemView, IMvxAndroidBindingContext context) : base(itemView)
        {
            BindingContext = context;
            itemView.SetOnClickListener(this);
        }

        public IMvxAndroidBindingContext BindingContext { get; set; }
        IMvxBindingContext IMvxBindingContextOwner.BindingContext => BindingContext;

        public object DataContext
        {
            get => BindingContext.DataContext;
            set => BindingContext.DataContext = value;
        }

        public ICommand Click { get; set; }

        void View.IOnClickListener.OnClick(View v)
        {
            if (Click != null && Click.CanExecute(DataContext)) Click.Execute(DataContext);
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Views
{
    // Groups are the items of ItemsSource, a group's children the items of the group; each is inflated from its
    // template with the group or child as data context.
    public class MvxExpandableListAdapter : BaseExpandableListAdapter
    {
        private readonly Context _context;
        private IEnumerable _itemsSource;
        private IDisposable _subscription;

        public MvxExpandableListAdapter(Context context, IMvxAndroidBindingContext bindingContext)
        {
            _context = context;
            BindingContext = bindingContext;
        }

        public IMvxAndroidBindingContext BindingContext { get; }
        public int ItemTemplateId { get; set; }
        public int GroupTemplateId { get; set; }

        public IEnumerable ItemsSource
        {
            get => _itemsSource;
            set
            {
                _subscription?.Dispose();
                _itemsSource = value;
                _subscription = (value as INotifyCollectionChanged)?.WeakSubscribe((s, e) => NotifyDataSetChanged());
                NotifyDataSetChanged();
            }
        }

        public override int GroupCount => _itemsSource.Count();

        public override int GetChildrenCount(int groupPosition) => (GetGroupViewModel(groupPosition) as IEnumerable).Count();

        public object GetGroupViewModel(int groupPosition) => _itemsSource.ElementAt(groupPosition);

        public virtual object GetRawItem(int groupPosition, int position) => (GetGroupViewModel(groupPosition) as IEnumerable).ElementAt(position);

        public override View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent) =>
            Inflate(GroupTemplateId, GetGroupViewModel(groupPosition), parent);

        /// <summary>
        /// convertView is ignored and a new bound view is inflated on every call, where MvvmCross's
        /// list adapters reuse the recycled view and only change its data context.
        /// </summary>
        public override View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent) =>
            Inflate(ItemTemplateId, GetRawItem(groupPosition, childPosition), parent);

        private View Inflate(int templateId, object item, ViewGroup parent) =>
            new MvxAndroidBindingContext(_context, BindingContext?.LayoutInflaterHolder, item).BindingInflate(templateId, parent, false);
    }
}

namespace MvvmCross.Plugin.Color.Platforms.Android
{
    public static class MvxColorExtensions
    {
        public static global::Android.Graphics.Color ToNativeColor(this MvvmCross.UI.MvxColor color) =>
            new global::Android.Graphics.Color((byte)color.R, (byte)color.G, (byte)color.B, (byte)color.A);
    }
}
