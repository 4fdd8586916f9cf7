/*
 * One dairy as seen from a feature: ids, name, herd codes, active state and since when,
 * assignment, and consultants as both names and user entries.
 */
using System;
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models.Ops
{
    public class FeatureDairyDto
    {
        public ulong Id { get; set; }
        public ulong FeatureId { get; set; }
        public string Name { get; set; }
        public IList<string> HerdCodes { get; set; }
        public bool IsActive { get; set; }
        public DateTimeOffset? ActiveSince { get; set; }
        public bool IsAssigned { get; set; }
        public IList<string> ConsultantNames { get; set; }
        public IList<UserFeatureEntityDto> Consultants { get; set; }
    }
}
