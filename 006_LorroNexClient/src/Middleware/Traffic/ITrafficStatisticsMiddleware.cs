/*
 * Declares per-peer traffic counting keyed by peer public key. Sent and received packet sizes feed
 * per-peer stats, a summary and a snapshot history. The type is disposable.
 */
namespace LorroNex.Client.Middleware.Traffic;

public interface ITrafficStatisticsMiddleware : IDisposable
{
    void OnPacketSent(string peerPublicKey, int packetSize);
    void OnPacketReceived(string peerPublicKey, int packetSize);
    PeerTrafficStats GetPeerStats(string peerPublicKey);
    IReadOnlyDictionary<string, PeerTrafficStats> GetAllPeerStats();
    TrafficSummary GetSummary();
    IReadOnlyList<TrafficSnapshot> GetHistory(DateTime? since = null, DateTime? until = null);
    void Reset();
}
