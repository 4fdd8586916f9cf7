namespace Dranovex.Api.Shared.Models.Herd
{
	using global::System.Collections.Generic;

	/// <summary>
	/// Item conditions DTO.
	/// </summary>
	public class ItemConditionsDto
    {
        /// <summary>
        /// The predicates that must all be satisfied
        /// </summary>
        public IList<ItemConditionDto> AndConditions;

        /// <summary>
        /// The combination of predicates to be found in all Or lists are combined with the AndConditions lists
        /// </summary>
        public IList<IList<ItemConditionDto>> OrConditions;
    }
}
