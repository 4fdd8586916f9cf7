namespace Dranovex.Api.Shared.Models.Herd
{
    using global::System;

    /// <summary>
    /// One change within a change set; ChangeData and EntityKey are untyped and are read according
    /// to ChangeType.
    /// </summary>
    public class HerdChangeSetChangeDto
    {
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>The identifier.</value>
        public ulong Id { get; set; }

        /// <summary>
        /// Gets or sets the date and time that the change was created 
        /// </summary>
        /// <value>The created at.</value>
        public DateTimeOffset CreatedAt { get; set; }

        /// <summary>
        /// Gets or sets the cow number.
        /// </summary>
        /// <value>The cow number.</value>
        public int CowNumber { get; set; }

        /// <summary>
        /// Gets or sets the dairy cow identifier.
        /// </summary>
        /// <value>The dairy cow identifier.</value>
        public ulong DairyCowId { get; set; }

        /// <summary>
        /// Gets or sets the command.
        /// </summary>
        /// <value>The command.</value>
        public string Command { get; set; }

        /// <summary>
        /// Gets or sets the data type.
        /// </summary>
        /// <value>The data type.</value>
        public int ChangeType { get; set; }

        /// <summary>
        /// Gets or sets the change data.
        /// </summary>
        /// <value>The change data.</value>
        public object ChangeData { get; set; }

        /// <summary>
        /// Gets or sets the entity key.
        /// </summary>
        /// <value>The entity key.</value>
        public object EntityKey { get; set; }
    }
}
