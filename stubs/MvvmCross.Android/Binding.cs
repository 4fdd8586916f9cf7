// Stand-in for MvvmCross binding (MvvmCross.Binding.*, not served here): binding contexts, fluent binding sets, the
// MvxBind/MvxLang layout attributes and target bindings. Bindings are one-way: the source path is read from the data
// context (re-read on PropertyChanged/CollectionChanged along the path), passed through the converter and set on the
// target through a registered target binding, a settable property or a SetX method; an event target (e.g. Click)
// executes the bound command.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Input;
using MvvmCross.Binding.Bindings.Target;
using MvvmCross.Binding.Bindings.Target.Construction;
using MvvmCross.Binding.Parse.Binding;
using MvvmCross.Binding.Parse.Binding.Lang;
using MvvmCross.Converters;
using MvvmCross.WeakSubscription;

namespace MvvmCross.Binding
{
    /// <summary>
    /// Only three modes exist here and every binding reads from the source only; MvvmCross also
    /// offers TwoWay and OneWayToSource, which write target changes back to the view model.
    /// </summary>
    public enum MvxBindingMode { Default, OneWay, OneTime }

    internal sealed class MvxBinding
    {
        internal static bool Log = true;
        private readonly object _target;
        private readonly List<IDisposable> _watches = new List<IDisposable>();
        private IMvxTargetBinding _targetBinding;
        private IMvxValueConverter _converter;
        private object _source;

        public MvxBinding(object target, string targetName)
        {
            _target = target;
            TargetName = targetName;
        }

        public string TargetName { get; set; }
        public List<(string Name, object[] Args)> Path { get; set; } = new List<(string, object[])>();
        public Func<IMvxValueConverter> Converter { get; set; }
        public object ConverterParameter { get; set; }
        public MvxBindingMode Mode { get; set; }
        public object CommandParameter { get; set; }

        internal static void Warn(string message)
        {
            if (Log) Console.Error.WriteLine("MvxBind: " + message);
        }

        public void Attach(object source)
        {
            _source = source;
            Refresh();
        }

        public void Detach() => OnMainThread(() =>
        {
            _source = null;
            Unwatch();
        });

        // A binding updates its target on the main thread, as MvvmCross's do: one update at a time, whichever thread
        // raised the change.
        private static void OnMainThread(Action action) => Mvx.IoCProvider.Resolve<MvvmCross.Base.IMvxMainThreadDispatcher>().RequestMainThreadAction(action, false);

        private void Unwatch()
        {
            foreach (var watch in _watches) watch.Dispose();
            _watches.Clear();
        }

        private void Refresh() => OnMainThread(() =>
        {
            Unwatch();
            if (_source == null) return;
            var current = _source;
            foreach (var step in Path)
            {
                if (current == null) break;
                if (Mode != MvxBindingMode.OneTime) Watch(current, step);
                current = Read(current, step);
            }
            Push(current);
        });

        private void Watch(object owner, (string Name, object[] Args) step)
        {
            if (step.Name != null && owner is INotifyPropertyChanged npc)
                _watches.Add(npc.WeakSubscribe((s, e) => { if (string.IsNullOrEmpty(e.PropertyName) || e.PropertyName == step.Name) Refresh(); }));
            if (step.Args != null && owner is INotifyCollectionChanged ncc)
                _watches.Add(ncc.WeakSubscribe((s, e) => Refresh()));
        }

        private static object Read(object owner, (string Name, object[] Args) step)
        {
            try
            {
                if (step.Args == null)
                {
                    var property = owner.GetType().GetProperties().FirstOrDefault(p => p.Name == step.Name && p.GetIndexParameters().Length == 0);
                    if (property != null) return property.GetValue(owner);
                    var field = owner.GetType().GetField(step.Name);
                    if (field != null) return field.GetValue(owner);
                    Warn($"no property {step.Name} on {owner.GetType().Name}");
                    return null;
                }
                if (owner is IList list && step.Args.Length == 1 && step.Args[0] is int index)
                    return index >= 0 && index < list.Count ? list[index] : null;
                var indexer = owner.GetType().GetProperties().FirstOrDefault(p => p.GetIndexParameters().Length == step.Args.Length);
                return indexer?.GetValue(owner, step.Args);
            }
            catch (Exception e)
            {
                Warn($"reading {step.Name ?? "[]"} on {owner.GetType().Name} failed: {(e as TargetInvocationException)?.InnerException?.Message ?? e.Message}");
                return null;
            }
        }

