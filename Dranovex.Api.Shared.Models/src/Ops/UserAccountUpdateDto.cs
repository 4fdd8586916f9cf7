/*
 * Only PhoneNumber can be sent here, checked by the PhoneNumber attribute.
 */
using Dranovex.Api.Shared.Validation;

namespace Dranovex.Api.Shared.Models.Ops {
    public class UserAccountUpdateDto {
        [PhoneNumber]
        public string PhoneNumber { get; set; }
    }
}
