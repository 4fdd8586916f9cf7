/*
 * Turns a language-binding expression into a one-time binding with no source path, passing the
 * value read from the text as the parameter of the converter registered as
 * LocalizedResourceConverter.
 */
using MvvmCross.Binding;
using MvvmCross.Binding.Parse.Binding;
using MvvmCross.Binding.Parse.Binding.Lang;

namespace Dranovex.Mobile.Android
{
    public class LocalizedResourceBindingParser : MvxBindingParser, IMvxLanguageBindingParser
    {
        public string DefaultConverterName { get; set; }

        public string DefaultTextSourceName { get; set; }

        protected override MvxSerializableBindingDescription ParseBindingDescription()
        {
            SkipWhitespace();
            // If the value read is not a string, the as-cast leaves key null rather than throwing.
            var key = ReadValue() as string;

            const string converter = "LocalizedResourceConverter";

            return new MvxSerializableBindingDescription
            {
                Converter = converter, ConverterParameter = key, Path = null, Mode = MvxBindingMode.OneTime
            };
        }
    }
}
