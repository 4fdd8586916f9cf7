/*
 * Lists widget templates at dairy and company level. The collection overloads call the /all routes
 * and the paged overloads call the bare routes, and both can be filtered by an optional
 * domainType.
 */
using System.Threading.Tasks;
using Refit;
using Dranovex.Api.Client.Result;
using Dranovex.Api.Shared.Models;
using Dranovex.Api.Shared.Models.Ops;
using Dranovex.Models;
using Dranovex.Models.Ops;

namespace Dranovex.Api.Client.Clients.Interfaces
{
    /// <summary>
    /// Two overloads at each level: one returns a plain collection and one returns pages.
    /// </summary>
    public interface IWidgetTemplatesClient
    {
        /// <summary>
        /// A null domainType is left out of the query string, and includeDeleted defaults to false.
        /// </summary>
        [Get("/widgets/dairy/all")]
        Task<RestResult<CollectionDto<WidgetTemplateDto>>> GetDairyWidgetTemplatesAsync(DomainType? domainType = null,
            bool includeDeleted = false);

        /// <summary>
        /// pageSize comes before page and both are int, so swapped arguments still compile but
        /// request a different page.
        /// </summary>
        [Get("/widgets/dairy")]
        Task<RestResult<PaginatedResult<WidgetTemplateDto>>> GetDairyWidgetTemplatesAsync(int pageSize, int page,
            DomainType? domainType = null, bool includeDeleted = false);

        [Get("/widgets/company/all")]
        Task<RestResult<CollectionDto<WidgetTemplateDto>>> GetCompanyWidgetTemplatesAsync(DomainType? domainType = null,
            bool includeDeleted = false);

        [Get("/widgets/company")]
        Task<RestResult<PaginatedResult<WidgetTemplateDto>>> GetCompanyWidgetTemplatesAsync(int pageSize, int page,
            DomainType? domainType = null, bool includeDeleted = false);
    }
}
