// Stand-in for the AndroidX libraries the app uses (AppCompat, Core, Fragment, ViewPager, RecyclerView, ConstraintLayout,
// SwipeRefreshLayout; not served here): plain views over the in-memory tree; fragments are attached through a
// FragmentManager that runs their lifecycle, RecyclerView and ViewPager build their children from their adapters.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views;

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        /// <summary>
        /// Returns a new Drawable that only carries the id, where AndroidX loads the drawable from
        /// resources.
        /// </summary>
        public static Drawable GetDrawable(Context context, int id) => new Drawable { ResourceId = id };
        public static int GetColor(Context context, int id) =>
            Android.Views.LayoutResources.Value("color", id) is string c ? Android.Graphics.Color.ParseColor(c) : 0;
    }
}

namespace AndroidX.Fragment.App
{
    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        protected Fragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public FragmentActivity Activity { get; internal set; }
        public Context Context => Activity;
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        /// <summary>
        /// Activity is never cleared on removal, so IsAdded stays true after a fragment is removed,
        /// unlike AndroidX.
        /// </summary>
        public bool IsAdded => Activity != null;
        public virtual bool UserVisibleHint { get; set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly FragmentActivity _activity;
        private readonly List<Fragment> _fragments = new List<Fragment>();
        internal FragmentManager(FragmentActivity activity) { _activity = activity; }
        public IList<Fragment> Fragments => _fragments.ToList();
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        internal void Add(int containerViewId, Fragment fragment)
        {
            // A missing container leaves the view unattached here, where AndroidX throws
            // IllegalArgumentException.
            var container = _activity.FindViewById<ViewGroup>(containerViewId);
            fragment.Activity = _activity;
            _fragments.Add(fragment);
            fragment.OnCreate(null);
            fragment.View = fragment.OnCreateView(_activity.LayoutInflater, container, null);
            if (fragment.View != null)
            {
                fragment.OnViewCreated(fragment.View, null);
                if (fragment.View.Parent == null) container?.AddView(fragment.View);
            }
            if (!_activity.Resumed) return;
            fragment.OnStart();
            fragment.OnResume();
        }

        internal void Remove(Fragment fragment)
        {
            if (!_fragments.Remove(fragment)) return;
            fragment.OnPause();
            fragment.OnDestroyView();
            (fragment.View?.Parent as ViewGroup)?.RemoveView(fragment.View);
            fragment.OnDestroy();
            fragment.View = null;
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager _manager;
        private readonly List<Action> _steps = new List<Action>();
        internal FragmentTransaction(FragmentManager manager) { _manager = manager; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) { _steps.Add(() => _manager.Add(containerViewId, fragment)); return this; }
        public FragmentTransaction Remove(Fragment fragment) { _steps.Add(() => _manager.Remove(fragment)); return this; }
        public FragmentTransaction Replace(int containerViewId, Fragment fragment)
        {
            _steps.Add(() =>
            {
                foreach (var old in _manager.Fragments.Where(f => (f.View?.Parent as View)?.Id == containerViewId)) _manager.Remove(old);
                _manager.Add(containerViewId, fragment);
            });
            return this;
        }
        /// <summary>
        /// Steps run at once and 0 is returned, where AndroidX schedules the commit and returns the
        /// back stack id or a negative number.
        /// </summary>
        public int Commit()
        {
            foreach (var step in _steps) step();
            return 0;
        }
    }

    public class FragmentActivity : Android.App.Activity
    {
        private FragmentManager _manager;
        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public FragmentManager SupportFragmentManager => _manager ??= new FragmentManager(this);
        internal bool Resumed { get; private set; }

        // The activity's resume and pause reach its fragments, as on Android.
        protected override void OnResume()
        {
            base.OnResume();
            Resumed = true;
            foreach (var fragment in _manager?.Fragments ?? new List<Fragment>()) { fragment.OnStart(); fragment.OnResume(); }
        }

        protected override void OnPause()
        {
            foreach (var fragment in _manager?.Fragments ?? new List<Fragment>()) fragment.OnPause();
            Resumed = false;
            base.OnPause();
        }
    }
}

namespace AndroidX.AppCompat.App
{
    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public View CustomView { get; private set; }
        public bool DisplayHomeAsUpEnabled { get; private set; }
        public bool DisplayShowCustomEnabled { get; private set; }
        public void SetDisplayHomeAsUpEnabled(bool showHomeAsUp) => DisplayHomeAsUpEnabled = showHomeAsUp;
        public void SetDisplayShowCustomEnabled(bool showCustom) => DisplayShowCustomEnabled = showCustom;
        public void SetCustomView(View view, LayoutParams layoutParams) { view.LayoutParameters = layoutParams; CustomView = view; }

