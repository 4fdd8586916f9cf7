/*
 * Update body replacing a dashboard definition's structure and title; both are required.
 */
using System.ComponentModel.DataAnnotations;
using Dranovex.Models.Dashboard;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class DashboardDefinitionUpdateDto
    {
        [Required]
        public DashboardStructure DashboardStructure { get; set; }
        [Required]
        public string Title { get; set; }
    }
}
