using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.Extensions.Logging;
using LorroNex.Gui.Core.Collections;
using LorroNex.Gui.Core.Models;
using LorroNex.Gui.Core.Services;

namespace LorroNex.Gui.Core.ViewModels;

public partial class NodesViewModel : FilterableCollectionViewModel<NodeInfo>
{
    private readonly ILocalApiService  _localApiService;
    private readonly RemoteApiService _remoteApiService;
    private readonly ILogger<NodesViewModel>? _logger;

    [ObservableProperty]
    [NotifyCanExecuteChangedFor(nameof(RefreshNodesCommand))]
    private bool _isRefreshing;

    /// <summary>
    /// Signature of the most recently applied list so a refresh only touches
    /// the collection when something visible changed.
    /// </summary>
    private string? _lastListSignature;

    public RangeObservableCollection<NodeInfo> Nodes => Items;
    public RangeObservableCollection<NodeInfo> FilteredNodes => FilteredItems;

    public NodesViewModel(
        ILocalApiService localApiService,
        RemoteApiService remoteApiService,
        ILogger<NodesViewModel>? logger = null)
    {
        _localApiService = localApiService;
        _remoteApiService = remoteApiService;
        _logger = logger;

        RefreshNodesCommand = new AsyncRelayCommand(RefreshAsync, () => !IsRefreshing);
    }

    public IAsyncRelayCommand RefreshNodesCommand { get; }

    /// <summary>
    /// Pulls the node list (remote first, local fallback) and pushes new items
    /// into <see cref="Items"/> via <see cref="RangeObservableCollection{T}.ReplaceAll"/>.
    /// A value-based signature comparison skips the collection mutation when
    /// nothing shown has changed.
    /// </summary>
    public async Task RefreshAsync()
    {
        // Guards direct callers too, since the command only disables itself while IsRefreshing is
        // true.
        if (IsRefreshing) return;

        IsRefreshing = true;
        try
        {
            // Try remote API first (self/peers)
            var remoteNodes = await _remoteApiService.GetSelfPeersAsync();
            // Only a null remote result falls back to the local service. An empty remote list is
            // applied as it is.
            var nodes = remoteNodes ?? await _localApiService.GetNodesAsync();

            var signature = BuildListSignature(nodes);
            // The count check also forces a rewrite if Nodes was changed elsewhere after the
            // signature was stored.
            if (string.Equals(signature, _lastListSignature, StringComparison.Ordinal)
                && Nodes.Count == nodes.Count)
            {
                // No visible change — skip collection mutation.
                return;
            }

            Nodes.ReplaceAll(nodes);
            ApplyFilter();
            // Stored only after the collection and filter update succeed, so a failure there makes
            // the next refresh try again.
            _lastListSignature = signature;
        }
        catch (Exception ex)
        {
            // Ignore refresh errors silently but log them
            _logger?.LogDebug(ex, "[Nodes] Failed to refresh nodes");
        }
        finally
        {
            // In finally, so neither an exception nor the no-change return leaves the command
            // disabled.
            IsRefreshing = false;
        }
    }

    public override void Clear()
    {
        base.Clear();
        // Forget the signature so the next refresh repopulates even when the list is unchanged.
        _lastListSignature = null;
    }

    private static string BuildListSignature(IReadOnlyList<NodeInfo> nodes)
    {
        // Only fields that drive row visuals or selection identity matter.
        var sb = new System.Text.StringBuilder(nodes.Count * 64);
        foreach (var n in nodes)
        {
            sb.Append(n.NodeId).Append('|')
              .Append(n.Hostname).Append('|')
              .Append(n.VirtualIp).Append('|')
              .Append(n.VirtualIpv6).Append('|')
              .Append(n.IsOnline ? '1' : '0').Append('|')
              .Append(n.IsSubnetRouter ? '1' : '0').Append('|')
              .Append(n.ConnectionMode).Append('|')
              .Append(n.OsName).Append('|')
              .Append(n.Platform).Append('|')
              .Append(n.LastSeen?.Ticks ?? 0).Append(';');
        }
        return sb.ToString();
    }

    /// <summary>
    /// Hostname and NodeId match case-insensitively, and the IP fields match case-sensitively. A
    /// null field never matches.
    /// </summary>
    protected override bool Matches(NodeInfo n, string searchText) =>
        (n.Hostname?.Contains(searchText, StringComparison.OrdinalIgnoreCase) ?? false)
        || (n.VirtualIp?.Contains(searchText) ?? false)
        || (n.VirtualIpv6?.Contains(searchText) ?? false)
        || (n.NodeId?.Contains(searchText, StringComparison.OrdinalIgnoreCase) ?? false);
}
