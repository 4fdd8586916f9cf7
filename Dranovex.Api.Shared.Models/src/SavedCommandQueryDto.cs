/*
 * Adds StartsWith to the QueryDto query string.
 */
using System.Collections.Generic;

namespace Dranovex.Api.Shared.Models
{
    public class SavedCommandQueryDto : QueryDto
    {
        /// <summary>
        /// With Find "ab" and StartsWith "x", the base string is followed by "&amp;StartsWith=x".
        /// When StartsWith is null, the result still ends with "&amp;".
        /// </summary>
        public string AsQueryString()
        {
            string baseQuery = base.AsQueryString();

            List<string> extraQueryParams = new List<string>();
            if (StartsWith != null)
            {
                extraQueryParams.Add("StartsWith=" + StartsWith);
            }

            string extraQuery = string.Join("&", extraQueryParams);
            return baseQuery + "&" + extraQuery;
        }

        public string StartsWith { get; set; }
    }
}
