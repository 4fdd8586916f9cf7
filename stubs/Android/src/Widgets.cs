// Stand-in for Android.Widget (Mono.Android is not served here): widgets keep what is set on them so it can be read back;
// toasts are written to HostLog.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public enum Orientation { Horizontal = 0, Vertical = 1 }
    public enum ToastLength { Short = 0, Long = 1 }

    public class TextView : View
    {
        private Java.Lang.ICharSequence _formatted;
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public TextView(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected TextView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public string Text { get => _formatted?.ToString() ?? ""; set => _formatted = new Java.Lang.String(value ?? ""); }
        public Java.Lang.ICharSequence TextFormatted { get => _formatted; set => _formatted = value; }
        public string Hint { get; set; }
        public Color CurrentTextColor { get; private set; }
        public InputTypes InputType { get; set; }
        public GravityFlags Gravity { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public PaintFlags PaintFlags { get; set; }
        public Typeface Typeface { get; private set; }
        public TypefaceStyle TypefaceStyle { get; private set; }
        public float TextSize { get; set; }
        /// <summary>
        /// Nothing in this stub raises TextChanged, whereas Android raises it whenever the text
        /// changes.
        /// </summary>
        public event EventHandler<TextChangedEventArgs> TextChanged;

        public void SetTextColor(Color color) => CurrentTextColor = color;
        /// <summary>
        /// Android's SetWidth fixes the TextView's own minimum and maximum width and leaves
        /// LayoutParameters alone; this stub instead writes the width into LayoutParameters,
        /// creating wrap-content ones when none are set.
        /// </summary>
        public void SetWidth(int pixels) => (LayoutParameters ??= new ViewGroup.LayoutParams(pixels, ViewGroup.LayoutParams.WrapContent)).Width = pixels;
        public void SetTypeface(Typeface typeface, TypefaceStyle style) { Typeface = typeface; TypefaceStyle = style; }
        /// <summary>
        /// The BufferType is ignored here, while Android uses it to store the text as plain,
        /// spannable or editable.
        /// </summary>
        public void SetText(string text, BufferType type) => Text = text;
    }

    public enum BufferType { Normal = 0, Spannable = 1 }

    public class TextChangedEventArgs : EventArgs
    {
        public TextChangedEventArgs(Java.Lang.ICharSequence text) { Text = text; }
        public Java.Lang.ICharSequence Text { get; }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected Button(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int ImageResourceId { get; private set; }
        public Bitmap ImageBitmap { get; private set; }
        public Color? Tint { get; private set; }
        public void SetImageResource(int resId) => ImageResourceId = resId;
        public void SetImageBitmap(Bitmap bitmap) => ImageBitmap = bitmap;
        public void SetColorFilter(Color color) => Tint = color;
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public LinearLayout(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected LinearLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Orientation Orientation { get; set; }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(int width, int height) : base(width, height) { }
            public GravityFlags Gravity { get; set; }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
        protected FrameLayout(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { }
        public ProgressBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes) { }
        protected ProgressBar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public int Progress { get; set; }
        public Drawable ProgressDrawable { get; private set; }
        public void SetProgressDrawableTiled(Drawable drawable) => ProgressDrawable = drawable;
    }

    public class TimePicker : FrameLayout
    {
        public TimePicker(Context context) : base(context) { }
        public TimePicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public int Hour { get; set; } = DateTime.Now.Hour;
        public int Minute { get; set; } = DateTime.Now.Minute;
        public bool Is24HourView { get; private set; }
        public void SetIs24HourView(bool is24HourView) => Is24HourView = is24HourView;
    }

    public class PopupWindow : Java.Lang.Object
    {
        private View.IOnTouchListener _touchInterceptor;
        public PopupWindow(Context context) { }
        public View ContentView { get; set; }
        public bool Touchable { get; set; }
        public bool Focusable { get; set; }
        public bool OutsideTouchable { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float Elevation { get; set; }
        public Drawable Background { get; private set; }
        public bool IsShowing { get; private set; }
        /// <summary>
        /// The interceptor is only stored and never called here; Android passes it the touch events
        /// sent to the popup's window.
        /// </summary>
        public void SetTouchInterceptor(View.IOnTouchListener listener) => _touchInterceptor = listener;
        public void SetBackgroundDrawable(Drawable background) => Background = background;
        /// <summary>
        /// Android places the popup on screen at the given gravity and offsets; this stub ignores
        /// parent, gravity, x and y, only marking it showing and logging the visible text of its
        /// content.
        /// </summary>
        public void ShowAtLocation(View parent, GravityFlags gravity, int x, int y)
        {
            IsShowing = true;
            Android.HostLog.Write("popup", (ContentView as ViewGroup)?.Describe() ?? "");
        }
        public void Dismiss() => IsShowing = false;
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object
    {
        internal event Action Changed;
        public abstract int GroupCount { get; }
        public abstract int GetChildrenCount(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public virtual void OnGroupCollapsed(int groupPosition) { }
        public virtual void OnGroupExpanded(int groupPosition) { }
        public virtual void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public class ExpandableListView : ViewGroup
    {
        private readonly HashSet<int> _expanded = new HashSet<int>();
        private BaseExpandableListAdapter _adapter;
        private bool _building;
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        public void SetAdapter(BaseExpandableListAdapter adapter)
        {
            if (_adapter != null) _adapter.Changed -= Build;
            _adapter = adapter;
            _adapter.Changed += Build;
            Build();
        }

        public bool ExpandGroup(int groupPosition) => Toggle(groupPosition, true);
        public bool CollapseGroup(int groupPosition) => Toggle(groupPosition, false);
        public bool IsGroupExpanded(int groupPosition) => _expanded.Contains(groupPosition);

        private bool Toggle(int group, bool expand)
        {
            if (!(expand ? _expanded.Add(group) : _expanded.Remove(group))) return false;
            if (expand) _adapter?.OnGroupExpanded(group); else _adapter?.OnGroupCollapsed(group);
            Build();
            return true;
        }

        private void Build()
        {
            if (_building || _adapter == null) return;
            _building = true;
            try
            {
                RemoveAllViews();
                for (var g = 0; g < _adapter.GroupCount; g++)
                {
                    // Every row is built at once as a plain child and convertView is always null,
                    // whereas Android creates rows as they come into view and may pass a recycled
                    // view to reuse.
                    AddIfAny(_adapter.GetGroupView(g, _expanded.Contains(g), null, this));
                    if (!_expanded.Contains(g)) continue;
                    var count = _adapter.GetChildrenCount(g);
                    for (var c = 0; c < count; c++) AddIfAny(_adapter.GetChildView(g, c, c == count - 1, null, this));
                }
            }
            finally { _building = false; }
        }

        private void AddIfAny(View view)
        {
            if (view != null) AddView(view);
        }
    }

    public class Toast : Java.Lang.Object
    {
        private readonly string _text;
        private Toast(string text) { _text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        /// <summary>
        /// Android shows the text on screen for the chosen duration; this stub ignores context and
        /// duration and only writes the text to HostLog.
        /// </summary>
        public void Show() => Android.HostLog.Write("toast", _text);
    }
}

namespace Android
{
    public static class HostLog
    {
        public static readonly List<string> Entries = new List<string>();
        public static event Action<string, string> Written;

        public static void Write(string kind, string text)
        {
            lock (Entries) Entries.Add($"{kind}: {text}");
            Written?.Invoke(kind, text);
        }

        public static string Describe(this View view)
        {
            var lines = new List<string>();
            Collect(view, lines);
            return string.Join(" | ", lines);
        }

        private static void Collect(View view, List<string> lines)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            if (view is Android.Widget.TextView text && !string.IsNullOrWhiteSpace(text.Text)) lines.Add(text.Text);
            if (view is ViewGroup group)
                for (var i = 0; i < group.ChildCount; i++) Collect(group.GetChildAt(i), lines);
        }
    }
}
