using System.Diagnostics;
using System.Net;
using Serilog;
using LorroNex.Client.Core.Services.NatTraversal;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// WireGuard over a TCP connection to the peer's TCP transport listener, for networks that
/// block UDP. The listener runs two ports above the peer's WireGuard port unless the peer
/// reports an explicit tcp:// endpoint.
/// </summary>
public class TcpDirectStrategy : IConnectionStrategy
{
    private const int TcpPortOffset = 2;
    private static readonly TimeSpan ConnectTimeout = TimeSpan.FromSeconds(4);
    private static readonly TimeSpan HandshakeWait = TimeSpan.FromSeconds(6);

    private readonly INetworkManager _networkManager;
    private readonly ITcpTransportService? _tcpTransport;
    private readonly INatTraversalOrchestrator? _orchestrator;

    public string Name => "TCP-Direct";

    public int Priority => 3;

    public bool IsAvailable => _tcpTransport != null;

    public TcpDirectStrategy(INetworkManager networkManager, ITcpTransportService? tcpTransport, INatTraversalOrchestrator? orchestrator = null)
    {
        _networkManager = networkManager ?? throw new ArgumentNullException(nameof(networkManager));
        _tcpTransport = tcpTransport;
        _orchestrator = orchestrator;
    }

    public async Task<ConnectionResult> TryConnectAsync(PeerInfo peer, CancellationToken cancellationToken = default)
    {
        if (_tcpTransport == null)
            return ConnectionResult.FailureResult("TCP transport not available");

        var targets = new List<IPEndPoint>();
        foreach (var e in StrategyHelpers.GetSchemeEndpoints(peer, "tcp"))
        {
            if (IPEndPoint.TryParse(e.Substring("tcp://".Length), out var ep) && !targets.Contains(ep))
                targets.Add(ep);
        }
        foreach (var ep in StrategyHelpers.GetUdpEndpoints(peer))
        {
            var tcpEp = new IPEndPoint(ep.Address, ep.Port + TcpPortOffset);
            if (ep.Port + TcpPortOffset <= IPEndPoint.MaxPort && !targets.Contains(tcpEp))
                targets.Add(tcpEp);
        }
        if (targets.Count == 0)
            return ConnectionResult.FailureResult("No TCP endpoint for peer");

        var sw = Stopwatch.StartNew();
        foreach (var target in targets)
        {
            cancellationToken.ThrowIfCancellationRequested();
            // The linked source lets each target time out after four seconds while still following
            // the caller's token.
            using var connectCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
            connectCts.CancelAfter(ConnectTimeout);
            bool connected;
            try
            {
                connected = await _tcpTransport.ConnectAsync(target, connectCts.Token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
            {
                connected = false;
            }
            if (!connected)
            {
                Log.Debug("[TCP-Direct] Connect to {Endpoint} for {NodeId} failed", target, peer.NodeId);
                continue;
            }

            // The mode is read before switching so it can be restored if no handshake comes.
            var previousMode = StrategyHelpers.CurrentModeString(_networkManager.GetPeerTransportStatus(peer.PublicKey));
            var startUtc = DateTime.UtcNow;
            _tcpTransport.RegisterPeerEndpoint(peer.PublicKey, target);
            _networkManager.RegisterTransportEndpoint(peer.PublicKey, target.ToString(), "tcp");
            _networkManager.SetPeerTransportMode(peer.PublicKey, "tcp");

            // The handshake must be newer than startUtc, which was taken before the mode switch,
            // and must be seen while the TCP flag is set.
            var ok = await StrategyHelpers.WaitForHandshakeAsync(
                _networkManager, peer.PublicKey, startUtc, HandshakeWait, s => s.IsTcpConnected, cancellationToken).ConfigureAwait(false);
            if (ok)
            {
                // Elapsed covers every target tried, including the ones that failed.
                sw.Stop();
                return ConnectionResult.SuccessResult("tcp-direct", sw.Elapsed, target.ToString());
            }

            // No handshake through this connection: put the previous path back.
            _networkManager.SetPeerTransportMode(peer.PublicKey, previousMode);
            // The connection is dropped too, and the loop moves on to the next target.
            _tcpTransport.Disconnect(target);
        }

        // Reached when no target connected or none of them produced a handshake.
        return ConnectionResult.FailureResult("No WireGuard handshake over TCP");
    }
}
