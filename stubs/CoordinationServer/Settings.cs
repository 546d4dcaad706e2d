// Part of the plain stand-in for the LorroNex coordination server (see Program.cs): its settings (networks, users, DERP servers).
namespace LorroNex.CoordinationServer;

/// <summary>
/// What the stand-in serves, bound from its command line (--Networks:0:JoinCode=...) or from
/// the JSON file named by --settings.
/// </summary>
public sealed class ServerSettings
{
    public List<NetworkSettings> Networks { get; set; } = [];
    public List<UserSettings> Users { get; set; } = [];
    public List<DerpServerSettings> DerpServers { get; set; } = [];
    public int TokenLifetimeMinutes { get; set; } = 24 * 60;
    public int HeartbeatIntervalSeconds { get; set; } = 30;
    /// <summary>False: registrations are refused as the real server refuses them before a licence is imported.</summary>
    public bool LicenseImported { get; set; } = true;
}

public sealed class NetworkSettings
{
    /// <summary>A GUID (the GUI reads network ids as GUIDs); a new one is made when left empty.</summary>
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string JoinCode { get; set; } = string.Empty;
    public string Cidr { get; set; } = "100.64.0.0/24";
    public bool NeedsApproval { get; set; }
}

public sealed class UserSettings
{
    public string Email { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
    /// <summary>Ids or join codes of the networks the user belongs to.</summary>
    public List<string> Networks { get; set; } = [];
    /// <summary>"admin" may approve pending nodes of the user's networks.</summary>
    public string Role { get; set; } = "member";
}

public sealed class DerpServerSettings
{
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public string Region { get; set; } = "default";
    public string Hostname { get; set; } = string.Empty;
    public int Port { get; set; } = 443;
    public int StunPort { get; set; } = 3478;
    public int WebsocketPort { get; set; }
    public string PublicKey { get; set; } = string.Empty;
}
