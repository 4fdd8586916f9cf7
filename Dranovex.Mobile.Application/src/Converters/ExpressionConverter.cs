/*
 * Wraps a delegate as an MvvmCross value converter so a binding can use an inline conversion. The
 * delegate receives only the value, never the target type, parameter or culture.
 */
using System;
using System.Globalization;
using MvvmCross.Converters;

namespace Dranovex.Mobile.Application.Converters
{
    public class ExpressionConverter<TIn, TOut> : MvxValueConverter<TIn, TOut>
    {
        readonly Func<TIn, TOut> _conversionExpression;

        public ExpressionConverter(Func<TIn, TOut> conversionExpression)
            => _conversionExpression = conversionExpression;

        protected override TOut Convert(TIn value, Type targetType, object parameter, CultureInfo culture)
            => _conversionExpression.Invoke(value);
    }
}