        private void Push(object value)
        {
            _targetBinding ??= CreateTargetBinding();
            if (_targetBinding == null) return;
            try
            {
                _converter ??= Converter?.Invoke();
                if (_converter != null)
                    value = _converter.Convert(value, _targetBinding.TargetType, ConverterParameter, CultureInfo.CurrentUICulture);
                if (value == MvxBindingConstant.DoNothing) return;
                _targetBinding.SetValue(value);
            }
            catch (Exception e)
            {
                Warn($"setting {TargetName} on {_target.GetType().Name} failed: {(e as TargetInvocationException)?.InnerException ?? e}");
            }
        }

        private IMvxTargetBinding CreateTargetBinding()
        {
            var registry = Mvx.IoCProvider.CanResolve(typeof(IMvxTargetBindingFactoryRegistry))
                ? Mvx.IoCProvider.Resolve<IMvxTargetBindingFactoryRegistry>() as MvxTargetBindingFactoryRegistry
                : null;
            var custom = registry?.Create(_target, TargetName);
            if (custom != null) return custom;
            var type = _target.GetType();
            var property = type.GetProperties().FirstOrDefault(p => p.Name == TargetName && p.CanWrite && p.GetIndexParameters().Length == 0);
            var setter = property == null ? type.GetMethods().FirstOrDefault(m => m.Name == "Set" + TargetName && m.GetParameters().Length == 1) : null;
            var ev = property == null && setter == null ? type.GetEvent(TargetName) : null;
            if (property == null && setter == null && ev == null)
            {
                Warn($"no target {TargetName} on {type.Name}");
                return null;
            }
            return new MemberTargetBinding(this, _target, property, setter, ev);
        }

        // Parses vm => vm.A[i].B into steps; indexer arguments are evaluated now, as the binding is described.
        public static List<(string, object[])> StepsOf(LambdaExpression lambda)
        {
            var steps = new List<(string, object[])>();
            var e = lambda.Body;
            while (!(e is ParameterExpression))
            {
                switch (e)
                {
                    case UnaryExpression u when u.NodeType == ExpressionType.Convert || u.NodeType == ExpressionType.ConvertChecked:
                        e = u.Operand;
                        break;
                    case MemberExpression m:
                        steps.Insert(0, (m.Member.Name, null));
                        e = m.Expression;
                        break;
                    case MethodCallExpression c when c.Method.Name == "get_Item":
                        steps.Insert(0, (null, c.Arguments.Select(Evaluate).ToArray()));
                        e = c.Object;
                        break;
                    case BinaryExpression b when b.NodeType == ExpressionType.ArrayIndex:
                        steps.Insert(0, (null, new[] { Evaluate(b.Right) }));
                        e = b.Left;
                        break;
                    default:
                        throw new ArgumentException($"Binding expression not supported: {lambda}");
                }
            }
            return steps;
        }

        private static object Evaluate(Expression e) =>
            e is ConstantExpression c ? c.Value : Expression.Lambda<Func<object>>(Expression.Convert(e, typeof(object))).Compile()();

        // Parses "A.B[2].C"; "" and "." mean the source itself.
        public static List<(string, object[])> StepsOf(string path)
        {
            var steps = new List<(string, object[])>();
            if (string.IsNullOrWhiteSpace(path) || path.Trim() == ".") return steps;
            foreach (var part in path.Trim().Split('.'))
            {
                var bracket = part.IndexOf('[');
                var name = (bracket < 0 ? part : part.Substring(0, bracket)).Trim();
                if (name.Length > 0) steps.Add((name, null));
                foreach (var arg in bracket < 0 ? new string[0] : part.Substring(bracket + 1).TrimEnd(']').Split(new[] { "][" }, StringSplitOptions.None))
                    steps.Add((null, new object[] { int.TryParse(arg, out var n) ? n : (object)arg.Trim('\'', '"') }));
            }
            return steps;
        }

        internal static IMvxValueConverter FindConverter(string name)
        {
            var registry = Mvx.IoCProvider.Resolve<IMvxValueConverterRegistry>();
            var found = registry.Find(name);
            if (found == null && name != null && name.EndsWith("Converter")) found = registry.Find(name.Substring(0, name.Length - "Converter".Length));
            return found;
        }

