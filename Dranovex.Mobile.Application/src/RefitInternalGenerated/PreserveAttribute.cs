/*
 * Declares an attribute with two public flags that can be placed on classes, members, enums,
 * structs and other elements; it has no logic of its own.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Net.Http;

namespace Dranovex.Mobile.Application.RefitInternalGenerated
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Constructor | AttributeTargets.Delegate | AttributeTargets.Enum | AttributeTargets.Event | AttributeTargets.Field | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Struct)]
    [ExcludeFromCodeCoverage]
    internal sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;

        public bool Conditional;
    }
}
