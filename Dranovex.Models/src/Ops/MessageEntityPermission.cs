namespace Dranovex.Models.Ops
{
    /// <summary>
    /// Represents the maximum permission to a message of a particular entity type would get. It also
    /// embodies the entity whose maximum permission is being calculated.</summary>
    public class MessageEntityPermission
    {
        /// <summary>
        /// The type of entity whose permission is described by this object</summary>
        public MessageEntityType EntityType { get; set; }

        /// <summary>
        /// The identifier of the entity whose permission is described by this object</summary>
        public ulong EntityId { get; set; }

        /// <summary>
        /// The maximum permission that the entity is allowed to have on the message</summary>
        public uint CurrentEntityMaxPermission { get; set; }
    }
}
