/*
 * Bundles the ProductFeature settings for each operations area, such as zones, pens, users, roles,
 * messages and dashboards, with one help URL for the whole set. Each property is null until it is
 * assigned.
 */
namespace Dranovex.Models.Ops
{
    public class ProductFeatures
    {
        public ProductFeature Zones { get; set; }
        public ProductFeature Pens { get; set; }
        public ProductFeature Users { get; set; }
        public ProductFeature Roles { get; set; }
        public ProductFeature Messages { get; set; }
        public ProductFeature Dashboards { get; set; }
        public ProductFeature SharedFiles { get; set; }
        public ProductFeature ScheduledActivities { get; set; }
        public ProductFeature IntegrationsGallery { get; set; }
        public ProductFeature WidgetGallery { get; set; }
        public ProductFeature ChangeLog { get; set; }
        public ProductFeature ProcessSchedule { get; set; }

        public string HelpUrl { get; set; }
    }
}
