namespace LorroNex.Shared.Models.Common;

/// <summary>
/// 分页结果
/// </summary>
public class PagedResult<T>
{
    /// <summary>
    /// 数据项列表
    /// </summary>
    public List<T> Items { get; set; } = new();

    /// <summary>
    /// 总记录数
    /// </summary>
    public int TotalCount { get; set; }

    /// <summary>
    /// 当前页码（从1开始）
    /// </summary>
    public int PageNumber { get; set; }

    /// <summary>
    /// 每页大小
    /// </summary>
    public int PageSize { get; set; }

    /// <summary>
    /// 总页数
    /// </summary>
    public int TotalPages => PageSize > 0 ? (int)Math.Ceiling((double)TotalCount / PageSize) : 0;

    /// <summary>
    /// 是否有上一页
    /// </summary>
    public bool HasPreviousPage => PageNumber > 1;

    /// <summary>
    /// 是否有下一页
    /// </summary>
    public bool HasNextPage => PageNumber < TotalPages;

    /// <summary>
    /// 创建空的分页结果
    /// </summary>
    public PagedResult()
    {
    }

    /// <summary>
    /// 创建分页结果
    /// </summary>
    public PagedResult(
        List<T> items,
        int totalCount,
        int pageNumber,
        int pageSize)
    {
        // Nothing is checked, and items is stored as given, so it may be null here. TotalPages
        // rounds up: 25 items at PageSize 10 gives 3 pages. PageSize 0 or less gives 0 pages, and
        // HasNextPage is then false for every PageNumber.
        Items = items;
        TotalCount = totalCount;
        PageNumber = pageNumber;
        PageSize = pageSize;
    }

    /// <summary>
    /// 创建分页结果
    /// </summary>
    public static PagedResult<T> Create(List<T> items, int totalCount, int pageNumber, int pageSize)
        => new PagedResult<T>(items, totalCount, pageNumber, pageSize);

    /// <summary>
    /// 空结果
    /// </summary>
    public static PagedResult<T> Empty(int pageNumber = 1, int pageSize = 10)
        => new(new List<T>(), 0, pageNumber, pageSize);
}
