/*
 * Appends a find pair to the base query; a null Find is sent as an empty value, "&find=".
 */
using System;

namespace Dranovex.Api.Shared.Models
{
    public class QueryDto : BaseQueryDto
    {
        public string Find { get; set; }
        public override string AsQueryString()
        {
            return base.AsQueryString() + $"&find={Uri.EscapeDataString(Find ?? string.Empty)}";
        }
    }
}
