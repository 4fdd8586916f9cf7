/*
 * Reports the result of inserting one cow. Index ties it back to the submitted item, and
 * DairyCowId and CowNumber are nullable, so a result can exist without them.
 */
using System;
using System.Collections.Generic;
using Dranovex.Api.Shared.Validation;
using Dranovex.Models.Herd;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowInsertResultDto
    {
        public int Index { get; set; }
        public ulong? DairyCowId { get; set; }
        public int? CowNumber { get; set; }
        public bool Success { get; set; }
        public List<DairyCowChangeResultDto> Errors { get; set; }
    }
}
