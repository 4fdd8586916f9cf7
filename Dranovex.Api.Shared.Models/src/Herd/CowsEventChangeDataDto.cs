/*
 * Pairs one event change with the list of cow ids it targets.
 */
using Dranovex.Api.Shared.Extensions;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowsEventChangeDataDto
    {
        public IList<ulong> DairyCowIds { get; set; }
        public EventChangeDataDto EventChangeData { get; set; }
    }
}
