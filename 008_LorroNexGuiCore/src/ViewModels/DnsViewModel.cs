/*
 * Loads DNS cache entries from the local API into the inherited full list, then re-filters them
 * into the displayed list, and exposes refresh and clear commands. Both commands share the IsBusy
 * flag: while it is set, both report that they cannot execute, and each method also returns early
 * if it is already busy. Clearing calls the API's clear operation and then reuses the same core
 * refresh without touching the flag again. Failures are only logged at debug level, and a failed
 * fetch leaves both lists as they were.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

/// <summary>
/// DNS 缓存 ViewModel。
/// </summary>
public partial class DnsViewModel : FilterableCollectionViewModel<DnsCacheEntry>
{
    private readonly ILocalApiService _localApiService;
    private readonly ILogger<DnsViewModel>? _logger;

    /// <summary>
    /// Changing this flag re-evaluates CanExecute for both commands, so neither can start while the
    /// other is running.
    /// </summary>
    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RefreshCommand))]
    [NotifyCanExecuteChangedFor(nameof(ClearCacheCommand))]
    private bool _isBusy;

    public DnsViewModel(ILocalApiService localApiService, ILogger<DnsViewModel>? logger = null)
    {
        _localApiService = localApiService;
        _logger = logger;

        RefreshCommand = new AsyncRelayCommand(RefreshAsync, () => !IsBusy);
        ClearCacheCommand = new AsyncRelayCommand(ClearCacheAsync, () => !IsBusy);
    }

    /// <summary>DNS 缓存条目集合。</summary>
    public Collections.RangeObservableCollection<DnsCacheEntry> DnsCacheEntries => Items;

    /// <summary>过滤后的 DNS 缓存条目集合。</summary>
    public Collections.RangeObservableCollection<DnsCacheEntry> FilteredEntries => FilteredItems;
    public IAsyncRelayCommand RefreshCommand { get; }
    public IAsyncRelayCommand ClearCacheCommand { get; }

    /// <summary>刷新 DNS 缓存列表。</summary>
    public async Task RefreshAsync()
    {
        // Guards direct calls to this public method, which skip the command's CanExecute check.
        if (IsBusy) return;
        IsBusy = true;
        try
        {
            await RefreshCoreAsync();
        }
        finally
        {
            IsBusy = false;
        }
    }

    /// <summary>
    /// Leaves IsBusy alone so ClearCacheAsync can call it while holding the flag. Calling
    /// RefreshAsync there would return at once, because IsBusy is already true.
    /// </summary>
    private async Task RefreshCoreAsync()
    {
        try
        {
            var entries = await _localApiService.GetDnsCacheAsync();
            DnsCacheEntries.ReplaceAll(entries);
            // Without re-filtering, FilteredEntries would keep showing the previous entries under
            // the current search text.
            ApplyFilter();
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[DNS] Failed to refresh DNS cache");
        }
    }

    /// <summary>清除 DNS 缓存并刷新列表。</summary>
    private async Task ClearCacheAsync()
    {
        if (IsBusy) return;
        IsBusy = true;
        try
        {
            await _localApiService.ClearDnsCacheAsync();
            await RefreshCoreAsync();
        }
        catch (Exception ex)
        {
            _logger?.LogDebug(ex, "[DNS] Failed to clear DNS cache");
        }
        finally
        {
            IsBusy = false;
        }
    }

    protected override bool Matches(DnsCacheEntry e, string searchText) =>
        e.Domain?.Contains(searchText, StringComparison.OrdinalIgnoreCase) == true ||
        (e.IpAddress?.Contains(searchText) ?? false);
}
