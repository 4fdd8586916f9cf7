namespace Dranovex.Api.Shared.Models.Ops
{
    /// <summary>
    /// A user's profile information useful for displaying a user's name and photo in the UI.
    /// </summary>
    public class ActorDto
    {
        #region Properties

        /// <summary>
        /// The user's full name or display name (ex. First and last name or middle initial, 'Admin', 'Robot', etc).
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// The location of a user's profile photo if available.
        /// </summary>
        public string ImageUrl { get; set; }
        #endregion
    }
}
