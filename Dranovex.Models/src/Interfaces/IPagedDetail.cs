/*
 * Paging figures: page size, current page, and totals of pages and items.
 */
namespace Dranovex.Models.Interfaces
{
    public interface IPagedDetail
    {
        int PageSize { get; set; }

        int CurrentPage { get; set; }

        int TotalPages { get; set; }

        int TotalItems { get; set; }
    }
}
