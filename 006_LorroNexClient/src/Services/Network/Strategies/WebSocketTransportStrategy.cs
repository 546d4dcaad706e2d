using System.Diagnostics;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// WireGuard over a WebSocket link, used when UDP and TCP are both blocked. The peer has to
/// report a ws:// or wss:// endpoint.
/// </summary>
public class WebSocketTransportStrategy : IConnectionStrategy
{
    private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(6);
    private static readonly TimeSpan HandshakeWait = TimeSpan.FromSeconds(6);

    private readonly INetworkManager _networkManager;
    private readonly IWebSocketTransportService? _webSocketTransport;
    private readonly INatTraversalOrchestrator? _orchestrator;

    public string Name => "WS-Relay";

    public int Priority => 4;

    public bool IsAvailable => _webSocketTransport != null;

    public WebSocketTransportStrategy(INetworkManager networkManager, IWebSocketTransportService? webSocketTransport, INatTraversalOrchestrator? orchestrator = null)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));
        _webSocketTransport = webSocketTransport;
        _orchestrator = orchestrator;
    }

    public async Task<ConnectionResult> TryConnectAsync(PeerInfo peer, CancellationToken cancellationToken = default)
    {
        if (_webSocketTransport == null)
            return ConnectionResult.FailureResult("WebSocket transport not available");

        // Duplicate URLs are removed, keeping the order the peer reported them in.
        var urls = StrategyHelpers.GetSchemeEndpoints(peer, "ws", "wss");
        if (urls.Count == 0)
            return ConnectionResult.FailureResult("No WebSocket endpoint for peer");

        var sw = Stopwatch.StartNew();
        foreach (var url in urls)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // Each URL gets six seconds to connect, while the caller's token still applies.
            using var connectCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            connectCts.CancelAfter(ConnectTimeout);
            bool connected;
            try
            {
                connected = await _webSocketTransport.ConnectAsync(url, connectCts.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
            {
                connected = false;
            }
            if (!connected)
            {
                Log.Debug("[WS-Relay] Connect to {Url} for {NodeId} failed", url, peer.NodeId);
                continue;
            }

            // The mode is read before switching so a failed attempt can put it back.
            var previousMode = StrategyHelpers.CurrentModeString(_networkManager.GetPeerTransportStatus(peer.PublicKey));
            var startUtc = DateTime.UtcNow;
            _networkManager.RegisterTransportEndpoint(peer.PublicKey, url, "websocket");
            _networkManager.SetPeerTransportMode(peer.PublicKey, "websocket");

            // The handshake must be newer than startUtc and seen while the WebSocket flag is set.
            var ok = await StrategyHelpers.WaitForHandshakeAsync(
                _networkManager, peer.PublicKey, startUtc, HandshakeWait, s => s.IsWebSocketConnected, cancellationToken).ConfigureAwait(false);
            if (ok)
            {
                // Elapsed spans every URL tried so far.
                sw.Stop();
                return ConnectionResult.SuccessResult("websocket", sw.Elapsed, url);
            }

            // Restores the previous mode and drops the link; the loop then tries the next URL.
            _networkManager.SetPeerTransportMode(peer.PublicKey, previousMode);
            _webSocketTransport.Disconnect();
        }

        // Reached when no URL connected or none of them produced a handshake.
        return ConnectionResult.FailureResult("No WireGuard handshake over WebSocket");
    }
}
