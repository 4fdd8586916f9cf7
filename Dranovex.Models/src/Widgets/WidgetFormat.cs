namespace Dranovex.Models.Widgets
{
    /// <summary>
    /// How a widget's data is laid out.
    /// </summary>
    public enum WidgetFormat
    {
        Unknown = 0
    }
}
