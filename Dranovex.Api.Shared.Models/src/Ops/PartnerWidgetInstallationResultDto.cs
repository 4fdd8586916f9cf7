namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Two results that are reported apart, so the widget can be saved while placing it on a
    /// dashboard fails.
    /// </summary>
    public class PartnerWidgetInstallationResultDto
    {
        /// <summary>
        /// Flag to indicate if the widget successfully persisted.
        /// </summary>
        public bool IsWidgetInstallationSuccessful { get; set; }

        /// <summary>
        /// Flag to indicate if the widget successfully added to dashboard.
        /// </summary>
        public bool IsWidgetAdditionToDashboardSuccessful { get; set; }
    }
}
