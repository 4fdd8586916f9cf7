/*
 * A sum command; it adds nothing to the list command's item projections.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
    public class SumCommandDto : ListCommandDto
    {
    }
}