        public new class LayoutParams : ViewGroup.MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
        }
    }

    public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity
    {
        public AppCompatActivity() { }
        protected AppCompatActivity(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public ActionBar SupportActionBar { get; } = new ActionBar();
    }
}

namespace AndroidX.ConstraintLayout.Widget
{
    public class ConstraintLayout : ViewGroup
    {
        public ConstraintLayout(Context context) : base(context) { }
        public ConstraintLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}

namespace AndroidX.SwipeRefreshLayout.Widget
{
    public class SwipeRefreshLayout : ViewGroup
    {
        public SwipeRefreshLayout(Context context) : base(context) { }
        public SwipeRefreshLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public bool Refreshing { get; set; }
        public event EventHandler Refresh;
        /// <summary>
        /// Not part of AndroidX: it lets the host simulate the pull gesture.
        /// </summary>
        public void PullToRefresh()
        {
            Refreshing = true;
            Refresh?.Invoke(this, EventArgs.Empty);
        }
    }
}

namespace AndroidX.ViewPager.Widget
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => null;
        public virtual void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object item) { }
        public virtual Java.Lang.ICharSequence GetPageTitleFormatted(int position) => null;
    }

    public class ViewPager : ViewGroup
    {
        private PagerAdapter _adapter;
        private int _currentItem;
        public ViewPager(Context context) : base(context) { }
        public ViewPager(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected ViewPager(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int OffscreenPageLimit { get; set; }
        public PagerAdapter Adapter { get => _adapter; set { _adapter = value; ShowPage(_currentItem); } }
        public int CurrentItem { get => _currentItem; set => ShowPage(value); }
        /// <summary>
        /// Both always report the touch as handled, unlike AndroidX.
        /// </summary>
        public virtual bool OnInterceptTouchEvent(MotionEvent e) => true;
        public virtual bool OnTouchEvent(MotionEvent e) => true;

        private void ShowPage(int position)
        {
            _currentItem = position;
            // Only the current page is instantiated and OffscreenPageLimit is ignored, where
            // AndroidX also builds the neighbouring pages.
            if (_adapter == null || position < 0 || position >= _adapter.Count) return;
            if (Id == -1) Id = GetHashCode();
            var item = _adapter.InstantiateItem(this, position);
            _adapter.SetPrimaryItem(this, position, item);
        }
    }
}

namespace AndroidX.RecyclerView.Widget
{
    public class RecyclerView : ViewGroup
    {
        private Adapter _adapter;
        private ItemAnimator _animator = new SimpleItemAnimator();
        // The attached swipe helper, through which the host swipes a row.
        public ItemTouchHelper TouchHelper { get; internal set; }
        public RecyclerView(Context context) : base(context) { }
        public RecyclerView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public RecyclerView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle) { }
        protected RecyclerView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public LayoutManager GetLayoutManager() => Layout;
        public LayoutManager Layout { get; private set; }
        public int ScrolledToPosition { get; private set; }
        public void SetLayoutManager(LayoutManager layout) => Layout = layout;
        /// <summary>
        /// Decorations are dropped here; AndroidX keeps them and draws them.
        /// </summary>
        public void AddItemDecoration(ItemDecoration decor) { }
        public ItemAnimator GetItemAnimator() => _animator;
        public void SetItemAnimator(ItemAnimator animator) => _animator = animator;
        public void ScrollToPosition(int position) => ScrolledToPosition = position;

        public virtual Adapter GetAdapter() => _adapter;
        public virtual void SetAdapter(Adapter adapter)
        {
            if (_adapter != null) _adapter.Changed -= Rebuild;
            _adapter = adapter;
            if (_adapter != null) _adapter.Changed += Rebuild;
            Rebuild();
        }

        /// <summary>
        /// Every item gets a new holder and is bound on each rebuild, where AndroidX binds only the
        /// visible rows and recycles holders.
        /// </summary>
        public void Rebuild()
        {
            RemoveAllViews();
            if (_adapter == null) return;
            for (var i = 0; i < _adapter.ItemCount; i++)
            {
                var holder = _adapter.OnCreateViewHolder(this, _adapter.GetItemViewType(i));
                holder.AdapterPosition = i;
                _adapter.OnBindViewHolder(holder, i);
                AddView(holder.ItemView);
            }
        }

        public abstract class Adapter : Java.Lang.Object
        {
            internal event Action Changed;
            public abstract int ItemCount { get; }
            public abstract ViewHolder OnCreateViewHolder(ViewGroup parent, int viewType);
            public abstract void OnBindViewHolder(ViewHolder holder, int position);
            public virtual int GetItemViewType(int position) => 0;
            public void NotifyDataSetChanged() => Changed?.Invoke();
            /// <summary>
            /// Every item notification rebuilds the whole list in this stub.
            /// </summary>
            public void NotifyItemChanged(int position) => Changed?.Invoke();
            public void NotifyItemInserted(int position) => Changed?.Invoke();
            public void NotifyItemRemoved(int position) => Changed?.Invoke();
            public void NotifyItemRangeChanged(int positionStart, int itemCount) => Changed?.Invoke();
        }

        public abstract class ViewHolder : Java.Lang.Object
        {
            protected ViewHolder(View itemView) { ItemView = itemView; }
            public View ItemView { get; }
            public int AdapterPosition { get; internal set; }
        }

        public abstract class LayoutManager : Java.Lang.Object { }
        public abstract class ItemDecoration : Java.Lang.Object { }
        public abstract class ItemAnimator : Java.Lang.Object { }
    }

    /// <summary>
    /// Abstract in AndroidX; here it is a plain class and serves as the default animator.
    /// </summary>
    public class SimpleItemAnimator : RecyclerView.ItemAnimator
    {
        public bool SupportsChangeAnimations { get; set; } = true;
    }

    public class LinearLayoutManager : RecyclerView.LayoutManager
    {
        public const int Vertical = 1;
        public const int Horizontal = 0;
        public LinearLayoutManager(Context context) { }
        /// <summary>
        /// reverseLayout is ignored here.
        /// </summary>
        public LinearLayoutManager(Context context, int orientation, bool reverseLayout) { Orientation = orientation; }
        public int Orientation { get; } = Vertical;
    }

    public class GridLayoutManager : LinearLayoutManager
    {
        public GridLayoutManager(Context context, int spanCount) : base(context) { SpanCount = spanCount; }
        public int SpanCount { get; }
    }

    // Swipes reach the callback through Swipe (the host's gesture).
    public class ItemTouchHelper : RecyclerView.ItemDecoration
    {
        public const int Left = 4, Right = 8;
        private readonly Callback _callback;
        private RecyclerView _recyclerView;
        public ItemTouchHelper(Callback callback) { _callback = callback; }
        public void AttachToRecyclerView(RecyclerView recyclerView) => (_recyclerView = recyclerView).TouchHelper = this;
        /// <summary>
        /// Not part of AndroidX: it binds a fresh holder for the row and calls OnSwiped directly,
        /// with no gesture or animation.
        /// </summary>
        public void Swipe(int position, int direction)
        {
            var adapter = _recyclerView?.GetAdapter();
            if (adapter == null || position < 0 || position >= adapter.ItemCount) return;
            var holder = adapter.OnCreateViewHolder(_recyclerView, adapter.GetItemViewType(position));
            holder.AdapterPosition = position;
            adapter.OnBindViewHolder(holder, position);
            _callback.OnSwiped(holder, direction);
        }

        public abstract class Callback : Java.Lang.Object
        {
            public abstract void OnSwiped(RecyclerView.ViewHolder viewHolder, int direction);
        }
    }

    public class DividerItemDecoration : RecyclerView.ItemDecoration
    {
        public const int Vertical = 1;
        public const int Horizontal = 0;
        public DividerItemDecoration(Context context, int orientation) { }
    }
}
