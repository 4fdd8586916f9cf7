/*
 * Describes a file available to a dairy: filename and display title, file date, file, domain and
 * transfer types, size in bytes, and the actor linked to it.
 */
#nullable enable
using System;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class DairyAvailableFileDto
{
    public ulong Id { get; set; }
    public ulong DairyId { get; set; }
    public string Filename { get; set; }
    public string DisplayTitle { get; set; }
    public DateTimeOffset FileDate { get; set; }
    public DateTimeOffset CreatedAt { get; set; }
    public FileType FileType { get; set; }
    public DomainType DomainType { get; set; }
    public TransferType TransferType { get; set; }
    public ulong SizeInBytes { get; set; }
    /// <summary>
    /// ActorId and ActorType identify the actor, while Actor holds a fuller record as a separate
    /// value that is not filled from them here.
    /// </summary>
    public ulong ActorId { get; set; }
    public ActorType ActorType { get; set; }
    public ActorDto Actor { get; set; }
}
