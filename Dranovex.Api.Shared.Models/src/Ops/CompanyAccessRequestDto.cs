using System;
using System.Collections.Generic;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// One user's request for roles in one company. UserId and CompanyId repeat ids that also
    /// travel in the nested objects, so that consumers need not look inside them.
    /// </summary>
    public class CompanyAccessRequestDto
    {
        #region Properties

        /// <summary>
        /// A list of company role summaries requested.
        /// </summary>
        public List<CompanyRoleSummaryDto> CompanyRoles { get; set; }

        /// <summary>
        /// The current status of the access request.
        /// </summary>
        public RequestStatus Status { get; set; }

        /// <summary>
        /// Associated user profile object.
        /// </summary>
        public UserProfileWithAddressDto User { get; set; }

        // Note: These IDs are alsop sent back with the object, but specifying them
        // explicitly here makes it easier to consume, rather than having to peek into the
        // Company object.
        /// <summary>
        /// The Id of the user that is being requested for access.
        /// </summary>
        public ulong UserId { get; set; }

        /// <summary>
        /// The Id of the company being requested.
        /// </summary>
        public ulong CompanyId { get; set; }

        /// <summary>
        /// The moment the system last sent an email notification that the request was previous processed.
        /// </summary>
        public DateTimeOffset? EmailSentAt { get; set; }

        /// <summary>
        /// The moment the system last updated the request.
        /// </summary>
        public DateTimeOffset? UpdatedAt { get; set; }
        #endregion
    }
}
