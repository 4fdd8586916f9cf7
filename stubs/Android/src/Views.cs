// Stand-in for Android.Views (Mono.Android is not served here): an in-memory view tree that LayoutInflater builds
// from the app's layout XML files (see LayoutResources), walked by FindViewById.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4 }
    [Flags] public enum GravityFlags { NoGravity = 0, Left = 3, Right = 5, Top = 48, Bottom = 80, CenterVertical = 16, CenterHorizontal = 1, Center = 17 }
    [Flags] public enum WindowManagerFlags { DrawsSystemBarBackgrounds = int.MinValue, KeepScreenOn = 128 }

    public interface IViewParent { }

    public class MotionEvent : Java.Lang.Object { }

    public class WindowManagerLayoutParams : ViewGroup.LayoutParams
    {
        public WindowManagerLayoutParams() : base(MatchParent, MatchParent) { }
    }

    public class Window : Java.Lang.Object
    {
        /// <summary>
        /// DecorView is this same content frame, while Android's decor view is an ancestor of the
        /// content view.
        /// </summary>
        public Window(Context context) { Content = new Android.Widget.FrameLayout(context) { Id = Android.Resource.Id.Content }; }
        public ViewGroup Content { get; }
        public View DecorView => Content;
        public WindowManagerFlags Flags { get; private set; }
        public void AddFlags(WindowManagerFlags flags) => Flags |= flags;
    }

    public class View : Java.Lang.Object
    {
        private ViewStates _visibility;
        private IOnClickListener _clickListener;

        public View(Context context) { Context = context; }
        public View(Context context, Android.Util.IAttributeSet attrs) : this(context) { }
        public View(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : this(context) { }
        public View(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : this(context) { }
        protected View(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Context Context { get; internal set; }
        public Android.Content.Res.Resources Resources => Context?.Resources ?? Android.Content.Res.Resources.System;
        public int Id { get; set; } = -1;
        public Java.Lang.Object Tag { get; set; }
        public virtual ViewStates Visibility { get => _visibility; set => _visibility = value; }
        public IViewParent Parent { get; internal set; }
        public ViewGroup.LayoutParams LayoutParameters { get; set; }
        public Drawable Background { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Selected { get; set; }
        public bool Activated { get; set; }
        public bool Clickable { get; set; }
        public bool Focusable { get; set; }
        public float Alpha { get; set; } = 1f;
        public float Elevation { get; set; }
        /// <summary>
        /// Sizes come only from positive layout parameters, so MatchParent, WrapContent or no
        /// parameters give 0. Android reports the size from the last layout pass.
        /// </summary>
        public int Width => LayoutParameters?.Width > 0 ? LayoutParameters.Width : 0;
        public int Height => LayoutParameters?.Height > 0 ? LayoutParameters.Height : 0;
        public int MeasuredWidth => Width;
        public int MeasuredHeight => Height;
        public Android.OS.IBinder WindowToken => null;

        public event EventHandler Click;

        public void SetOnClickListener(IOnClickListener listener) => _clickListener = listener;

        /// <summary>
        /// Click and the listener are kept apart and both run. In Xamarin.Android the Click event
        /// is carried by the same listener that SetOnClickListener replaces.
        /// </summary>
        public bool PerformClick()
        {
            if (!Enabled || Click == null && _clickListener == null) return false;
            Click?.Invoke(this, EventArgs.Empty);
            _clickListener?.OnClick(this);
            return true;
        }

        public void SetBackgroundColor(Color color) => Background = new ColorDrawable(color);
        public void SetBackgroundResource(int resId) => Background = new Drawable { ResourceId = resId };
        public void SetBackgroundDrawable(Drawable drawable) => Background = drawable;

        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;
        public View FindViewById(int id) => Find(v => v.Id == id);
        public View FindViewWithTag(Java.Lang.Object tag) => Find(v => v.Tag != null && v.Tag.Equals(tag));

        internal virtual View Find(Func<View, bool> match) => match(this) ? this : null;

        public static View Inflate(Context context, int resource, ViewGroup root) => LayoutInflater.FromContext(context).Inflate(resource, root);

        /// <summary>
        /// Layout, drawing and animation calls do nothing, and GetLocationOnScreen always reports
        /// 0, 0.
        /// </summary>
        public void Measure(int widthMeasureSpec, int heightMeasureSpec) { }
        public void GetLocationOnScreen(int[] location) { location[0] = 0; location[1] = 0; }
        public void RequestLayout() { }
        public void Invalidate() { }
        public void StartAnimation(Animations.Animation animation) { }
        public void BringToFront() { }
        public bool RequestFocus() => Focusable;
        protected virtual void OnDraw(Canvas canvas) { }
        // Windows are not modelled here, so no view is ever attached to or detached from one.
        protected virtual void OnAttachedToWindow() { }
        protected virtual void OnDetachedFromWindow() { }

        public interface IOnClickListener { void OnClick(View v); }
        public interface IOnTouchListener { bool OnTouch(View v, MotionEvent e); }
    }

    public class ViewGroup : View, IViewParent
    {
        private readonly List<View> _children = new List<View>();

        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ViewGroup(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ViewGroup(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public int ChildCount => _children.Count;
        public View GetChildAt(int index) => index >= 0 && index < _children.Count ? _children[index] : null;

        /// <summary>
        /// A child that already has a parent is moved here silently, where Android throws
        /// IllegalStateException.
        /// </summary>
        public virtual void AddView(View child)
        {
            (child.Parent as ViewGroup)?.RemoveView(child);
            child.Parent = this;
            _children.Add(child);
        }

        public void AddView(View child, LayoutParams layoutParams)
        {
            child.LayoutParameters = layoutParams;
            AddView(child);
        }

        public virtual void RemoveView(View child)
        {
            if (_children.Remove(child)) child.Parent = null;
        }

        public virtual void RemoveAllViews()
        {
            foreach (var child in _children) child.Parent = null;
            _children.Clear();
        }

        internal override View Find(Func<View, bool> match) =>
            match(this) ? this : _children.Select(c => c.Find(match)).FirstOrDefault(v => v != null);

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1;
            public const int WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height) { }
            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }
            public void SetMargins(int left, int top, int right, int bottom) { LeftMargin = left; TopMargin = top; RightMargin = right; BottomMargin = bottom; }
        }
    }

    public interface IMenuItem
    {
        int ItemId { get; }
        string TitleFormatted { get; }
        bool IsVisible { get; }
        IMenuItem SetVisible(bool visible);
    }

    public interface IMenu
    {
        IMenuItem FindItem(int id);
        IMenuItem Add(int groupId, int itemId, int order, string title);
        IList<IMenuItem> Items { get; }
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        public IList<IMenuItem> Items { get; } = new List<IMenuItem>();
        public IMenuItem FindItem(int id) => Items.FirstOrDefault(i => i.ItemId == id);
        /// <summary>
        /// groupId and order are ignored, so items stay in insertion order rather than being sorted
        /// by order as in Android.
        /// </summary>
        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, title);
            Items.Add(item);
            return item;
        }

        private sealed class MenuItem : Java.Lang.Object, IMenuItem
        {
            public MenuItem(int id, string title) { ItemId = id; TitleFormatted = title; }
            public int ItemId { get; }
            public string TitleFormatted { get; }
            public bool IsVisible { get; private set; } = true;
            public IMenuItem SetVisible(bool visible) { IsVisible = visible; return this; }
        }
    }

    public class MenuInflater : Java.Lang.Object
    {
        public void Inflate(int menuRes, IMenu menu)
        {
            var root = LayoutResources.Load("Menu", menuRes);
            // Every item element in the file is added flat to menu, including those inside a
            // submenu, and only id, title and visible are read.
            foreach (var item in root?.Descendants().Where(e => e.Name.LocalName == "item") ?? Enumerable.Empty<System.Xml.Linq.XElement>())
            {
                var attrs = new XmlAttributeSet(item);
                var added = menu.Add(0, LayoutResources.IdOf(attrs.Get("id")), 0, LayoutResources.Text(attrs.Get("title")));
                if (attrs.Get("visible") == "false") added.SetVisible(false);
            }
        }
    }
}

namespace Android.Views.InputMethods
{
    public enum ShowFlags { Implicit = 1, Forced = 2 }
    public enum HideSoftInputFlags { None = 0, ImplicitOnly = 1, NotAlways = 2 }

    public class InputMethodManager : Java.Lang.Object
    {
        public bool IsSoftInputShown { get; private set; }
        /// <summary>
        /// The keyboard is only this flag, kept per instance: toggling flips it whatever the flags,
        /// and hiding clears it for any token.
        /// </summary>
        public void ToggleSoftInput(ShowFlags showFlags, HideSoftInputFlags hideFlags) => IsSoftInputShown = !IsSoftInputShown;
        public bool HideSoftInputFromWindow(Android.OS.IBinder windowToken, HideSoftInputFlags flags)
        {
            var wasShown = IsSoftInputShown;
            IsSoftInputShown = false;
            return wasShown;
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
    }

    public class AlphaAnimation : Animation
    {
        public AlphaAnimation(float fromAlpha, float toAlpha) { FromAlpha = fromAlpha; ToAlpha = toAlpha; }
        public float FromAlpha { get; }
        public float ToAlpha { get; }
    }
}
