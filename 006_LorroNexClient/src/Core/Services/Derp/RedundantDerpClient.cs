using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Client.Models;
using LorroNex.Client.Services;
using LorroNex.Client.Services.Derp;
using Serilog;

namespace LorroNex.Client.Core.Services.Derp;

/// <summary>
/// DERP client that keeps connections to two DERP servers at once. The server list is split
/// into two disjoint halves, each served by its own <see cref="DerpClient"/>; the node stays
/// reachable while either connection is up. Sends go through the first connected client.
/// With a single server it behaves like one DerpClient.
/// </summary>
public class RedundantDerpClient : IDerpClient
{
    /// <summary>
    /// Servers is settable because UpdateServers hands each client a new group.
    /// </summary>
    private sealed class Inner
    {
        public required DerpClient Client { get; init; }
        public required List<DerpServerInfo> Servers { get; set; }
    }

    private readonly List<Inner> _inner = new();
    private readonly object _stateLock = new();
    /// <summary>
    /// The last aggregate state reported. It starts false, so the first connection that comes up
    /// raises ConnectionChanged.
    /// </summary>
    private bool _lastConnected;
    private bool _disposed;

    public RedundantDerpClient(
        List<DerpServerInfo> derpServers,
        bool skipSslCertificateValidation = false,
        List<string>? subprotocols = null,
        CustomDerpServerSelector? customServerSelector = null)
    {
        // A null or empty list yields no inner clients. IsConnected is then false, and calls that
        // need Primary() throw InvalidOperationException.
        foreach (var group in Split(derpServers ?? new List<DerpServerInfo>()))
        {
            var client = new DerpClient(group, skipSslCertificateValidation, subprotocols, customServerSelector);
            // Inner events are re-raised with this object as sender. ConnectionChanged is not
            // forwarded one-to-one; it is aggregated in OnInnerConnectionChanged.
            client.MessageReceived += (_, e) => MessageReceived?.Invoke(this, e);
            client.PacketReceived += (_, e) => PacketReceived?.Invoke(this, e);
            client.PeerGone += (_, e) => PeerGone?.Invoke(this, e);
            client.ConnectionChanged += OnInnerConnectionChanged;
            _inner.Add(new Inner { Client = client, Servers = group });
        }
    }

    public event EventHandler<DerpMessageEventArgs>? MessageReceived;
    public event EventHandler<DerpPacketEventArgs>? PacketReceived;
    public event EventHandler<DerpConnectionChangedEventArgs>? ConnectionChanged;
    public event EventHandler<DerpPeerGoneEventArgs>? PeerGone;

    /// <summary>True while any inner connection is up.</summary>
    public bool IsConnected => _inner.Any(i => i.Client.IsConnected);

    /// <summary>Per inner connection: its current (or first) server, whether it is up, and its metrics.</summary>
    public IEnumerable<(DerpServerInfo Server, bool IsConnected, DerpConnectionMetrics Metrics)> GetInnerMetrics()
        => _inner.Select(i => (i.Client.GetCurrentServer() ?? i.Servers[0], i.Client.IsConnected, i.Client.GetMetrics())).ToList();

    public void SetNodePrivateKey(string nodePrivateKeyBase64)
    {
        foreach (var i in _inner) i.Client.SetNodePrivateKey(nodePrivateKeyBase64);
    }