        internal static object Coerce(object value, Type type)
        {
            var t = Nullable.GetUnderlyingType(type) ?? type;
            if (value == null) return t.IsValueType && t == type ? Activator.CreateInstance(t) : null;
            if (t.IsInstanceOfType(value)) return value;
            if (t == typeof(string)) return value.ToString();
            if (value is string s && t.IsAssignableFrom(typeof(Java.Lang.String))) return new Java.Lang.String(s);
            var op = t.GetMethods(BindingFlags.Public | BindingFlags.Static).Concat(value.GetType().GetMethods(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(m => (m.Name == "op_Implicit" || m.Name == "op_Explicit") && m.ReturnType == t && m.GetParameters()[0].ParameterType.IsInstanceOfType(value));
            if (op != null) return op.Invoke(null, new[] { value });
            if (t.IsEnum) return value is string name ? Enum.Parse(t, name, true) : Enum.ToObject(t, value);
            return System.Convert.ChangeType(value, t, CultureInfo.InvariantCulture);
        }

        private sealed class MemberTargetBinding : IMvxTargetBinding
        {
            private readonly MvxBinding _binding;
            private readonly object _target;
            private readonly PropertyInfo _property;
            private readonly MethodInfo _setter;
            private ICommand _command;

            public MemberTargetBinding(MvxBinding binding, object target, PropertyInfo property, MethodInfo setter, EventInfo ev)
            {
                _binding = binding;
                _target = target;
                _property = property;
                _setter = setter;
                ev?.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, this, typeof(MemberTargetBinding).GetMethod(nameof(Fire))));
            }

            public Type TargetType => _property?.PropertyType ?? _setter?.GetParameters()[0].ParameterType ?? typeof(ICommand);

            public void SetValue(object value)
            {
                if (_property != null) _property.SetValue(_target, Coerce(value, TargetType));
                else if (_setter != null) _setter.Invoke(_target, new[] { Coerce(value, TargetType) });
                else _command = value as ICommand;
            }

            public void Fire(object sender, EventArgs e)
            {
                var parameter = _binding.CommandParameter;
                if (_command != null && _command.CanExecute(parameter)) _command.Execute(parameter);
            }
        }
    }
}

namespace MvvmCross.Binding.BindingContext
{
    public interface IMvxBindingContext
    {
        object DataContext { get; set; }
    }

    public interface IMvxBindingContextOwner
    {
        IMvxBindingContext BindingContext { get; }
    }

    public class MvxBindingContext : IMvxBindingContext
    {
        private readonly List<MvxBinding> _bindings = new List<MvxBinding>();
        private object _dataContext;

        public MvxBindingContext(object dataContext = null)
        {
            _dataContext = dataContext;
        }

        public object DataContext
        {
            get => _dataContext;
            set
            {
                _dataContext = value;
                foreach (var binding in _bindings.ToList()) binding.Attach(value);
            }
        }

        internal void Add(MvxBinding binding)
        {
            _bindings.Add(binding);
            binding.Attach(_dataContext);
        }

        public void ClearAllBindings()
        {
            foreach (var binding in _bindings) binding.Detach();
            _bindings.Clear();
        }
    }

    public static class MvxBindingContextOwnerExtensions
    {
        public static MvxFluentBindingDescriptionSet<TOwner, TSource> CreateBindingSet<TOwner, TSource>(this TOwner owner)
            where TOwner : class, IMvxBindingContextOwner => new MvxFluentBindingDescriptionSet<TOwner, TSource>(owner);
    }

    public class MvxFluentBindingDescriptionSet<TOwner, TSource> where TOwner : class, IMvxBindingContextOwner
    {
        private readonly TOwner _owner;
        private readonly List<MvxBinding> _bindings = new List<MvxBinding>();

        public MvxFluentBindingDescriptionSet(TOwner owner)
        {
            _owner = owner;
        }

        public MvxFluentBindingDescription<TTarget, TSource> Bind<TTarget>(TTarget target) where TTarget : class
        {
            var description = new MvxFluentBindingDescription<TTarget, TSource>(target);
            _bindings.Add(description.Binding);
            return description;
        }

        public void Apply()
        {
            var context = _owner.BindingContext as MvxBindingContext
                ?? throw new InvalidOperationException($"{_owner.GetType().Name} has no binding context to apply bindings in");
            foreach (var binding in _bindings) context.Add(binding);
            _bindings.Clear();
        }
    }

    public class MvxFluentBindingDescription<TTarget, TSource> where TTarget : class
    {
        // Without For(...): a Button binds its Click, another TextView its Text, anything else its Click.
        internal MvxFluentBindingDescription(TTarget target)
        {
            Binding = new MvxBinding(target, target is global::Android.Widget.TextView && !(target is global::Android.Widget.Button) ? "Text" : "Click");
        }

