using Dranovex.Models.Ops;

namespace Dranovex.Api.Shared.Models.Ops
{
    /// <inheritdoc />
    /// <summary>
    /// Author has already been specified and is optional for outgoing integration message service (low privileges). If
    /// author is omitted for this service, we try to discover the author from the token. If discovery fails, author is
    /// the default pms-client with id = 10000
    /// </summary>
    public class OutgoingIntegrationMessageDto : MessagesCreateDto
    {
        /// <summary>
        /// Zero when ignored; The outgoing integration
        /// user id is always provided through token.
        /// </summary>
        public ulong AuthorId { get; set; }

        /// <summary>
        /// A public field, not a property, so it is handled apart from the property members. It
        /// defaults to PmsClient.
        /// </summary>
        public AuthorType AuthorType = AuthorType.PmsClient;
    }
}
