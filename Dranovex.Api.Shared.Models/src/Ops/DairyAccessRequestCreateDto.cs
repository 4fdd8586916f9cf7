/*
 * Body for a dairy access request: the dairy role ids, where null fails validation but an empty
 * list passes.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyAccessRequestCreateDto
    {
        [Required]
        public List<ulong> DairyRoleIds { get; set; }
    }
}
