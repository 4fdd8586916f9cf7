/*
 * Adds the cow, responsible user, event code, optional standard code and protocol to the generic
 * item change payload.
 */
using System.Diagnostics;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// The debugger shows each instance as EC= followed by its EventCode value.
    /// </summary>
    [DebuggerDisplay("EC={EventCode}")]
    public class EventChangeDataDto : ItemsChangeDataDto
    {
        public ulong DairyCowId { get; set; }

        public ulong ResponsibleId { get; set; }

        public int EventCode { get; set; }

        public StandardEventCode? StandardEventCode { get; set; }

        public ProtocolChangeDataDto Protocol { get; set; }
    }
}
