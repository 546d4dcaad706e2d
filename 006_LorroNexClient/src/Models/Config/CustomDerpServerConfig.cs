/*
 * Describes a user-defined DERP server and builds its relay WebSocket URL and STUN URL from the
 * host and the matching port.
 */
using LorroNex.Client.Core.Utilities;

namespace LorroNex.Client.Models.Config;

public class CustomDerpServerConfig
{
    public string Host { get; set; } = string.Empty;

    public int Port { get; set; } = 443;

    public bool VerifyTls { get; set; } = true;

    public string RegionName { get; set; } = string.Empty;

    public bool Enabled { get; set; } = true;

    public int StunPort { get; set; } = 3478;

    public string GetWebSocketUrl()
    {
        // VerifyTls chooses the scheme, true giving wss and false giving ws, and the host and Port
        // go through EndpointUrlFormatter.FormatAuthority before the fixed /derp path.
        var protocol = VerifyTls ? "wss" : "ws";
        return $"{protocol}://{EndpointUrlFormatter.FormatAuthority(Host, Port)}/derp";
    }

    public string GetStunUrl()
    {
        // Uses StunPort rather than Port, so STUN and relay traffic can use different ports.
        return $"stun://{EndpointUrlFormatter.FormatAuthority(Host, StunPort)}";
    }
}
