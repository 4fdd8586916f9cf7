/*
 * Describes a feature role under a FeatureId; the nullable ParentFeatureRoleId lets a role have no
 * parent.
 */
namespace Dranovex.Api.Shared.Models.Ops
{
    public class FeatureRoleDto
    {
        public ulong Id { get; set; }

        public ulong FeatureId { get; set; }

        public string Name { get; set; }

        public string Key { get; set; }

        public ulong? ParentFeatureRoleId { get; set; }

        public bool MustHaveUsers { get; set; }
    }
}
