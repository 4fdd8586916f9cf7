namespace Dranovex.Api.Shared.Models.Herd
{
	/// <summary>
	/// Interval event details; a breedingCode alongside interval makes the converter read bred
	/// details instead.
	/// </summary>
	public class IntervalEventDetailsDto : BaseEventDetailsDto
	{
		/// <summary>
		/// Gets or sets the interval.
		/// </summary>
		/// <value>The interval.</value>
		public int Interval { get; set; }
	}
}
