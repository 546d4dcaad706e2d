/*
 * Holds API version negotiation settings (current, minimum and maximum versions) plus the local
 * API port and bind address, with defaults v1, v1 to v2, and port 52399.
 */
namespace LorroNex.Client.Models.Config;

public class ApiConfig
{
    public string Version { get; set; } = "v1";

    public bool AutoNegotiateVersion { get; set; } = true;

    public string MinSupportedVersion { get; set; } = "v1";

    public string MaxSupportedVersion { get; set; } = "v2";

    public int LocalApiPort { get; set; } = 52399;

    public string LocalApiBindAddress { get; set; } = string.Empty;
}
