/*
 * Carries the outcome of a relay request. Each factory method sets Success together with either
 * RelayEndpoint or Error and leaves the other null.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// 中继请求结果
/// </summary>
public class PeerRelayResult
{
    public bool Success { get; set; }
    public string? Error { get; set; }
    public string? RelayEndpoint { get; set; }

    public static PeerRelayResult Succeeded(string relayEndpoint) =>
        new() { Success = true, RelayEndpoint = relayEndpoint };

    public static PeerRelayResult Failed(string error) =>
        new() { Success = false, Error = error };
}
