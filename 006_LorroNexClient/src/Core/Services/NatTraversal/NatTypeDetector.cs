using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using LorroNex.Shared.Models;
using LorroNex.Shared.Services;
using Serilog;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// Detects the NAT type through the configured STUN servers (RFC 5389 binding requests from
/// two sockets, compared by the shared STUN client). The first server that answers decides.
/// </summary>
public class NatTypeDetector : INatTypeDetector
{
    private static readonly TimeSpan QueryTimeout = TimeSpan.FromSeconds(3);

    private readonly IStunClient _stunClient;
    private readonly List<IceServer> _iceServers;
    private NatDetectionResult? _lastResult;

    public NatTypeDetector(IStunClient stunClient, List<IceServer> iceServers)
    {
        _stunClient = stunClient ?? throw new ArgumentNullException(nameof(stunClient));
        // A null list becomes empty. DetectAsync then reports Unknown rather than UdpBlocked,
        // because no server was tried.
        _iceServers = iceServers ?? new List<IceServer>();
    }

    public NatDetectionResult? LastResult => _lastResult;

    public event EventHandler<NatDetectionResult>? NatTypeDetected;

    public async Task<NatDetectionResult> DetectAsync(CancellationToken cancellationToken = default)
    {
        var result = new NatDetectionResult { NatType = NatType.Unknown, LocalIp = GetLocalIp() };
        var anyServer = false;

        foreach (var server in _iceServers)
        {
            // Entries that fail to parse are skipped and do not count as configured. A list of
            // only bad entries therefore ends as Unknown.
            if (!StunUrl.TryParse(server.Url, out var host, out var port)) continue;
            anyServer = true;
            var r = await _stunClient.DetectNatTypeAsync(host, port, QueryTimeout, cancellationToken).ConfigureAwait(false);
            if (!r.Success) continue;

            result.NatType = r.NatType;
            result.PublicIp = r.PublicIp;
            result.PublicPort = r.PublicPort;
            // A public address equal to the local one means there is no translation, so Unknown is
            // upgraded to None.
            if (result.NatType == NatType.Unknown && r.PublicIp != null && r.PublicIp == result.LocalIp)
                result.NatType = NatType.None;
            // The first server that answers decides, and the rest are not queried.
            break;
        }

        // Servers configured but none answered over UDP.
        if (anyServer && result.PublicIp == null)
            result.NatType = NatType.UdpBlocked;

        result.DetectedAt = DateTime.UtcNow;
        // The previous result is read before it is overwritten. The event then fires only on the
        // first detection or on a change of type.
        var previous = _lastResult;
        _lastResult = result;
        Log.Information("NAT detection: {NatType} public {Ip}:{Port}", result.NatType, result.PublicIp, result.PublicPort);

        if (previous == null || previous.NatType != result.NatType)
            NatTypeDetected?.Invoke(this, result);
        return result;
    }

    /// <summary>
    /// Returns null when no up, non-loopback interface with a gateway has an IPv4 address, or when
    /// enumeration fails. The None check above can then never match.
    /// </summary>
    private static string? GetLocalIp()
    {
        try
        {
            // First IPv4 address of an interface that is up and has a gateway.
            return NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up &&
                            n.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                .Select(n => n.GetIPProperties())
                .Where(p => p.GatewayAddresses.Any(g => !g.Address.Equals(IPAddress.Any)))
                .SelectMany(p => p.UnicastAddresses)
                .Select(a => a.Address)
                .FirstOrDefault(a => a.AddressFamily == AddressFamily.InterNetwork)
                ?.ToString();
        }
        catch (NetworkInformationException)
        {
            return null;
        }
    }
}
