namespace LorroNex.Client.Core.Services.NatTraversal;

/// <summary>
/// STUN server discovery and management interface
/// Supports dynamic discovery of STUN servers and maintenance of available server lists
/// </summary>
public interface IStunServerDiscovery
{
    /// <summary>
    /// Discover STUN servers from multiple sources
    /// </summary>
    Task<List<StunServerInfo>> DiscoverServersAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// Get list of currently known STUN servers
    /// </summary>
    List<StunServerInfo> GetKnownServers();

    /// <summary>
    /// Manually add a STUN server
    /// </summary>
    void AddServer(StunServerInfo server);
}
