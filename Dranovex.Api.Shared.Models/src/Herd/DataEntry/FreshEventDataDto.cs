/*
 * Adds the list of calves to protocol event data.
 */
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd.DataEntry
{
    public class FreshEventDataDto : ProtocolEventDataDto
    {
        public IList<FreshEventCalfDto> Calves { get; set; }
    }
}
