/*
 * Punches a UDP path to a remote node. CoordinateHolePunchAsync picks a method from both NAT types
 * and gives up at once when both are symmetric. Otherwise it builds targets from the remote
 * candidates, binds one socket and, every PunchInterval until PunchTimeout, sends the punch packet
 * to all targets while waiting for a punch packet from a target address or a readiness signal. The
 * _ready map, keyed case-insensitively by node id, links that loop to NotifyHolePunchReady, which
 * may be called before, during or without a punch. Every exit goes through Complete, which stamps
 * duration and error and raises HolePunchCompleted.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;
using LorroNex.Shared.Models;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// UDP hole punching: sends punch packets from one local socket to the remote candidates
/// (plus predicted ports when exactly one side is behind a symmetric NAT) until a punch
/// packet comes back from one of them, or the other side reports readiness through
/// <see cref="NotifyHolePunchReady"/>.
/// </summary>
public class HolePunchCoordinator : IHolePunchCoordinator
{
    /// <summary>
    /// Every punch packet is just these bytes, and any datagram starting with them counts as a
    /// punch.
    /// </summary>
    private static readonly byte[] PunchMagic = Encoding.ASCII.GetBytes("LNXPUNCH");
    /// <summary>
    /// With 200 ms pauses between rounds, the window allows at most about 30 sending rounds.
    /// </summary>
    private static readonly TimeSpan PunchTimeout = TimeSpan.FromSeconds(6);
    private static readonly TimeSpan PunchInterval = TimeSpan.FromMilliseconds(200);
    private const int PredictionRange = 8;

    /// <summary>
    /// A completed entry left by NotifyHolePunchReady while no punch was running makes the next
    /// punch to that node succeed with those endpoints.
    /// </summary>
    private readonly ConcurrentDictionary<string, TaskCompletionSource<(IPEndPoint Local, IPEndPoint Remote)>> _ready = new(StringComparer.OrdinalIgnoreCase);

    public event EventHandler<HolePunchCompletedEventArgs>? HolePunchCompleted;

    public async Task<HolePunchResult> CoordinateHolePunchAsync(
        string remoteNodeId,
        List<IceCandidate> localCandidates,
        List<IceCandidate> remoteCandidates,
        NatType localNatType,
        NatType remoteNatType,
        CancellationToken cancellationToken = default)
    {
        var sw = Stopwatch.StartNew();
        var result = new HolePunchResult { RemoteNodeId = remoteNodeId, Method = ChooseMethod(localNatType, remoteNatType) };

        if (result.Method == HolePunchMethod.SymmetricFallback)
            return Complete(result, sw, "Both sides behind symmetric NAT; relay required");

        // Ports are predicted only when the remote side is the symmetric one; a symmetric local
        // NAT leaves the targets unchanged.
        var targets = BuildTargets(remoteCandidates, result.Method == HolePunchMethod.PortPrediction && remoteNatType == NatType.Symmetric);
        if (targets.Count == 0)
            return Complete(result, sw, "No usable remote candidates");

        // BuildTargets keeps a single family, so one socket of the first target's family can reach
        // all of them.
        var family = targets[0].AddressFamily;
        using var socket = new UdpClient(family);
        socket.Client.Bind(new IPEndPoint(family == AddressFamily.InterNetworkV6 ? IPAddress.IPv6Any : IPAddress.Any, 0));
        // The wildcard address plus the OS-chosen port, not the public mapping.
        var local = (IPEndPoint)socket.Client.LocalEndPoint!;
        // Punches are accepted from any port at these addresses, since a NAT may answer from a
        // port that was not targeted.
        var remoteAddresses = targets.Select(t => t.Address).ToHashSet();

        // RunContinuationsAsynchronously stops a notifier's TrySetResult from running this loop
        // inline on the notifier's thread.
        var ready = _ready.GetOrAdd(remoteNodeId, _ => new TaskCompletionSource<(IPEndPoint, IPEndPoint)>(TaskCreationOptions.RunContinuationsAsynchronously));
        using var cts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
        cts.CancelAfter(PunchTimeout);

        var receive = ReceivePunchAsync(socket, remoteAddresses, cts.Token);
        var payload = PunchMagic;
        try
        {
            while (!cts.IsCancellationRequested)
            {
                foreach (var target in targets)
                {
                    result.AttemptCount++;
                    // Failed sends still count: 3 targets over 30 rounds give 90 attempts.
                    try { await socket.SendAsync(payload, target, cts.Token).ConfigureAwait(false); }
                    catch (SocketException) { /* unreachable candidate; keep going */ }
                }

                // WhenAny never throws; a delay cancelled by the timeout simply ends the round,
                // and the loop condition then exits.
                var done = await Task.WhenAny(receive, ready.Task, Task.Delay(PunchInterval, cts.Token)).ConfigureAwait(false);
                if (done == receive && receive.Result is { } from)
                {
                    result.Success = true;
                    result.LocalEndpoint = local;
                    result.RemoteEndpoint = from;
                    // Answer once so the other side sees our mapping as well.
                    try { await socket.SendAsync(payload, from, CancellationToken.None).ConfigureAwait(false); } catch (SocketException) { }
                    return Complete(result, sw, null);
                }
                if (done == ready.Task)
                {
                    // These endpoints come from the notifier, not from this socket.
                    var (readyLocal, readyRemote) = ready.Task.Result;
                    result.Success = true;
                    result.LocalEndpoint = readyLocal;
                    result.RemoteEndpoint = readyRemote;
                    return Complete(result, sw, null);
                }
                // A finished receive that produced no endpoint is replaced so the next round still
                // listens.
                if (done == receive)
                    receive = ReceivePunchAsync(socket, remoteAddresses, cts.Token);
            }
        }
        catch (OperationCanceledException) when (!cancellationToken.IsCancellationRequested)
        {
            // Punch window elapsed.
        }
        finally
        {
            // Removes the entry only if it still maps to this source, leaving alone one that
            // another call put there.
            _ready.TryRemove(new KeyValuePair<string, TaskCompletionSource<(IPEndPoint, IPEndPoint)>>(remoteNodeId, ready));
        }

        // Caller cancellation is rethrown rather than reported as a failed punch.
        cancellationToken.ThrowIfCancellationRequested();
        return Complete(result, sw, $"No punch response within {PunchTimeout.TotalSeconds}s");
    }

    public void NotifyHolePunchReady(string remoteNodeId, IPEndPoint localEndpoint, IPEndPoint remoteEndpoint)
    {
        var tcs = _ready.GetOrAdd(remoteNodeId, _ => new TaskCompletionSource<(IPEndPoint, IPEndPoint)>(TaskCreationOptions.RunContinuationsAsynchronously));
        // Only the first signal counts; later ones for the same pending entry are ignored.
        tcs.TrySetResult((localEndpoint, remoteEndpoint));
    }

    private HolePunchResult Complete(HolePunchResult result, Stopwatch sw, string? error)
    {
        result.Duration = sw.Elapsed;
        result.ErrorMessage = error;
        Log.Debug("Hole punch to {NodeId}: {Success} via {Method} in {Ms}ms ({Error})",
            result.RemoteNodeId, result.Success, result.Method, sw.ElapsedMilliseconds, error);
        // Handler exceptions are logged and dropped so the result still reaches the caller.
        try
        {
            HolePunchCompleted?.Invoke(this, new HolePunchCompletedEventArgs { RemoteNodeId = result.RemoteNodeId, Result = result });
        }
        catch (Exception ex)
        {
            Log.Debug(ex, "HolePunchCompleted handler failed");
        }
        return result;
    }

    /// <summary>
    /// Symmetric is checked before the cone types: Symmetric with FullCone gives PortPrediction,
    /// None with any non-symmetric type gives DirectConnection, and all other pairs get
    /// UdpHolePunch.
    /// </summary>
    internal static HolePunchMethod ChooseMethod(NatType local, NatType remote)
    {
        if (local == NatType.Symmetric && remote == NatType.Symmetric)
            return HolePunchMethod.SymmetricFallback;
        if (local == NatType.Symmetric || remote == NatType.Symmetric)
            return HolePunchMethod.PortPrediction;
        if (local is NatType.None or NatType.FullCone || remote is NatType.None or NatType.FullCone)
            return HolePunchMethod.DirectConnection;
        return HolePunchMethod.UdpHolePunch;
    }

    /// <summary>
    /// Remote candidates by priority (one address family, the first one's), plus nearby ports
    /// of the server-reflexive candidates when the remote NAT is symmetric.
    /// </summary>
    private static List<IPEndPoint> BuildTargets(List<IceCandidate> remoteCandidates, bool predictPorts)
    {
        // An unparsable address or a port ≤ 0 becomes a default tuple with a null endpoint, which
        // the filter then drops.
        var endpoints = remoteCandidates
            .OrderByDescending(c => c.Priority)
            .Select(c => IPAddress.TryParse(c.Address, out var ip) && c.Port > 0 ? (Ep: new IPEndPoint(ip, c.Port), c.Type) : default)
            .Where(t => t.Ep != null)
            .ToList();
        if (endpoints.Count == 0) return new List<IPEndPoint>();

        // The family of the highest-priority usable candidate wins, and candidates of the other
        // family are dropped.
        var family = endpoints[0].Ep.AddressFamily;
        var targets = new List<IPEndPoint>();
        foreach (var (ep, type) in endpoints.Where(t => t.Ep.AddressFamily == family))
        {
            if (!targets.Contains(ep)) targets.Add(ep);
            if (!predictPorts || type != CandidateType.ServerReflexive) continue;
            for (var d = 1; d <= PredictionRange; d++)
            {
                // A server-reflexive port of 50000 adds 50001 through 50008; at 65530, ports are
                // added only up to 65535.
                var p = ep.Port + d;
                if (p <= IPEndPoint.MaxPort)
                {
                    var predicted = new IPEndPoint(ep.Address, p);
                    if (!targets.Contains(predicted)) targets.Add(predicted);
                }
            }
        }
        return targets;
    }

    private static async Task<IPEndPoint?> ReceivePunchAsync(UdpClient socket, HashSet<IPAddress> from, CancellationToken token)
    {
        while (!token.IsCancellationRequested)
        {
            UdpReceiveResult r;
            try
            {
                r = await socket.ReceiveAsync(token).ConfigureAwait(false);
            }
            catch (OperationCanceledException) { return null; }
            catch (SocketException) { continue; }

            // Only the prefix and the source address are checked, not the source port.
            if (r.Buffer.Length >= PunchMagic.Length &&
                r.Buffer.AsSpan(0, PunchMagic.Length).SequenceEqual(PunchMagic) &&
                from.Contains(r.RemoteEndPoint.Address))
                return r.RemoteEndPoint;
        }
        return null;
    }
}
