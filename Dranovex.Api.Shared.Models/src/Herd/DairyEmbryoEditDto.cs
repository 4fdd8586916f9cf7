/*
 * Names the embryos to edit and maps field names to their new values.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyEmbryoEditDto
    {
        public List<ulong> Ids { get; set; }
        public Dictionary<string, object> Items { get; set; }
    }
}
