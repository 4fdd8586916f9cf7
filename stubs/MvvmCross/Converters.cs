// Stand-in for MvvmCross (not served here): value converters and the registry bindings look them up in.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MvvmCross.Converters
{
    public static class MvxBindingConstant
    {
        // Returned by a converter to tell the binding to leave its target as it is.
        public static readonly object DoNothing = new object();
    }

    public interface IMvxValueConverter
    {
        object Convert(object value, Type targetType, object parameter, CultureInfo culture);
        object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture);
    }

    public abstract class MvxValueConverter : IMvxValueConverter
    {
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.DoNothing;
        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.DoNothing;
    }

    public abstract class MvxValueConverter<TFrom, TTo> : IMvxValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture) =>
            Convert(value is TFrom from ? from : default, targetType, parameter, culture);

        /// <summary>
        /// Leaving this unoverridden yields default(TTo) in this stub, while MvvmCross's typed
        /// converter throws NotImplementedException.
        /// </summary>
        protected virtual TTo Convert(TFrom value, Type targetType, object parameter, CultureInfo culture) => default;

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => MvxBindingConstant.DoNothing;
    }

    public interface IMvxValueConverterRegistry
    {
        void AddOrOverwrite(string name, IMvxValueConverter converter);
        IMvxValueConverter Find(string name);
    }

    public class MvxValueConverterRegistry : IMvxValueConverterRegistry
    {
        private readonly Dictionary<string, IMvxValueConverter> _converters = new Dictionary<string, IMvxValueConverter>();

        public void AddOrOverwrite(string name, IMvxValueConverter converter)
        {
            lock (_converters) _converters[name] = converter;
        }

        public IMvxValueConverter Find(string name)
        {
            lock (_converters) return name != null && _converters.TryGetValue(name, out var c) ? c : null;
        }
    }
}
