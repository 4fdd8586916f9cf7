// Stand-in for MvvmCross Android binding (MvvmCross.Platforms.Android.Binding.*, not served here): a binding context
// that inflates layouts and binds the MvxBind/MvxLang attributes of the inflated views ("Target Path, Converter=Name,
// ConverterParameter=value; ..."); the bindings take their first value once the inflated tree is complete.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Util;
using Android.Views;
using MvvmCross.Binding;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Binding.Parse.Binding;
using MvvmCross.Binding.Parse.Binding.Lang;
using MvvmCross.Droid.Support.V4;

namespace MvvmCross.Platforms.Android.Binding.BindingContext
{
    public interface IMvxLayoutInflaterHolder
    {
        LayoutInflater LayoutInflater { get; }
    }

    public interface IMvxAndroidBindingContext : IMvxBindingContext
    {
        IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }
        View BindingInflate(int resourceId, ViewGroup viewGroup);
        View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot);
    }

    public interface IMvxAndroidBindingContextOwner : IMvxBindingContextOwner
    {
        new IMvxAndroidBindingContext BindingContext { get; set; }
    }

    internal sealed class MvxSimpleLayoutInflaterHolder : IMvxLayoutInflaterHolder
    {
        public MvxSimpleLayoutInflaterHolder(LayoutInflater inflater) { LayoutInflater = inflater; }
        public LayoutInflater LayoutInflater { get; }
    }

    public class MvxAndroidBindingContext : MvxBindingContext, IMvxAndroidBindingContext
    {
        [System.ThreadStatic] private static MvxAndroidBindingContext _inflating;
        [System.ThreadStatic] private static List<MvxBinding> _pending;
        private readonly Context _context;

        static MvxAndroidBindingContext()
        {
            LayoutInflater.ViewInflated += OnViewInflated;
        }

        public MvxAndroidBindingContext(Context context, IMvxLayoutInflaterHolder layoutInflaterHolder, object source = null) : base(source)
        {
            _context = context;
            LayoutInflaterHolder = layoutInflaterHolder;
        }

        // The context whose layout is being inflated on this thread (views created by the inflater pick it up).
        internal static MvxAndroidBindingContext Current => _inflating;

        public IMvxLayoutInflaterHolder LayoutInflaterHolder { get; }

        public View BindingInflate(int resourceId, ViewGroup viewGroup) => BindingInflate(resourceId, viewGroup, viewGroup != null);

        public View BindingInflate(int resourceId, ViewGroup viewGroup, bool attachToRoot)
        {
            var (outer, outerPending) = (_inflating, _pending);
            var created = _pending = new List<MvxBinding>();
            _inflating = this;
            View view;
            try
            {
                view = (LayoutInflaterHolder?.LayoutInflater ?? LayoutInflater.FromContext(_context)).Inflate(resourceId, viewGroup, attachToRoot);
            }
            finally
            {
                _inflating = outer;
                _pending = outerPending;
            }
            foreach (var binding in created) Add(binding);
            return view;
        }

        private static void OnViewInflated(View view, IAttributeSet attrs)
        {
            if (_inflating == null || !(attrs is XmlAttributeSet xml)) return;
            foreach (var (target, source) in Clauses(xml.Get("MvxBind")))
                if (new MvxBindingParser().TryParseBindingDescription(source, out var description))
                    _pending.Add(Create(view, target, description));
            var lang = Clauses(xml.Get("MvxLang")).ToList();
            if (lang.Count == 0 || !Mvx.IoCProvider.CanResolve(typeof(IMvxLanguageBindingParser))) return;
            var parser = Mvx.IoCProvider.Resolve<IMvxLanguageBindingParser>();
            foreach (var (target, source) in lang)
                if (parser.TryParseBindingDescription(source, out var description))
                    _pending.Add(Create(view, target, description));
        }

        private static IEnumerable<(string Target, string Source)> Clauses(string text) =>
            (text ?? "").Split(';').Select(c => c.Trim()).Where(c => c.Length > 0).Select(c =>
            {
                var space = c.IndexOfAny(new[] { ' ', '\t', '\r', '\n' });
                return space < 0 ? (c, "") : (c.Substring(0, space), c.Substring(space + 1));
            });

        private static MvxBinding Create(View view, string target, MvxSerializableBindingDescription description) =>
            new MvxBinding(view, target)
            {
                Path = MvxBinding.StepsOf(description.Path),
                Converter = description.Converter == null ? null : () => MvxBinding.FindConverter(description.Converter),
                ConverterParameter = description.ConverterParameter,
                Mode = description.Mode,
                CommandParameter = description.CommandParameter,
            };
    }

    public static class MvxAndroidBindingContextOwnerExtensions
    {
        public static View BindingInflate(this IMvxAndroidBindingContextOwner owner, int resourceId, ViewGroup viewGroup) =>
            owner.BindingContext.BindingInflate(resourceId, viewGroup);

        public static void EnsureBindingContextIsSet(this MvxFragment fragment, LayoutInflater inflater)
        {
            // An existing binding context is kept as it is in this stub, so its inflater is not
            // replaced with the one passed in; MvvmCross instead gives an existing Android binding
            // context a new layout inflater holder built from that inflater.
            fragment.BindingContext ??= new MvxAndroidBindingContext(fragment.Activity, new MvxSimpleLayoutInflaterHolder(inflater), fragment.ViewModel);
        }
    }
}

namespace MvvmCross.Platforms.Android.Binding.Target
{
    using System;
    using MvvmCross.Binding.Bindings.Target;

    public abstract class MvxAndroidTargetBinding<TTarget, TValue> : IMvxTargetBinding where TTarget : class
    {
        protected MvxAndroidTargetBinding(TTarget target)
        {
            Target = target;
        }

        /// <summary>
        /// In this stub the target is held by a strong reference, and SetValue passes it to
        /// SetValueImpl even when it is null. MvvmCross keeps a weak reference to the target and
        /// skips the set once the target is gone.
        /// </summary>
        protected TTarget Target { get; }

        public Type TargetType => typeof(TValue);

        public void SetValue(object value) => SetValueImpl(Target, (TValue)MvxBinding.Coerce(value, typeof(TValue)));

        protected abstract void SetValueImpl(TTarget target, TValue value);
    }
}
