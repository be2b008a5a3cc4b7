/*
 * Paging contract: exposes the current page and accepts total pages and result count.
 */
namespace MelneTor.Screens
{
    public interface IPageableScreen
    {
        int CurrentPageNum { get; }
        void SetDataRepeaterTotalPages(int totalPages, int totalResultCount);
    }
}
