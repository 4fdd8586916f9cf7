/*
 * Option for herd care package reads; items are included unless this is set to false.
 */
namespace Dranovex.Models.Query
{
    public class HerdCarePackageConditions
    {
        public bool IncludeItems { get; set; } = true;
    }
}
