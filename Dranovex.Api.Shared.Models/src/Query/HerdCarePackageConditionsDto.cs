/*
 * Query option; IncludeItems defaults to true unless a caller sets it false.
 */
namespace Dranovex.Api.Shared.Models.Query
{
    public class HerdCarePackageConditionsDto
    {
        public bool IncludeItems { get; set; } = true;
    }
}
