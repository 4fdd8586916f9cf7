/*
 * Base for query objects that turn their paging values into an ampersand-joined query string,
 * which derived types extend.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Dranovex.Api.Shared.Models
{
    public abstract class BaseQueryDto
    {
        public const string ParameterDelimiter = "&";

        [Range(0, int.MaxValue)] public int? Page { get; set; }
        [Range(0, int.MaxValue)] public int? PageSize { get; set; }

        public virtual string AsQueryString()
        {
            var queryResult = new List<string>();

            // Zero passes the Range check but is dropped here, as is null: Page 2 with PageSize 0
            // gives only Page=2.
            if (Page != null && Page > 0) queryResult.Add($"{nameof(Page)}={Page}");
            if (PageSize != null && PageSize > 0) queryResult.Add($"{nameof(PageSize)}={PageSize}");

            // An empty result lets derived types filter the base part out.
            if (queryResult.Count == 0) return string.Empty;
            if (queryResult.Count == 1) return queryResult[0];

            return string.Join(ParameterDelimiter, queryResult);
        }
    }
}
