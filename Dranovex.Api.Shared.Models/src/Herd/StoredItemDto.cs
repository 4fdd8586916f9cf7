/*
 * An item value as an untyped object, tagged with its value type.
 */
using Dranovex.Models.Herd;
using System;

namespace Dranovex.Api.Shared.Models.Herd
{
    public class StoredItemDto
    {
        public object Value { get; set; }
        public ItemValueType ValueType { get; set; }
    }
}