        internal MvxBinding Binding { get; }

        private MvxFluentBindingDescription<TTarget, TSource> With(Action<MvxBinding> change)
        {
            change(Binding);
            return this;
        }

        public MvxFluentBindingDescription<TTarget, TSource> For(string targetName) => With(b => b.TargetName = targetName);

        public MvxFluentBindingDescription<TTarget, TSource> For(Expression<Func<TTarget, object>> targetProperty) =>
            For(MvxBinding.StepsOf(targetProperty).Single().Item1);

        public MvxFluentBindingDescription<TTarget, TSource> To(Expression<Func<TSource, object>> sourceProperty) =>
            With(b => b.Path = MvxBinding.StepsOf(sourceProperty));

        public MvxFluentBindingDescription<TTarget, TSource> To(string sourcePath) => With(b => b.Path = MvxBinding.StepsOf(sourcePath));

        // The converter registered under the type's name (as the setup registers them), else a new one.
        public MvxFluentBindingDescription<TTarget, TSource> WithConversion<TConverter>(object converterParameter = null) where TConverter : IMvxValueConverter =>
            With(b =>
            {
                b.Converter = () => MvxBinding.FindConverter(typeof(TConverter).Name) ?? (IMvxValueConverter)Mvx.IoCProvider.IoCConstruct(typeof(TConverter));
                b.ConverterParameter = converterParameter;
            });

        public MvxFluentBindingDescription<TTarget, TSource> WithConversion(IMvxValueConverter converter, object converterParameter = null) =>
            With(b =>
            {
                b.Converter = () => converter;
                b.ConverterParameter = converterParameter;
            });

        public MvxFluentBindingDescription<TTarget, TSource> CommandParameter(object parameter) => With(b => b.CommandParameter = parameter);

        public MvxFluentBindingDescription<TTarget, TSource> OneTime() => With(b => b.Mode = MvxBindingMode.OneTime);
    }
}

namespace MvvmCross.Binding.Bindings.Target
{
    /// <summary>
    /// Only TargetType and SetValue are asked for here; MvvmCross target bindings also subscribe to
    /// target events, raise ValueChanged for two-way updates, state a default mode and are
    /// disposable.
    /// </summary>
    public interface IMvxTargetBinding
    {
        Type TargetType { get; }
        void SetValue(object value);
    }
}

namespace MvvmCross.Binding.Bindings.Target.Construction
{
    public interface IMvxPluginTargetBindingFactory
    {
        // Null when the factory does not serve this target and name.
        IMvxTargetBinding CreateBinding(object target, string targetName);
    }

    /// <summary>
    /// Only RegisterFactory is declared here, unlike MvvmCross, whose registry can also be asked to
    /// create a binding. Lookup goes through the internal Create of
    /// MvxTargetBindingFactoryRegistry, so a registry of another type gives no custom target
    /// bindings.
    /// </summary>
    public interface IMvxTargetBindingFactoryRegistry
    {
        void RegisterFactory(IMvxPluginTargetBindingFactory factory);
    }

    // The factory registered last wins for a target and name.
    public class MvxTargetBindingFactoryRegistry : IMvxTargetBindingFactoryRegistry
    {
        private readonly List<IMvxPluginTargetBindingFactory> _factories = new List<IMvxPluginTargetBindingFactory>();

        public void RegisterFactory(IMvxPluginTargetBindingFactory factory)
        {
            lock (_factories) _factories.Insert(0, factory);
        }

        internal IMvxTargetBinding Create(object target, string targetName)
        {
            lock (_factories) return _factories.Select(f => f.CreateBinding(target, targetName)).FirstOrDefault(b => b != null);
        }
    }

    public class MvxCustomBindingFactory<TTarget> : IMvxPluginTargetBindingFactory where TTarget : class
    {
        private readonly string _targetName;
        private readonly Func<TTarget, IMvxTargetBinding> _targetBindingCreator;

        public MvxCustomBindingFactory(string targetName, Func<TTarget, IMvxTargetBinding> targetBindingCreator)
        {
            _targetName = targetName;
            _targetBindingCreator = targetBindingCreator;
        }

        public IMvxTargetBinding CreateBinding(object target, string targetName) =>
            targetName == _targetName && target is TTarget typed ? _targetBindingCreator(typed) : null;
    }
}

namespace MvvmCross.Binding.Parse.Binding
{
    public class MvxSerializableBindingDescription
    {
        public string Path { get; set; }
        public string Converter { get; set; }
        public object ConverterParameter { get; set; }
        public MvxBindingMode Mode { get; set; }
        public object CommandParameter { get; set; }
    }

