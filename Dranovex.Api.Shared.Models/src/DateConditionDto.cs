/*
 * Carries one optional date value and has no behavior.
 */
using System;

namespace Dranovex.Api.Shared.Models
{
    public class DateConditionDto
    {
        public DateTimeOffset? DateOf { get; set; }
    }
}
