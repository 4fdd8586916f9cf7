using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    /// <summary>
    /// Data transfer object for widget templates.
    /// </summary>
    public class WidgetTemplateDto {
        /// <summary>
        /// Gets or sets the ID of the widget template.
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// Gets or sets the title of widget template.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Gets or sets the subtitle of widget template.
        /// </summary>
        public string Subtitle { get; set; }

        /// <summary>
        /// Gets or sets the domain type for widget template.
        /// </summary>
        public DomainType DomainType { get; set; }

        /// <summary>
        /// Report definition for widget template.
        /// </summary>
        public ReportDataSourceTemplateDto ReportDefinition { get; set; }

        /// <summary>
        /// Gets or sets widget definition for widget template.
        /// </summary>
        public WidgetDefinitionTemplateDto WidgetDefinition { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the widget template is deleted.
        /// </summary>
        public bool IsDeleted { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the widget template is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether or not the widget template requires support to activate.
        /// </summary>
        public bool RequiresSupport { get; set; }

        /// <summary>
        /// Gets or sets any additional requirements to activate widget template.
        /// </summary>
        public string AdditionalRequirements { get; set; }

        /// <summary>
        /// Date and time widget template is created.
        /// </summary>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Date and time widget template is updated.
        /// </summary>
        public DateTimeOffset? UpdatedAt { get; set; }

        /// <summary>
        /// Gets or sets the description of the widget template.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Url of screenshot for widget template.
        /// </summary>
        public string ScreenshotUrl { get; set; }

        /// <summary>
        /// Entity type of widget template entity.
        /// </summary>
        public EntityType EntityType { get; set; }

        /// <summary>
        /// DairyProductType of widget template dairy product.
        /// </summary>
        public DairyProductType DairyProductType { get; set; }
    }
}
