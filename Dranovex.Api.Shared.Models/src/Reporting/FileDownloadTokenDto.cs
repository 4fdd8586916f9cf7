/*
 * Carries a single Guid used as a file download token.
 */
#nullable enable
using System;

namespace Dranovex.Api.Shared.Models.Reporting;

public class FileDownloadTokenDto
{
    public Guid Token { get; set; }
}
