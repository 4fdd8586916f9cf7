/*
 * Carries no data; only its presence on a target matters.
 */
using System;

namespace Dranovex.Api.Shared.Validation
{
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class SwaggerExcludeAttribute : Attribute
    {
    }
}
