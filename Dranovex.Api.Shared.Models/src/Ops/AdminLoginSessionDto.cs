using System;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// Admin view of one login session. LogOutDateTime is null while the session has not finished,
    /// and TokenExpire may be null.
    /// </summary>
    public class AdminLoginSessionDto
    {
        #region Properties

        /// <summary>
        /// The id of the login session.
        /// </summary>
        public ulong Id { get; set; }

        /// <summary>
        /// The id of the user that this login session is associated with.
        /// </summary>
        public ulong UserId { get; set; }

        /// <summary>
        /// The IP address of the client when logging in.
        /// </summary>
        public string ClientAddress { get; set; }

        /// <summary>
        /// The type of the token the client is using to stay logged in.
        /// </summary>
        public int TokenType { get; set; }

        /// <summary>
        /// This is the client user agent name that is parsed from the http headers.
        /// </summary>
        public ClientType ClientType { get; set; }

        /// <summary>
        /// The version of the client used to log in.
        /// </summary>
        public string ClientVersion { get; set; }

        /// <summary>
        /// The id of the user that decided to impersonate this account if the session
        /// was user initiated.
        /// </summary>
        public ulong? ImpersonatedBy { get; set; }

        /// <summary>
        /// The expiry datetime of the token.
        /// </summary>
        public DateTimeOffset? TokenExpire { get; set; }

        /// <summary>
        /// The timestamp that this session was started.
        /// </summary>
        public DateTimeOffset SessionCreateDateTime { get; set; }

        /// <summary>
        /// The timestamp that this session finished.
        /// </summary>
        public DateTimeOffset? LogOutDateTime { get; set; }

        /// <summary>
        /// The user that this login session is associated with.
        /// </summary>
        public UserAccountDto User { get; set; }

        /// <summary>
        /// An impersonator of the session.
        /// </summary>
        public UserAccountDto Impersonator { get; set; }
        #endregion
    }
}
