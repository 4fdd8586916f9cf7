/*
 * Names an item in a sum by name and number. Index starts at -1 until a position is assigned.
 */
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class SumItemReferenceDto
    {
        public string ItemName { get; set; }
        public int ItemNumber { get; set; }
        public int Index { get; set; } = -1;
    }
}
