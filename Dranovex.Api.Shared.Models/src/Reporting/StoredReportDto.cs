#nullable enable
using System;
using System.ComponentModel.DataAnnotations;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

/// <summary>
/// A saved report whose layout and content are kept as free form JSON.
/// </summary>
public class StoredReportDto
{
    public ulong Id { get; set; }

    /// <summary>
    ///     On create and update requests: the date and time the user wants to produce a PDF for.
    ///     On read requests: the date and time the report was generated.
    /// </summary>
    [Required]
    public DateTimeOffset ReportDate { get; set; }

    /// <summary>
    /// Required tells the content type of the stored body.
    /// </summary>
    [Required]
    public ContentType ContentType { get; set; }

    /// <summary>
    ///     The actual stored report, similar to a dashboard layout, including all content types.
    /// </summary>
    [JsonObject]
    public object? Content { get; set; }
}
