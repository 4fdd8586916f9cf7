/*
 * Adds an includeDisabled flag to the base query string; the flag is always sent and is False when
 * unset.
 */
namespace Dranovex.Api.Shared.Models
{
    public class DashboardDefinitionQueryDto : QueryDto
    {
        public bool? IncludeDisabled { get; set; }

        public override string AsQueryString()
        {
            return $"{base.AsQueryString()}&includeDisabled={IncludeDisabled ?? false}";
        }
    }
}
