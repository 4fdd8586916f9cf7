using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Represents a company invite update contract.
    /// </summary>
    public class CompanyInviteUpdateDto
    {
        /// <summary>
        /// The user who is associated with this request.
        /// </summary>
        [Required]
        public ulong UserId { get; set; }

        /// <summary>
        /// Represents the list of company role ids associated with this invite update contract.
        /// </summary>
        [Required]
        public List<ulong> CompanyRoleIds { get; set; }
    }
}
