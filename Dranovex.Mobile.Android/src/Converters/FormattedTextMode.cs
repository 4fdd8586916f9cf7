/*
 * Lists named text formatting modes, with NotSet as the default value.
 */
namespace Dranovex.Mobile.Android.Converters
{
    public enum FormattedTextMode
    {
        NotSet,
        Bold,
        Underline,
        Italic,
        BoldAndUnderline,
        TwoLines,
        Black,
    }
}
