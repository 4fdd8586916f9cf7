/*
 * Tags any target, possibly more than once, with a ConsumedBy value and a description, both of
 * which the constructor discards, so instances hold no data.
 */
using System;

namespace Dranovex.Api.Shared.Validation
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class ConsumerAttribute : Attribute
    {
        public ConsumerAttribute(ConsumedBy consumer, string description = "")
        {
        }
    }
}
