/*
 * Describes one API version: its identifier, whether it is stable or deprecated, and optional
 * deprecation and migration details.
 */
namespace LorroNex.Client.Models.Config;

public class ApiVersionInfo
{
    public string Version { get; set; } = string.Empty;

    public bool IsStable { get; set; }

    public bool IsDeprecated { get; set; }

    public string? DeprecationDate { get; set; }

    public string? MigrationGuideUrl { get; set; }
}
