/*
 * Declares an attribute with two public flags and no behavior of its own, which can mark classes,
 * structs, enums, constructors, methods, properties, fields, events, interfaces and delegates.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Dranovex.Mobile.Android.RefitInternalGenerated
{
    [AttributeUsage(
        AttributeTargets.Class
        | AttributeTargets.Struct
        | AttributeTargets.Enum
        | AttributeTargets.Constructor
        | AttributeTargets.Method
        | AttributeTargets.Property
        | AttributeTargets.Field
        | AttributeTargets.Event
        | AttributeTargets.Interface
        | AttributeTargets.Delegate)]
    [ExcludeFromCodeCoverage]
    sealed class PreserveAttribute : Attribute
    {
        public bool AllMembers;
        public bool Conditional;
    }
}
