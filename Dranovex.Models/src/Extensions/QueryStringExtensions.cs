using System;
using System.Collections.Generic;
using System.Linq;

namespace Dranovex.Models.Extensions
{
    /// <summary>
    /// Builds query-string parts from a list of values; a null or empty list gives an empty string.
    /// </summary>
    public static class QueryStringExtensions
    {
        /// <summary>
        /// One parameter per value: name=a&amp;name=b.
        /// </summary>
        public static string ToQueryString<T>(this IEnumerable<T> values, string name)
        {
            return values == null
                ? string.Empty
                : string.Join("&", values.Select(v => $"{name}={Uri.EscapeDataString(v.ToString())}"));
        }

        /// <summary>
        /// One parameter holding every value: name=a,b.
        /// </summary>
        public static string ToSingleParameterQueryString<T>(this IEnumerable<T> values, string name)
        {
            return values == null || !values.Any()
                ? string.Empty
                : $"{name}={Uri.EscapeDataString(string.Join(",", values))}";
        }
    }
}
