using System.Collections.Generic;
using Dranovex.Models.Extensions;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    /// <summary>
    /// Data transfer object for querying widget templates.
    /// </summary>
    public class WidgetTemplateQueryDto : QueryDto {

        /// <summary>
        /// Gets or sets the entity type for the report.
        /// </summary>
        public EntityType? EntityType { get; set; }

        /// <summary>
        /// Gets or sets the domain types for the widget template.
        /// </summary>
        public DomainType[] DomainTypes { get; set; }

        /// <summary>
        /// Gets or sets a value indicating wether or not to include deleted widget templates
        /// </summary>
        public bool IncludeDeleted { get; set; }

        /// <summary>
        /// This hides the base AsQueryString rather than overriding it, so a call through a
        /// QueryDto reference gets only the base parameters. IncludeDeleted is always written, so
        /// "&amp;" + parameters never leaves a trailing separator.
        /// </summary>
        public string AsQueryString() {
            var queryString = base.AsQueryString();
            var list = new List<string> { $"{nameof(IncludeDeleted)}={IncludeDeleted}" };

            if (EntityType.HasValue) {
                // Sent as the numeric enum value, for example 2 instead of the name.
                list.Add($"{nameof(EntityType)}={(int)EntityType.Value}");
            }

            // A null array adds nothing, and what an empty array adds depends on ToQueryString.
            if(DomainTypes != null) {
                list.Add(DomainTypes.ToQueryString(nameof(DomainTypes)));
            }

            var parameters = string.Join("&", list);
            return queryString + "&" + parameters;
        }
    }
}
