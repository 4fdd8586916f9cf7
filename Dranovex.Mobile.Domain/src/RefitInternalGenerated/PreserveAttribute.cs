/*
 * Declares a marker attribute with no behaviour of its own, applicable to types, constructors,
 * members, interfaces and delegates, carrying two boolean flags.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dranovex.Mobile.Domain.RefitInternalGenerated {
    [SuppressMessage("Microsoft.Naming", "CA707")]
    [AttributeUsage(
        AttributeTargets.Enum |
        AttributeTargets.Constructor |
        AttributeTargets.Event |
        AttributeTargets.Field |
        AttributeTargets.Method |
        AttributeTargets.Property |
        AttributeTargets.Interface |
        AttributeTargets.Delegate |
        AttributeTargets.Class |
        AttributeTargets.Struct)]
    [ExcludeFromCodeCoverage]
    internal sealed class PreserveAttribute : Attribute {
#pragma warning disable
        /// <summary>
        /// Both flags are public fields, so an attribute usage can set them as named arguments;
        /// warnings are suppressed around their declarations.
        /// </summary>
        public bool AllMembers;
        public bool Conditional;
#pragma warning restore
    }
}
