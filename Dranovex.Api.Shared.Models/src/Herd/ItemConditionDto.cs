/*
 * Holds one item test; ItemConditionsDto lists these in its And and Or conditions.
 */
namespace Dranovex.Api.Shared.Models.Herd
{
	public class ItemConditionDto
	{
		public int ItemNumber { get; set; }

		public ItemReferenceDto Item;

		public string Operator;

		public global::System.Object[] TestValues;
	}
}