    /// <summary>
    /// Connects every inner client in parallel. Succeeds when at least one connects; the ones
    /// that failed keep retrying in the background. Throws the first error when all fail.
    /// </summary>
    public async Task ConnectAsync(string nodePublicKey, CancellationToken cancellationToken = default)
    {
        // Each attempt catches its own exception, including cancellation, so WhenAll waits for
        // every client instead of faulting on the first error.
        var attempts = _inner.Select(async i =>
        {
            try
            {
                await i.Client.ConnectAsync(nodePublicKey, cancellationToken).ConfigureAwait(false);
                return (Inner: i, Error: (Exception?)null);
            }
            catch (Exception ex)
            {
                return (Inner: i, Error: ex);
            }
        }).ToList();
        var results = await Task.WhenAll(attempts).ConfigureAwait(false);

        if (results.All(r => r.Error != null))
            throw results[0].Error!;

        foreach (var (inner, error) in results.Where(r => r.Error != null))
        {
            Log.Warning("Redundant DERP connection via {Servers} failed ({Message}), retrying in background",
                string.Join(",", inner.Servers.Select(s => s.Id)), error!.Message);
            // Background retries start only once at least one connection succeeded. When all fail,
            // nothing retries here.
            inner.Client.StartBackgroundReconnect(nodePublicKey);
        }
    }

    public async Task DisconnectAsync()
    {
        await Task.WhenAll(_inner.Select(i => i.Client.DisconnectAsync())).ConfigureAwait(false);
    }

    public Task ReconnectToServerAsync(string serverId, CancellationToken cancellationToken = default)
    {
        // A server id found in no group goes to the primary client.
        var owner = _inner.FirstOrDefault(i => i.Servers.Any(s => s.Id == serverId)) ?? Primary();
        return owner.Client.ReconnectToServerAsync(serverId, cancellationToken);
    }

    public void ReconnectNow()
    {
        foreach (var i in _inner) i.Client.ReconnectNow();
    }

    public Task ForceReconnectAsync(string reason)
        => Task.WhenAll(_inner.Select(i => i.Client.ForceReconnectAsync(reason)));

    public void InvalidateLatencyCache()
    {
        foreach (var i in _inner) i.Client.InvalidateLatencyCache();
    }

    public Task SendAsync(string targetNodeId, byte[] data, CancellationToken cancellationToken = default)
        => SendViaAsync(c => c.SendAsync(targetNodeId, data, cancellationToken));

    public Task SendPacketAsync(string peerPublicKey, byte[] data, CancellationToken cancellationToken = default)
        => SendViaAsync(c => c.SendPacketAsync(peerPublicKey, data, cancellationToken));

    public Task SendKeepaliveAsync(string targetNodeId, CancellationToken cancellationToken = default)
        => SendViaAsync(c => c.SendKeepaliveAsync(targetNodeId, cancellationToken));

    public DerpConnectionStatus GetStatus()
    {
        var status = Primary().Client.GetStatus();
        // Overwritten with the aggregate, because the primary alone may be down while another
        // connection is up.
        status.IsConnected = IsConnected;
        foreach (var other in _inner.Where(i => !ReferenceEquals(i, Primary())))
        {
            var s = other.Client.GetStatus();
            status.BytesSent += s.BytesSent;
            status.BytesReceived += s.BytesReceived;
            // Byte counters are summed across clients. Relays already listed by the primary are
            // not added twice.
            status.ActiveRelays.AddRange(s.ActiveRelays.Where(r => !status.ActiveRelays.Contains(r)));
        }
        return status;
    }

    public DerpServerInfo? GetCurrentServer() => Primary().Client.GetCurrentServer();

    public void UpdateServers(List<DerpServerInfo> servers)
    {
        // An empty or null list keeps the current servers.
        var groups = Split(servers ?? new List<DerpServerInfo>());
        if (groups.Count == 0) return;
        // The client count is fixed at construction. A client set built from one server uses only
        // groups[0], so for [a,b,c] it gets [a,c] and b is served by none.
        for (var n = 0; n < _inner.Count; n++)
        {
            // With fewer groups than clients (the list shrank to one server) both serve it.
            var group = groups[Math.Min(n, groups.Count - 1)];
            _inner[n].Servers = group;
            _inner[n].Client.UpdateServers(group);
        }
    }

    public void SetPowerSaveMode(bool enabled)
    {
        foreach (var i in _inner) i.Client.SetPowerSaveMode(enabled);
    }

