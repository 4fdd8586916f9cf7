/*
 * Reuses the create shape for updates, adding only IsEnabled.
 */
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Ops {
    public class ReportDataSourceUpdateDto : ReportDataSourceCreateDto, IEnableableEntity {
        public bool IsEnabled { get; set; }
    }
}
