/*
 * Adds the target DairyCowId to the generic ItemsChangeDataDto change payload.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class DairyCowItemsChangeDataDto : ItemsChangeDataDto
    {
        public ulong DairyCowId { get; set; }
    }
}