    // Reads the source part of one MvxBind clause: "Path, Converter=Name, ConverterParameter=value, CommandParameter=value, Mode=OneTime".
    public class MvxBindingParser
    {
        private string _text;
        private int _position;

        public bool TryParseBindingDescription(string text, out MvxSerializableBindingDescription description)
        {
            _text = text ?? "";
            _position = 0;
            try
            {
                description = ParseBindingDescription();
                return true;
            }
            catch (FormatException e)
            {
                MvxBinding.Warn($"cannot parse '{text}': {e.Message}");
                description = null;
                return false;
            }
        }

        private bool AtEnd => _position >= _text.Length;

        protected void SkipWhitespace()
        {
            while (!AtEnd && char.IsWhiteSpace(_text[_position])) _position++;
        }

        private string ReadUntil(params char[] stops)
        {
            var start = _position;
            while (!AtEnd && Array.IndexOf(stops, _text[_position]) < 0) _position++;
            return _text.Substring(start, _position - start).Trim();
        }

        // A quoted string (single or double quotes) or a bare word up to ',' or ';'.
        protected object ReadValue()
        {
            SkipWhitespace();
            if (AtEnd || (_text[_position] != '\'' && _text[_position] != '"')) return ReadUntil(',', ';');
            var quote = _text[_position++];
            var value = ReadUntil(quote);
            if (AtEnd) throw new FormatException("unterminated string");
            _position++;
            return value;
        }

        protected virtual MvxSerializableBindingDescription ParseBindingDescription()
        {
            SkipWhitespace();
            var description = new MvxSerializableBindingDescription { Path = ReadUntil(',', ';') };
            while (!AtEnd && _text[_position] == ',')
            {
                _position++;
                var key = ReadUntil('=', ',');
                if (AtEnd || _text[_position] != '=') throw new FormatException($"'{key}' has no value");
                _position++;
                var value = ReadValue() as string;
                switch (key)
                {
                    case "Converter": description.Converter = value; break;
                    case "ConverterParameter": description.ConverterParameter = value; break;
                    case "CommandParameter": description.CommandParameter = value; break;
                    case "Mode": description.Mode = (MvxBindingMode)Enum.Parse(typeof(MvxBindingMode), value, true); break;
                    // Any key not listed above, such as FallbackValue, makes the whole clause fail
                    // here, while the MvvmCross binding parser accepts FallbackValue and more.
                    default: throw new FormatException($"unknown key {key}");
                }
                SkipWhitespace();
            }
            return description;
        }
    }
}

namespace MvvmCross.Binding.Parse.Binding.Lang
{
    // Parses the text part of an MvxLang clause ("Text Key"); the app registers its own.
    public interface IMvxLanguageBindingParser
    {
        string DefaultConverterName { get; set; }
        string DefaultTextSourceName { get; set; }
        bool TryParseBindingDescription(string text, out MvxSerializableBindingDescription description);
    }
}

namespace MvvmCross.Binding.Extensions
{
    public static class MvxEnumerableExtensions
    {
        public static int Count(this IEnumerable items)
        {
            if (items is ICollection collection) return collection.Count;
            var count = 0;
            if (items != null) foreach (var _ in items) count++;
            return count;
        }

        // Null when the position is outside the items.
        public static object ElementAt(this IEnumerable items, int position)
        {
            if (items is IList list) return position >= 0 && position < list.Count ? list[position] : null;
            var i = 0;
            if (items != null) foreach (var item in items) if (i++ == position) return item;
            return null;
        }
    }
}

namespace MvvmCross.WeakSubscription
{
    // Subscriptions hold the handler strongly until disposed (bindings and adapters dispose them when they rebind).
    public static class MvxWeakSubscriptionExtensions
    {
        public static IDisposable WeakSubscribe(this INotifyPropertyChanged source, PropertyChangedEventHandler handler)
        {
            source.PropertyChanged += handler;
            return new Subscription(() => source.PropertyChanged -= handler);
        }

        public static IDisposable WeakSubscribe(this INotifyCollectionChanged source, NotifyCollectionChangedEventHandler handler)
        {
            source.CollectionChanged += handler;
            return new Subscription(() => source.CollectionChanged -= handler);
        }

        private sealed class Subscription : IDisposable
        {
            private Action _dispose;
            public Subscription(Action dispose) { _dispose = dispose; }
            public void Dispose() { _dispose?.Invoke(); _dispose = null; }
        }
    }
}
