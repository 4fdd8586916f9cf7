/*
 * Extends the calf data with a list of item changes.
 */
using Dranovex.Api.Shared.Extensions;
using Dranovex.Api.Shared.Models.Herd.DataEntry;
using Dranovex.Models;
using System.Collections.Generic;
using System.Diagnostics;

namespace Dranovex.Api.Shared.Models.Herd
{
    /// <summary>
    /// The debugger shows an instance as "Calf" followed by the inherited CowNumber, for example
    /// Calf 1042.
    /// </summary>
    [DebuggerDisplay("Calf {CowNumber}")]
    public class CalfChangeDataDto : CalfDataDto
    {
        public IList<ItemChangeDataDto> Items { get; set; }
    }
}
