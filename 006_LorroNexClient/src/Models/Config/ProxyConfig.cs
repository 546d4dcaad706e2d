namespace LorroNex.Client.Models.Config;

/// <summary>
/// 控制面 HTTP/gRPC 代理（config.yaml 的 proxy 节）。Mode 取 ProxyMode 的常量，Scheme 取 ProxyScheme 的常量。
/// </summary>
public class ProxyConfig
{
    public string Mode { get; set; } = ProxyMode.System;
    public string Scheme { get; set; } = ProxyScheme.Http;
    public string Host { get; set; } = string.Empty;
    public int Port { get; set; }
    public string Username { get; set; } = string.Empty;
    public string Password { get; set; } = string.Empty;
}
