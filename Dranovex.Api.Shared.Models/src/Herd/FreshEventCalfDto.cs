namespace Dranovex.Api.Shared.Models.Herd
{
	/// <summary>
	/// One calf recorded at a fresh event; DairyCowId stays null until the calf exists as an animal
	/// record.
	/// </summary>
	public class FreshEventCalfDto
	{
		/// <summary>
		/// Gets or sets the dairy cow identifier.
		/// </summary>
		/// <value>The dairy cow identifier.</value>
		public ulong? DairyCowId { get; set; }

		/// <summary>
		/// Gets or sets the dairy cow.
		/// </summary>
		/// <value>The dairy cow.</value>
		public DairyCowIdentityDto DairyCow { get; set; }

		/// <summary>
		/// Gets or sets the sire.
		/// </summary>
		/// <value>The sire.</value>
		public DairySireDto Sire { get; set; }

        /// <summary>
        /// Gets or sets the cow number.
        /// </summary>
        /// <value>The cow number.</value>
        public int? CowNumber { get; set; }

		/// <summary>
		/// Gets or sets the display cow number.
		/// </summary>
		/// <value>The display cow number.</value>
		public string DisplayCowNumber { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IsMale" />
		/// is male.
		/// </summary>
		/// <value><c>true</c> if is male; otherwise, <c>false</c>.</value>
		public bool IsMale { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IsSold" />
		/// is sold.
		/// </summary>
		/// <value><c>true</c> if is sold; otherwise, <c>false</c>.</value>
		public bool IsSold { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="IsDead" />
		/// is dead.
		/// </summary>
		/// <value><c>true</c> if is dead; otherwise, <c>false</c>.</value>
		public bool IsDead { get; set; }
	}
}
