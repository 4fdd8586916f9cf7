namespace Dranovex.Api.Shared.Models.Herd
{
	using global::System.Collections.Generic;

	/// <summary>
	/// Details of a fresh event; the presence of calvesAdded in JSON is what makes
	/// EventDetailsConverter pick this type.
	/// </summary>
	public class FreshEventDetailsDto : BaseEventDetailsDto
	{
		/// <summary>
		/// Gets or sets the calves.
		/// </summary>
		/// <value>The calves.</value>
		public IList<FreshEventCalfDto> Calves { get; set; }

		/// <summary>
		/// Gets or sets the calves added.
		/// </summary>
		/// <value>The calves added.</value>
		public int CalvesAdded { get; set; }

		/// <summary>
		/// The total number of calves at this fresh event
		/// </summary>
		public int CalvesTotal { get; set; }
	}
}
