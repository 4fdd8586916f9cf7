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
    /// Two overloads hit the same route: one returns a plain collection and one returns pages. The
    /// route's {dairyId} and {companyId} have no matching parameter.
    /// </summary>
    public interface IWidgetTemplatesClient
    {
        [Get("/dairies/{dairyId}/widgettemplates")]
        Task<RestResult<CollectionDto<WidgetTemplateDto>>> GetDairyWidgetTemplatesAsync(DomainType? domainType = null,
            bool includeDeleted = false);

        /// <summary>
        /// Argument order is pageSize and then page, which is the reverse of usual usage.
        /// </summary>
        [Get("/dairies/{dairyId}/widgettemplates")]
        Task<RestResult<PaginatedResult<WidgetTemplateDto>>> GetDairyWidgetTemplatesAsync(int pageSize, int page,
            DomainType? domainType = null, bool includeDeleted = false);

        [Get("/companies/{companyId}/widgettemplates")]
        Task<RestResult<CollectionDto<WidgetTemplateDto>>> GetCompanyWidgetTemplatesAsync(DomainType? domainType = null,
            bool includeDeleted = false);

        /// <summary>
        /// Paged company overload; as with the dairy overload, pageSize comes before page.
        /// </summary>
        [Get("/companies/{companyId}/widgettemplates")]
        Task<RestResult<PaginatedResult<WidgetTemplateDto>>> GetCompanyWidgetTemplatesAsync(int pageSize, int page,
            DomainType? domainType = null, bool includeDeleted = false);
    }
}
