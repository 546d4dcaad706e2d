/*
 * Settings holder for this node's identity and registration state: a locally generated id and the
 * ids reported to and assigned by the server, host and OS description, the WireGuard private key
 * or key file paths, the last registration status and public endpoint, a controller flag, and the
 * server config version, which starts at "0" before any update arrives.
 */
namespace LorroNex.Client.Models.Config;

/// <summary>
/// 本节点的身份与注册状态（config.yaml 的 node 节）。
/// </summary>
public class NodeConfig
{
    /// <summary>本地生成的节点标识，首次启动时写入。</summary>
    public string Id { get; set; } = string.Empty;
    /// <summary>注册时上报给服务端的节点标识。</summary>
    public string NodeId { get; set; } = string.Empty;
    public string Hostname { get; set; } = string.Empty;
    public string Platform { get; set; } = string.Empty;
    public string OsName { get; set; } = string.Empty;
    public string OsVersion { get; set; } = string.Empty;
    /// <summary>WireGuard 私钥（Base64，32 字节）。</summary>
    public string PrivateKey { get; set; } = string.Empty;
    public string PrivateKeyPath { get; set; } = string.Empty;
    public string PublicKeyPath { get; set; } = string.Empty;
    /// <summary>服务端分配的节点标识（RegisterNodeResponse.server_node_id）。</summary>
    public string ServerNodeId { get; set; } = string.Empty;
    /// <summary>上一次注册状态的规范字符串（NodeRegistrationStatusMapper.ToDomainString）。</summary>
    public string LastRegistrationStatus { get; set; } = string.Empty;
    public string LastPublicEndpoint { get; set; } = string.Empty;
    public bool IsControllerEnabled { get; set; }
    /// <summary>服务端下发配置的版本号，OfflineMessageQueue 据此判断配置是否更新。</summary>
    public string ConfigVersion { get; set; } = "0";
}
