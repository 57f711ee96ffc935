// Stand-in for ABP's Volo.Abp.Ddd.Application.Contracts DTOs (not served by NuGet here):
// the paging request, the paged result and paging a query by a request.
namespace Volo.Abp.Application.Dtos;

public class PagedAndSortedResultRequestDto
{
    public int SkipCount { get; set; }
    public int MaxResultCount { get; set; } = 10;
    public string Sorting { get; set; }
}

public class PagedResultDto<T>
{
    public long TotalCount { get; set; }
    public IReadOnlyList<T> Items { get; set; } = new List<T>();

    public PagedResultDto()
    {
    }

    public PagedResultDto(long totalCount, IReadOnlyList<T> items)
    {
        TotalCount = totalCount;
        Items = items;
    }
}

public static class PagedResultRequestExtensions
{
    public static IQueryable<T> PageBy<T>(this IQueryable<T> query, PagedAndSortedResultRequestDto request)
    {
        return query.PageBy(request.SkipCount, request.MaxResultCount);
    }
}
