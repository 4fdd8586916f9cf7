/*
 * Records one file transfer for a dairy: the actor, transfer and file types, filename and title,
 * size, file date, the client type, version and address used, its domain type, optional metadata
 * and the actor record.
 */
#nullable enable
using System;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models.Ops;
using Dranovex.Models.Reporting;

namespace Dranovex.Api.Shared.Models.Reporting;

public class DairyFileTransferDto
{
    public ulong Id { get; set; }
    public DateTimeOffset CreatedAt { get; set; }
    public ulong DairyId { get; set; }
    public ulong ActorId { get; set; }
    public ActorType ActorType { get; set; }
    public TransferType TransferType { get; set; }
    public FileType FileType { get; set; }
    public string Filename { get; set; }
    public string DisplayTitle { get; set; }
    public ulong SizeInBytes { get; set; }
    public DateTimeOffset FileDate { get; set; }
    public ClientType ClientType { get; set; }
    public string ClientVersion { get; set; }
    public string ClientAddress { get; set; }
    public DomainType DomainType { get; set; }
    /// <summary>
    /// Has no default, so it is null unless set; its shift number and zone integration id are
    /// themselves optional too.
    /// </summary>
    public DairyFileTransferMetadataDto Metadata { get; set; }
    public ActorDto Actor { get; set; }
}
