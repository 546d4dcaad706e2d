using LorroNex.Coordination.V1;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// Network configuration (public version, for MessageProcessor receive)
/// </summary>
public class MessageProcessorNetworkConfig
{
    public string NetworkId { get; set; } = string.Empty;
    public string SubnetCidr { get; set; } = string.Empty;
    public List<string> DnsServers { get; set; } = new();
}

/// <summary>
/// Offline message
/// </summary>
public class OfflineMessage
{
    /// <summary>
    /// Each instance gets a fresh GUID unless the sender's id is assigned.
    /// </summary>
    public string MessageId { get; set; } = Guid.NewGuid().ToString();
    public string SenderNodeId { get; set; } = string.Empty;
    /// <summary>
    /// Defaults to an empty array so handlers never see a null payload.
    /// </summary>
    public byte[] Content { get; set; } = Array.Empty<byte>();
    public DateTime SentAt { get; set; }
    public string MessageType { get; set; } = string.Empty;
}

/// <summary>
/// Offline message event arguments
/// </summary>
public class OfflineMessageEventArgs : EventArgs
{
    /// <summary>
    /// Set by the raiser; null! only satisfies the nullable analysis.
    /// </summary>
    public OfflineMessage Message { get; set; } = null!;
}

/// <summary>
/// Peer update event
/// </summary>
public class PeerUpdateEventArgs : EventArgs
{
    public LorroNex.Coordination.V1.PeerInfo PeerInfo { get; set; } = null!;
}
