namespace Dranovex.Api.Shared.Models.Herd
{
	using Data;

	/// <summary>
	/// Herd assessment object which contains various calculated productivity indicators for a herd
	/// </summary>
	public class HerdAssessmentDto
	{
		/// <summary>
		/// Gets or sets the breed.
		/// </summary>
		/// <value>The breed.</value>
		public AnimalBreedDto Breed { get; set; }

		/// <summary>
		/// Gets or sets the predominant breed code.
		/// </summary>
		/// <value>The predominant breed code.</value>
		public string PredominantBreedCode { get; set; }

		/// <summary>
		/// Gets or sets the country code.
		/// </summary>
		/// <value>The country code.</value>
		public string CountryCode { get; set; }

		/// <summary>
		/// Gets or sets the total animals.
		/// </summary>
		/// <value>The total animals.</value>
		public int TotalAnimals { get; set; }

		/// <summary>
		/// Gets or sets the heifers count.
		/// </summary>
		/// <value>The heifers count.</value>
		public int HeifersCount { get; set; }

		/// <summary>
		/// Gets or sets the cows count.
		/// </summary>
		/// <value>The cows count.</value>
		public int CowsCount { get; set; }

		/// <summary>
		/// Gets or sets the breeding age heifers count.
		/// </summary>
		/// <value>The breeding age heifers count.</value>
		public int BreedingAgeHeifersCount { get; set; }

		/// <summary>
		/// Gets or sets the cull candidates count.
		/// </summary>
		/// <value>The cull candidates count.</value>
		public int ToCullCount { get; set; }

		/// <summary>
		/// Gets or sets the estimated live females born count.
		/// </summary>
		/// <value>The estimated live females born count.</value>
		public int EstimatedLiveFemalesBornCount { get; set; }

		/// <summary>
		/// Gets or sets the cows conception rate percentage.
		/// </summary>
		/// <value>The cows conception rate percentage.</value>
		public int CowsConceptionRate { get; set; }

		/// <summary>
		/// Gets or sets the heifers conception rate percentage
		/// </summary>
		/// <value>The heifers conception rate percentage</value>
		public int HeifersConceptionRate { get; set; }

        /// <summary>
        /// Gets or sets the herd cull rate percentage
        /// </summary>
        /// <value>The herd cull rate percentage</value>
        public int CullRate { get; set; }
    }
}
