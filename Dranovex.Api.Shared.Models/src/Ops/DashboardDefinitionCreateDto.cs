/*
 * Body for creating a dashboard definition with a title, domain, layout structure and position
 * index; Index is not required and defaults to 0.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Dashboard;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DashboardDefinitionCreateDto
    {  
        [Required]
        public string Title { get; set; }
        [Required]
        public DomainType DomainType { get; set; }
        [Required]
        public DashboardStructure DashboardStructure { get; set; }
        public int Index { get; set; }
    }
}
