/*
 * Describes a widget: title, subtitle and footer text, display format, external data sources,
 * source entity, domain type and status.
 */
#nullable enable
using System.Collections.Generic;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;
using Dranovex.Models.Widgets;

namespace Dranovex.Api.Shared.Models.Reporting;

public class LambdaWidgetDto
{
    public ulong Id { get; set; }
    public string Title { get; set; }
    public string Subtitle { get; set; }
    public WidgetFormat Format { get; set; }
    /// <summary>
    /// Has no default, so it is null until assigned.
    /// </summary>
    public IList<ExternalDataSource> DataSources { get; set; }
    public ReportSourceEntity SourceEntity { get; set; }
    public DomainType Type { get; set; }
    public string Footer { get; set; }
    public WidgetStatus Status { get; set; }
}
