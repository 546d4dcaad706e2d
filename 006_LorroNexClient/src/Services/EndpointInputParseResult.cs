/*
 * Holds an endpoint-input parse result: the parsed servers on success, or a failure that names the
 * bad item or flags too many entries.
 */
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

/// <summary>
/// 端点输入解析结果记录
/// </summary>
public readonly record struct EndpointInputParseResult(
    List<ControlServerConfig> Servers,
    string? InvalidItem,
    bool IsTooMany)
{
    /// <summary>
    /// Both failure factories pair their flag with an empty server list.
    /// </summary>
    public bool Success => InvalidItem == null && !IsTooMany;

    public static EndpointInputParseResult Ok(List<ControlServerConfig> servers)
        => new(servers, null, false);

    public static EndpointInputParseResult Invalid(string item)
        => new([], item, false);

    public static EndpointInputParseResult TooMany()
        => new([], null, true);
}
