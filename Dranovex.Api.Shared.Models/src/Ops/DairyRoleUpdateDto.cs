/*
 * Update body: all create fields plus an enabled flag.
 */
using Dranovex.Models.Interfaces;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyRoleUpdateDto : DairyRoleCreateDto, IEnableableEntity
    {
        public bool IsEnabled { get; set; }
    }
}
