/*
 * Key fields for a file transfer: its id, the dairy and user, and the client type, version and
 * address.
 */
#nullable enable
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Reporting;

public class DairyFileTransferKeyDto
{
    public ulong DairyFileTransferId { get; set; }
    public ulong DairyId { get; set; }
    public ulong UserId { get; set; }
    public ClientType ClientType { get; set; }
    public string ClientVersion { get; set; }
    public string ClientAddress { get; set; }
}
