/*
 * Options sent as query parameters when asking for a protocol definition.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class ProtocolDefinitionOptionsDto
    {
        public ushort ProtocolNumber { get; set; }
        public DateTimeOffset EventDate { get; set; }

        /// <summary>
        /// The round-trip "o" date contains colons and a plus sign, and an unescaped plus would be
        /// read back as a space. For example, ProtocolNumber 5 gives
        /// "ProtocolNumber=5&amp;EventDate=" followed by the escaped date.
        /// </summary>
        public string AsQueryString()
            => $"{nameof(ProtocolNumber)}={ProtocolNumber}&{nameof(EventDate)}={Uri.EscapeDataString(EventDate.ToString("o"))}";
    }
}
