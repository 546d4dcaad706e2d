/*
 * Defines the JSON shapes the GUI exchanges with the service's local API, alongside the command
 * palette and network check items. System.Text.Json fills these classes by property name.
 * JsonPropertyName attributes bridge the fields the service names differently, and one converter
 * reads connection state as an enum name. Strings and lists that must not be null start empty, so
 * a field missing from a response leaves a usable default. Nullable properties stay null when
 * absent.
 */
using System.Text.Json.Serialization;

namespace LorroNex.Gui.Core.Models;

// Shapes of the service's local API (009). Names follow the GUI's callers; where the service
// calls a field otherwise, JsonPropertyName maps it.

/// <summary>Connection snapshot (GET status; the service's StatusEventDto with State as enum).</summary>
public class ConnectionStatusInfo
{
    /// <summary>
    /// Reads and writes the state as its enum member name instead of a number. A text that names no
    /// ConnectionState member fails the whole deserialization, not just this field.
    /// </summary>
    [JsonConverter(typeof(JsonStringEnumConverter<ConnectionState>))]
    public ConnectionState State { get; set; } = ConnectionState.Disconnected;
    public string NodeId { get; set; } = string.Empty;
    public string Hostname { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string? VirtualIpv6 { get; set; }
    public string ServerUrl { get; set; } = string.Empty;
    public string InterfaceName { get; set; } = string.Empty;
    /// <summary>
    /// ClientVersion and IsWireguardUp exist here but not on StatusEventPayload, so a stream frame
    /// alone cannot refresh them.
    /// </summary>
    public string ClientVersion { get; set; } = string.Empty;
    public DateTime? ConnectedSince { get; set; }
    public string? ErrorMessage { get; set; }
    public string RegistrationStatus { get; set; } = string.Empty;
    public bool IsWireguardUp { get; set; }
}

/// <summary>One frame of the status stream (the service's StatusEventDto).</summary>
public class StatusEventPayload
{
    /// <summary>
    /// Unlike ConnectionStatusInfo.State, this stays a plain string that defaults to
    /// "disconnected". A frame carrying a state word the enum lacks still parses, and the caller
    /// decides how to map it.
    /// </summary>
    public string State { get; set; } = "disconnected";
    public string NodeId { get; set; } = string.Empty;
    public string Hostname { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string? VirtualIpv6 { get; set; }
    public string ServerUrl { get; set; } = string.Empty;
    public string InterfaceName { get; set; } = string.Empty;
    public DateTime? ConnectedSince { get; set; }
    public string? ErrorMessage { get; set; }
    public string RegistrationStatus { get; set; } = string.Empty;
}

public class PeerInfo
{
    public string NodeId { get; set; } = string.Empty;
    public string Hostname { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string? VirtualIpv6 { get; set; }
    public string PublicKey { get; set; } = string.Empty;
    public string? Endpoint { get; set; }
    /// <summary>
    /// Nullable with no default, unlike NodeInfo.AllowedIps, so readers must expect null when the
    /// service omits the list.
    /// </summary>
    public List<string>? AllowedIps { get; set; }
    public bool IsOnline { get; set; }
    public bool IsExitNode { get; set; }
    public bool IsDerpRelay { get; set; }
    /// <summary>
    /// ConnectionMode and RouteMode are nullable here, whereas NodeInfo types the same fields as
    /// non-null strings that default to empty.
    /// </summary>
    public string? ConnectionMode { get; set; }
    public string? RouteMode { get; set; }
    /// <summary>
    /// Null means no latency value arrived, which differs from a measured 0.
    /// </summary>
    public double? LatencyMs { get; set; }
    /// <summary>
    /// Byte counters are long because an int would wrap after 2,147,483,647 bytes, about 2 GiB.
    /// </summary>
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
    public DateTime? LastHandshake { get; set; }
    public string? OsName { get; set; }
    public string? Platform { get; set; }
    public string? ClientVersion { get; set; }
}

public class NodeInfo
{
    public string NodeId { get; set; } = string.Empty;
    public string Hostname { get; set; } = string.Empty;
    public string VirtualIp { get; set; } = string.Empty;
    public string? VirtualIpv6 { get; set; }
    public string PublicKey { get; set; } = string.Empty;
    public string? Endpoint { get; set; }
    public List<string> AllowedIps { get; set; } = new();
    public bool IsOnline { get; set; }
    public bool IsExitNode { get; set; }
    public bool IsSubnetRouter { get; set; }
    public bool IsDerpRelay { get; set; }
    public string ConnectionMode { get; set; } = string.Empty;
    public string RouteMode { get; set; } = string.Empty;
    public string? RouteSummary { get; set; }
    public string? DnsName { get; set; }
    public bool IsExpired { get; set; }
    public double? LatencyMs { get; set; }
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
    public DateTime? LastSeen { get; set; }
    public string? OsName { get; set; }
    public string? OsVersion { get; set; }
    public string? Platform { get; set; }
    public string? ClientVersion { get; set; }
}

public class DashboardInfo
{
    /// <summary>
    /// Counts arrive as the service reports them; nothing here ties OnlinePeers, or DirectPeers
    /// plus DerpPeers, to TotalPeers.
    /// </summary>
    public int TotalPeers { get; set; }
    public int OnlinePeers { get; set; }
    public int DirectPeers { get; set; }
    public int DerpPeers { get; set; }
    public long TotalBytesSent { get; set; }
    public long TotalBytesReceived { get; set; }
}

public class TrafficDataPoint
{
    public DateTime Timestamp { get; set; }
    public long BytesSent { get; set; }
    public long BytesReceived { get; set; }
    public double SendRateBps { get; set; }
    public double ReceiveRateBps { get; set; }
}

/// <summary>Traffic totals and path counts (GET traffic, the summary fields plus the path counts).</summary>
public class TrafficInfo
{
    public long TotalBytesSent { get; set; }
    public long TotalBytesReceived { get; set; }
    public double CurrentSendRateBps { get; set; }
    public double CurrentReceiveRateBps { get; set; }
    public int DirectPeers { get; set; }
    public int DerpPeers { get; set; }
}

public class OperationResult
{
    public bool Success { get; set; }
    public string? Message { get; set; }
    /// <summary>
    /// Snapshot is null when the answer carries no status, so callers that refresh from it must
    /// check first.
    /// </summary>
    public ConnectionStatusInfo? Snapshot { get; set; }
}

public class RegistrationResult
{
    public bool Success { get; set; }
    /// <summary>
    /// Message defaults to empty rather than null. ApiErrorLocalizer.Translate can turn a non-blank
    /// ErrorCode into the text stored under ApiError_ plus the code, and it keeps Message when no
    /// such entry exists.
    /// </summary>
    public string Message { get; set; } = string.Empty;
    public string? ErrorCode { get; set; }
    public string? NodeId { get; set; }
    public string? VirtualIp { get; set; }
    public string? RegistrationStatus { get; set; }
    public ConnectionStatusInfo? Snapshot { get; set; }
}

public class NodeRegistrationInfo
{
    public string ServerUrl { get; set; } = string.Empty;
    public string NetworkIdOrCode { get; set; } = string.Empty;
    public string? UserToken { get; set; }
}

/// <summary>A service log line (the service's LogEntryDto; its Source is the category).</summary>
public class LogEntry
{
    public DateTime Timestamp { get; set; }
    public string Level { get; set; } = string.Empty;
    /// <summary>
    /// The service sends this field as source, and the mapping lets the GUI read it as Category.
    /// </summary>
    [JsonPropertyName("source")]
    public string Category { get; set; } = string.Empty;
    public string Message { get; set; } = string.Empty;
}

/// <summary>A MagicDNS record as GET dns/cache sends it ({name, address, recordType, ttl, updatedAt, ...}).</summary>
public class DnsCacheEntry
{
    /// <summary>
    /// The service's name, address and updatedAt fields land in Domain, IpAddress and CachedAt
    /// through these mappings.
    /// </summary>
    [JsonPropertyName("name")]
    public string Domain { get; set; } = string.Empty;
    [JsonPropertyName("address")]
    public string IpAddress { get; set; } = string.Empty;
    public string RecordType { get; set; } = string.Empty;
    public int Ttl { get; set; }
    [JsonPropertyName("updatedAt")]
    public DateTime CachedAt { get; set; }
}

/// <summary>An ACL rule (the service's AclRuleDto).</summary>
public class AclRule
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    /// <summary>
    /// A new rule defaults to allow, outbound and enabled. Protocol, port and address fields stay
    /// null until set.
    /// </summary>
    public string Action { get; set; } = "allow";
    public string Direction { get; set; } = "outbound";
    public string? Protocol { get; set; }
    public string? SourcePort { get; set; }
    public string? DestinationPort { get; set; }
    public string? SourceIp { get; set; }
    public string? DestinationIp { get; set; }
    public bool IsEnabled { get; set; } = true;
}

/// <summary>Body of ACL create/update (the service's AclCreateDto).</summary>
public class AclCreateRequest
{
    /// <summary>
    /// Has the same fields as AclRule minus Id and IsEnabled, with the same allow and outbound
    /// defaults, so a create or update body carries neither an id nor an enabled flag.
    /// </summary>
    public string Name { get; set; } = string.Empty;
    public string Action { get; set; } = "allow";
    public string Direction { get; set; } = "outbound";
    public string? Protocol { get; set; }
    public string? SourcePort { get; set; }
    public string? DestinationPort { get; set; }
    public string? SourceIp { get; set; }
    public string? DestinationIp { get; set; }
}

public class ConfigEnvironment
{
    public string Name { get; set; } = string.Empty;
    public string ServerUrl { get; set; } = string.Empty;
}

public class MagicDnsStatus
{
    public bool Enabled { get; set; }
    public string? Domain { get; set; }
}

public class SubnetRouterStatus
{
    public bool Enabled { get; set; }
    /// <summary>
    /// Starts as an empty list, so a status without subnets reads as empty rather than null.
    /// </summary>
    public List<string> AdvertisedSubnets { get; set; } = new();
}

/// <summary>Answer of GET version; no view reads its fields yet.</summary>
public class ClientVersionInfo
{
}

/// <summary>Answer of GET update check; no view reads its fields yet.</summary>
public class UpdateCheckInfo
{
}

/// <summary>A command palette entry: navigation entries set TargetPage, actions set Execute.</summary>
public class CommandItem
{
    public string Id { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string Subtitle { get; set; } = string.Empty;
    public string Category { get; set; } = string.Empty;
    public string? Shortcut { get; set; }
    public string IconPath { get; set; } = string.Empty;
    /// <summary>
    /// Execute and TargetPage are both nullable, and nothing here enforces that exactly one is set,
    /// so a consumer must handle an item with both or neither.
    /// </summary>
    public Action? Execute { get; set; }
    public NavigationPage? TargetPage { get; set; }
}

public class NetworkCheckItem
{
    public string Key { get; set; } = string.Empty;
    public string Title { get; set; } = string.Empty;
    public string Detail { get; set; } = string.Empty;
    public NetworkCheckState State { get; set; } = NetworkCheckState.Pending;
    public long ElapsedMs { get; set; }

    /// <summary>
    /// These flags are computed from State on every read, and the class raises no change events. A
    /// view bound to them sees new values only when it reads them again after State changes.
    /// </summary>
    public bool IsPassed => State == NetworkCheckState.Ok;
    public bool IsWarning => State == NetworkCheckState.Warning;
    public bool IsFailed => State == NetworkCheckState.Fail;
    /// <summary>
    /// Running counts as pending, so a check still underway shows as undecided rather than as a
    /// result.
    /// </summary>
    public bool IsPending => State is NetworkCheckState.Pending or NetworkCheckState.Running;
}
