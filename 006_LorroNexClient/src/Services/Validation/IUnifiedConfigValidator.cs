using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services.Validation;

/// <summary>
/// 统一配置验证器接口
/// </summary>
public interface IUnifiedConfigValidator
{
    /// <summary>
    /// 验证完整客户端配置
    /// </summary>
    ValidationResult Validate(ClientConfig config);

    /// <summary>
    /// 验证节点配置
    /// </summary>
    ValidationResult ValidateNode(NodeConfig node);

    /// <summary>
    /// 验证网络配置
    /// </summary>
    ValidationResult ValidateNetwork(NetworkConfig network);

    /// <summary>
    /// 验证控制面配置
    /// </summary>
    ValidationResult ValidateControl(ControlPlaneConfig control);

    /// <summary>
    /// 验证 NAT 穿透配置
    /// </summary>
    ValidationResult ValidateNatTraversal(NatTraversalConfig natTraversal);

    /// <summary>
    /// 验证重试配置
    /// </summary>
    ValidationResult ValidateRetry(RetryConfig retry);

    /// <summary>
    /// 验证超时配置
    /// </summary>
    ValidationResult ValidateTimeouts(TimeoutConfig timeouts);

    /// <summary>
    /// 验证日志配置
    /// </summary>
    ValidationResult ValidateLogging(LoggingConfig logging);

    /// <summary>
    /// 验证连接配置
    /// </summary>
    ValidationResult ValidateConnection(ConnectionConfig connection);

    /// <summary>
    /// 快速验证 IP 地址
    /// </summary>
    ValidationResult ValidateIpAddress(string ip, string fieldName = "ip");

    /// <summary>
    /// 快速验证端口
    /// </summary>
    ValidationResult ValidatePort(int port, string fieldName = "port");

    /// <summary>
    /// 快速验证 CIDR
    /// </summary>
    ValidationResult ValidateCidr(string cidr, string fieldName = "cidr");

    /// <summary>
    /// 快速验证私钥
    /// </summary>
    ValidationResult ValidatePrivateKey(string privateKey);

    /// <summary>
    /// 快速验证公钥
    /// </summary>
    ValidationResult ValidatePublicKey(string publicKey);

    /// <summary>
    /// 快速验证域名后缀
    /// </summary>
    ValidationResult ValidateDomainSuffix(string suffix);

    /// <summary>
    /// 快速验证服务器 URL
    /// </summary>
    ValidationResult ValidateServerUrl(string url);

    /// <summary>
    /// 快速验证 MTU
    /// </summary>
    ValidationResult ValidateMtu(int mtu);

    /// <summary>
    /// 快速验证接口名称
    /// </summary>
    ValidationResult ValidateInterfaceName(string interfaceName);
}
