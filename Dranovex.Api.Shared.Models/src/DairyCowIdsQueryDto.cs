/*
 * Filters cows by ID list, lactation, archive date and herd status; each filter is null unless
 * set, except IncludeSourceFarms, which starts as true.
 */
using System;
using System.Collections.Generic;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models
{
    public class DairyCowIdsQueryDto
    {
        public IList<ulong> DairyCowIds { get; set; }
        public byte? Lactation { get; set; }
        public bool? IncludeSourceFarms { get; set; } = true;
        public DateTimeOffset? SinceArchiveDate { get; set; }

        public List<DairyCowHerdStatus> HerdStatus { get; set; }
    }
}
