/*
 * Holds application settings under the section named by SectionName; the nested option objects
 * stay null until set.
 */
namespace Dranovex.Api.Shared.Models
{
    public class ApplicationOptions
    {
        public const string SectionName = "Application";

        public string Name { get; set; }
        public string Description { get; set; }
        public PaginationOptions Pagination { get; set; }
        public RequestResponseTracingOptions RequestResponseTracing { get; set; }
    }
}
