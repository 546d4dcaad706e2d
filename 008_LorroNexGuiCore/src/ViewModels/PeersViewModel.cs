/*
 * Keeps the peer list fetched from the local API service and filters it through the base class
 * Matches hook. RefreshAsync, also bound to RefreshCommand, replaces all items in one call and
 * then reapplies the filter. IsRefreshing turns back reentrant calls and disables the command
 * while a fetch is in flight. A failed fetch is logged at debug level and leaves the previous list
 * in place. The static helpers hand formatting to Formatter.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Collections;
using LorroNex.Gui.Core.Converters;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

public partial class PeersViewModel : FilterableCollectionViewModel<PeerInfo>
{
    private readonly ILocalApiService _localApiService;
    private readonly ILogger<PeersViewModel>? _logger;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RefreshCommand))]
    private bool _isRefreshing;

    public RangeObservableCollection<PeerInfo> Peers => Items;
    public RangeObservableCollection<PeerInfo> FilteredPeers => FilteredItems;

    public PeersViewModel(ILocalApiService localApiService, ILogger<PeersViewModel>? logger = null)
    {
        _localApiService = localApiService;
        _logger = logger;

        RefreshCommand = new AsyncRelayCommand(RefreshAsync, () => !IsRefreshing);
    }

    public IAsyncRelayCommand RefreshCommand { get; }

    public async Task RefreshAsync()
    {
        // This early return covers direct calls. The command already disables itself through its
        // predicate while a refresh runs.
        if (IsRefreshing) return;

        IsRefreshing = true;
        try
        {
            var peers = await _localApiService.GetPeersAsync();
            Peers.ReplaceAll(peers);
            ApplyFilter();
        }
        catch (Exception ex)
        {
            // Ignore refresh errors silently but log them
            _logger?.LogDebug(ex, "[Peers] Failed to refresh peers");
        }
        finally
        {
            // The reset sits in finally so that an exception cannot leave the command disabled.
            IsRefreshing = false;
        }
    }

    /// <summary>
    /// Hostname, public key, OS and platform match case-insensitively. IP and endpoint use the
    /// plain Contains, which is ordinal and case-sensitive.
    /// </summary>
    protected override bool Matches(PeerInfo p, string searchText) =>
        (p.Hostname?.Contains(searchText, StringComparison.OrdinalIgnoreCase) ?? false)
        || (p.VirtualIp?.Contains(searchText) ?? false)
        || (p.VirtualIpv6?.Contains(searchText) ?? false)
        || (p.PublicKey?.Contains(searchText, StringComparison.OrdinalIgnoreCase) ?? false)
        || (p.Endpoint?.Contains(searchText) ?? false)
        || (p.OsName?.Contains(searchText, StringComparison.OrdinalIgnoreCase) ?? false)
        || (p.Platform?.Contains(searchText, StringComparison.OrdinalIgnoreCase) ?? false);

    public static string FormatBytes(long bytes) => Formatter.FormatBytes(bytes);
    public static string FormatLastHandshake(DateTime lastHandshake) => Formatter.FormatRelativeTime(lastHandshake);
}
