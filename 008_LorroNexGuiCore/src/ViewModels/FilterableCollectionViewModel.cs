using CommunityToolkit.Mvvm.ComponentModel;
using LorroNex.Gui.Core.Collections;

namespace LorroNex.Gui.Core.ViewModels;

/// <summary>
/// 可搜索过滤的集合 ViewModel 基类。
/// 将「<see cref="Items"/>(原始数据) → <see cref="FilteredItems"/>(过滤后展示)」的
/// 过滤机制统一收口：搜索文本变化时自动触发过滤，子类只需实现 <see cref="Matches"/> 匹配谓词。
/// 项列表统一使用 <see cref="RangeObservableCollection{T}"/>，整体替换走 ReplaceAll，
/// 仅一次 Reset 通知，界面无闪烁。
/// </summary>
/// <typeparam name="T">列表项类型。</typeparam>
public abstract partial class FilterableCollectionViewModel<T> : ObservableObject
{
    /// <summary>原始数据集合（完整列表）。</summary>
    public RangeObservableCollection<T> Items { get; } = new();

    /// <summary>过滤后展示的集合。</summary>
    public RangeObservableCollection<T> FilteredItems { get; } = new();

    [ObservableProperty]
    private string _searchText = string.Empty;

    /// <summary>过滤后是否为空（用于列表/空状态切换）。</summary>
    public bool IsEmpty => FilteredItems.Count == 0;

    /// <summary>搜索文本变化时自动重新过滤。</summary>
    partial void OnSearchTextChanged(string value) => ApplyFilter();

    /// <summary>
    /// 根据 <see cref="SearchText"/> 与 <see cref="Matches"/> 重建过滤集合。
    /// 搜索为空时直接展示全部；否则一次性收集并整体替换，保证单次 Reset 通知。
    /// </summary>
    protected void ApplyFilter()
    {
        // Whitespace-only text counts as no search and shows every item; otherwise Matches
        // receives the text untrimmed.
        IEnumerable<T> source = string.IsNullOrWhiteSpace(SearchText)
            ? Items
            : Items.Where(i => Matches(i, SearchText));
        FilteredItems.ReplaceAll(source);
        // IsEmpty is computed, so its change must be raised by hand after each rebuild.
        OnPropertyChanged(nameof(IsEmpty));
    }

    /// <summary>
    /// 清空列表（原始集合 + 过滤集合），带回 IsEmpty 通知。
    /// 需要额外清理自身状态的子类应覆写此方法并在末尾调用 base.Clear()。
    /// </summary>
    public virtual void Clear()
    {
        // SearchText is kept, so it applies again at the next ApplyFilter.
        Items.Clear();
        FilteredItems.Clear();
        OnPropertyChanged(nameof(IsEmpty));
    }

    /// <summary>判断单个项是否匹配当前搜索文本（由子类实现）。</summary>
    protected abstract bool Matches(T item, string searchText);
}
