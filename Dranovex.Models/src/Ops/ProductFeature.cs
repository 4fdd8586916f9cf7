/*
 * Describes one product feature's permissions: nullable CRUD flags, an optional maximum count and
 * help id, a nullable DairyAccessLevel for each CRUD operation, and a free-text note.
 */
namespace Dranovex.Models.Ops
{
    public class ProductFeature
    {
        // CRUD
        public bool? Create { get; set; }
        public bool? Retrieve { get; set; }
        public bool? Update { get; set; }
        public bool? Delete { get; set; }
        public int? MaximumCount { get; set; }

        public int? HelpId { get; set; }

        public DairyAccessLevel? CreateAccessLevel { get; set; }
        public DairyAccessLevel? RetrieveAccessLevel { get; set; }
        public DairyAccessLevel? UpdateAccessLevel { get; set; }
        public DairyAccessLevel? DeleteAccessLevel { get; set; }

        public string Note { get; set; }
    }
}
