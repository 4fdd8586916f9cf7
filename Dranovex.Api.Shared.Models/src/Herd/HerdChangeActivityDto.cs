namespace Dranovex.Api.Shared.Models.Herd
{
	/// <summary>
	/// Counts of herd changes grouped by kind; each field is an independent tally, so an animal may
	/// add to several.
	/// </summary>
	public class HerdChangeActivityDto
	{
		/// <summary>
		/// Gets or sets the added animals count.
		/// </summary>
		/// <value>The added animals count.</value>
		public int AddedAnimalsCount { get; set; }

		/// <summary>
		/// Gets or sets the sold animals count.
		/// </summary>
		/// <value>The sold animals count.</value>
		public int SoldAnimalsCount { get; set; }

		/// <summary>
		/// Gets or sets the dead animals count.
		/// </summary>
		/// <value>The dead animals count.</value>
		public int DeadAnimalsCount { get; set; }

		/// <summary>
		/// Gets or sets the fresh count.
		/// </summary>
		/// <value>The fresh count.</value>
		public int FreshCount { get; set; }

		/// <summary>
		/// Gets or sets the dry count.
		/// </summary>
		/// <value>The dry count.</value>
		public int DryCount { get; set; }

		/// <summary>
		/// Gets or sets the preg count.
		/// </summary>
		/// <value>The preg count.</value>
		public int PregCount { get; set; }

		/// <summary>
		/// Gets or sets the bred count.
		/// </summary>
		/// <value>The bred count.</value>
		public int BredCount { get; set; }

		/// <summary>
		/// Gets or sets the heat count.
		/// </summary>
		/// <value>The heat count.</value>
		public int HeatCount { get; set; }

		/// <summary>
		/// Gets or sets the move count.
		/// </summary>
		/// <value>The move count.</value>
		public int MoveCount { get; set; }
	}
}
