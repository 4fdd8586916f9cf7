/*
 * Adds no members, so the base query fields and query string stay unchanged.
 */
namespace Dranovex.Api.Shared.Models
{
    public class PaginationQueryDto : BaseQueryDto
    {
    }
}
