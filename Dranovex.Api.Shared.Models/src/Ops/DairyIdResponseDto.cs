/*
 * Response body that wraps just one dairy id.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class DairyIdResponseDto
    {
        public ulong DairyId { get; set; }
    }
}
