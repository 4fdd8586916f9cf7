/*
 * Extends the update shape with timestamps, agreement acceptance and HasMobileNumber, so one type
 * serves for reads. The interfaces it lists are met by its own members and inherited ones.
 */
using System;
using Dranovex.Models.Interfaces;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserProfileDto : UserProfileUpdateDto, IEntity, ICreateableEntity, IUpdateableEntity, IDiscoverable {
        public DateTimeOffset CreatedAt { get; set; }
        public DateTimeOffset? UpdatedAt { get; set; }
        public DateTimeOffset? AgreementAcceptedAt { get; set; }
        public bool HasMobileNumber { get; set; }
    }
}
