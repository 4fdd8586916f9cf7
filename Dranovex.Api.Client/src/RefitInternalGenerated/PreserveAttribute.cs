namespace Dranovex.Api.Client.RefitInternalGenerated
{
    using System;
    using Refit;

    /// <summary>
    /// An attribute that can be used to preserve code from being trimmed
    /// or erased as part of an optimization step.
    /// </summary>
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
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
    sealed class PreserveAttribute : Attribute
    {
        /// <summary>
        /// Instructs the code remover to keep all the instance members
        /// in the attributed type when set to true
        /// </summary>
        public bool AllMembers;

        /// <summary>
        /// Instructs the code remover to keep the attributed element
        /// when used in conjunction with the Condtional property
        /// </summary>
        public bool Conditional;
    }
}
