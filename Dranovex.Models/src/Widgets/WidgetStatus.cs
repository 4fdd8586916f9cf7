namespace Dranovex.Models.Widgets
{
    /// <summary>
    /// Status values returned in a widget data request.
    /// </summary>
    public enum WidgetStatus
    {
        /// <summary>
        /// Success
        /// </summary>
        Success,

        /// <summary>
        /// There is nodata in the nect data series. This can be as an example for milk shipment widgets for the last 20 days or 30 days not all dairy farms have a timeseries of 20 or 30 days.
        /// </summary>
        NoData,
        /// <summary>
        /// Error
        /// </summary>
        Error,

        /// <summary>
        /// If this is set the parent widget also needs to have a list of integration for which the dairy needs to be connected.
        /// </summary>
        IntegrationNotConnected
    }
}
