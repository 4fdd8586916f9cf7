namespace Dranovex.Api.Shared.Models.Herd
{
	/// <summary>
	/// Animal counts split by sex; Bulls holds males and Cows holds females.
	/// </summary>
	public class HerdCountByGenderDto
	{
		/// <summary>
		/// Gets or sets the male count.
		/// </summary>
		/// <value>The male count.</value>
		public int Bulls { get; set; }

		/// <summary>
		/// Gets or sets the female count.
		/// </summary>
		/// <value>The female count.</value>
		public int Cows { get; set; }
	}
}
