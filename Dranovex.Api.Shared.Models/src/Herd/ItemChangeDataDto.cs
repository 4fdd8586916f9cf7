namespace Dranovex.Api.Shared.Models.Herd
{
	using global::System.Diagnostics;
	using Dranovex.Models.Herd;

	/// <summary>
	/// Represents a change to an item value used when making a modification to a herd change
	/// </summary>
	[DebuggerDisplay("#{ItemNumber}={Value} ({EntryType})")]
	public class ItemChangeDataDto
	{
		/// <summary>
		/// Gets or sets the item number.
		/// </summary>
		public int ItemNumber { get; set; }

		/// <summary>
		/// Gets or sets the type of the value.
		/// </summary>
		public ItemValueType ValueType { get; set; }

		/// <summary>
		/// Gets or sets the value.
		/// </summary>
		public object Value { get; set; }

		/// <summary>
		/// Gets or sets the type of the entry.
		/// </summary>
		public ItemEntryType EntryType { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the value component of this instance can be null.
		/// </summary>
		public bool AllowNull { get; set; }
	}
}
