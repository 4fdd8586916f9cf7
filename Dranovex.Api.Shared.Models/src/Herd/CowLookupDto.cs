/*
 * Holds a cow's id and number together with a list of its items.
 */
using System.Collections.Generic;
using Dranovex.Api.Shared.Extensions;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class CowLookupDto
    {
        public CowLookupDto()
        {
        }

        /// <summary>
        /// Stores the given list reference as Items, so later changes to that list show through.
        /// The empty constructor leaves every member at its default.
        /// </summary>
        public CowLookupDto(ulong id, int cowNumber, IList<CowItemDto> items)
        {
            Id = id;
            CowNumber = cowNumber;
            Items = items;
        }

        public ulong Id { get; set; }
        public int CowNumber { get; set; }
        public IList<CowItemDto> Items { get; set; }
    }
}
