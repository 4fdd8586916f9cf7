/*
 * Adds an optional conception date and sire to protocol event data.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class PrevEventDataDto : ProtocolEventDataDto
    {
        public DateTimeOffset? ConceptionDate { get; set; }
        public SireDto ConceptionSire { get; set; }
    }
}