    public void StartBackgroundReconnect(string nodePublicKey)
    {
        // Connected clients are left alone; only the ones that are down start retrying.
        foreach (var i in _inner.Where(i => !i.Client.IsConnected))
            i.Client.StartBackgroundReconnect(nodePublicKey);
    }

    public void StartHealthMonitor()
    {
        foreach (var i in _inner) i.Client.StartHealthMonitor();
    }

    public void SetServerSelector(IDerpServerSelector selector)
    {
        foreach (var i in _inner) i.Client.SetServerSelector(selector);
    }

    public async ValueTask DisposeAsync()
    {
        if (_disposed) return;
        _disposed = true;
        foreach (var i in _inner)
        {
            // Unsubscribed before disposal so a connection drop during disposal raises no
            // aggregate event.
            i.Client.ConnectionChanged -= OnInnerConnectionChanged;
            await i.Client.DisposeAsync().ConfigureAwait(false);
        }
        GC.SuppressFinalize(this);
    }

    public void Dispose()
    {
        if (_disposed) return;
        _disposed = true;
        foreach (var i in _inner)
        {
            i.Client.ConnectionChanged -= OnInnerConnectionChanged;
            i.Client.Dispose();
        }
        GC.SuppressFinalize(this);
    }

    /// <summary>Two disjoint halves (alternating entries), or one group for a single server.</summary>
    private static List<List<DerpServerInfo>> Split(List<DerpServerInfo> servers)
    {
        // [a,b,c,d,e] splits into [a,c,e] and [b,d]. Both halves keep the list's order.
        if (servers.Count == 0) return new List<List<DerpServerInfo>>();
        if (servers.Count == 1) return new List<List<DerpServerInfo>> { new(servers) };
        return new List<List<DerpServerInfo>>
        {
            servers.Where((_, n) => n % 2 == 0).ToList(),
            servers.Where((_, n) => n % 2 == 1).ToList()
        };
    }

    /// <summary>The first connected inner client, else the first one.</summary>
    private Inner Primary()
    {
        if (_inner.Count == 0)
            throw new InvalidOperationException("No DERP servers configured");
        // The primary can change as connections come and go, so callers should not hold on to it.
        return _inner.FirstOrDefault(i => i.Client.IsConnected) ?? _inner[0];
    }

    private async Task SendViaAsync(Func<DerpClient, Task> send)
    {
        // A snapshot of the connected clients, tried in list order.
        var connected = _inner.Where(i => i.Client.IsConnected).ToList();
        if (connected.Count == 0)
        {
            // With nothing connected, the send still goes through the first client so its own
            // error reaches the caller.
            await send(Primary().Client).ConfigureAwait(false);
            return;
        }
        // An error moves on to the next connection except on the last one, where it propagates.
        // Cancellation never moves on.
        for (var n = 0; n < connected.Count; n++)
        {
            try
            {
                await send(connected[n].Client).ConfigureAwait(false);
                return;
            }
            catch (Exception ex) when (n < connected.Count - 1 && ex is not OperationCanceledException)
            {
                Log.Debug(ex, "DERP send failed on one connection, trying the redundant one");
            }
        }
    }

    /// <summary>Raises ConnectionChanged only when the aggregate (any connection up) flips.</summary>
    private void OnInnerConnectionChanged(object? sender, DerpConnectionChangedEventArgs e)
    {
        bool connected;
        // The lock makes check-and-set atomic when both inner clients report at once. The event
        // itself is raised outside the lock.
        lock (_stateLock)
        {
            connected = IsConnected;
            if (connected == _lastConnected) return;
            _lastConnected = connected;
        }
        // When the aggregate comes up, the primary's current server is reported; when it goes
        // down, the server from the inner event is reported.
        var current = Primary().Client.GetCurrentServer();
        ConnectionChanged?.Invoke(this, new DerpConnectionChangedEventArgs
        {
            IsConnected = connected,
            ServerId = connected ? current?.Id : e.ServerId,
            ServerHostname = connected ? current?.Hostname : e.ServerHostname
        });
    }
}
