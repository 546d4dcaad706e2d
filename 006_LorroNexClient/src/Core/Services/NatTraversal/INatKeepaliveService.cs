/*
 * Declares keepalive registration for each peer, keyed by peer id. A peer has a primary endpoint
 * with an optional interval, an optional fallback endpoint, and calls to update or remove it.
 * Failures are reported through KeepaliveFailed.
 */
using System.Net;

namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// NAT Keepalive Service
/// </summary>
public interface INatKeepaliveService
{
    /// <summary>
    /// Passing a null interval leaves the interval choice to the implementation.
    /// </summary>
    void RegisterKeepalive(
        string peerId,
        IPEndPoint remoteEndpoint,
        TimeSpan? interval = null);

    void RegisterFallbackEndpoint(
        string peerId,
        IPEndPoint fallbackEndpoint);

    void UnregisterKeepalive(string peerId);

    void UpdateEndpoint(
        string peerId,
        IPEndPoint newEndpoint);

    NatKeepaliveStatistics GetStatistics();

    event EventHandler<KeepaliveFailedEventArgs> KeepaliveFailed;
}
