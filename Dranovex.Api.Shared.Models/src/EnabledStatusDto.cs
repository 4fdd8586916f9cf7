/*
 * Carries one flag that says whether something is enabled.
 */
namespace Dranovex.Api.Shared.Models
{
    public class EnabledStatusDto
    {
        public bool IsEnabled { get; set; }
    }
}
