/*
 * Checks a ClientConfig section by section and gathers problems as field/message pairs, so one
 * call can report errors from several sections. Validate calls one section method for each
 * non-null section. Each section method builds its own ValidationResult and delegates to shared
 * field checks such as ValidateIpAddress, ValidateCidr, ValidatePort and ValidatePrivateKey, and
 * AddErrors merges their errors upward. Field names passed down carry the config path, for example
 * network.routes[2].destination, so an error points at the exact entry. The class keeps no mutable
 * state; its only fields are constant lists and limits.
 */
using System.Net;
using System.Text.RegularExpressions;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services.Validation;

public class UnifiedConfigValidator : IUnifiedConfigValidator
{
    /// <summary>
    /// Compared against the lowercased input, so "Kernel" passes; entries here must stay lowercase.
    /// </summary>
    private static readonly string[] ValidWireGuardModes = ["userspace", "kernel"];
    /// <summary>
    /// Both "info"/"information" and "warn"/"warning" are accepted, matched against the lowercased
    /// level.
    /// </summary>
    private static readonly string[] ValidLogLevels = ["verbose", "debug", "info", "information", "warn", "warning", "error", "fatal"];
    /// <summary>
    /// Required decoded byte length for private and public keys; 32 bytes encode to 44 Base64
    /// characters, including one '=' pad.
    /// </summary>
    private const int WireGuardKeyLength = 32;
    /// <summary>
    /// Inclusive MTU bounds used by ValidateMtu.
    /// </summary>
    private const int MinMtu = 576;
    private const int MaxMtu = 9000;
    private const int DefaultMtu = 1280;
    /// <summary>
    /// Inclusive port bounds, so port 0 is rejected.
    /// </summary>
    private const int MinPort = 1;
    private const int MaxPort = 65535;

    /// <summary>
    /// A null config yields one error and stops. Otherwise a null section is skipped without error,
    /// and errors from the present sections are appended in the order below.
    /// </summary>
    public ValidationResult Validate(ClientConfig config)
    {
        var result = new ValidationResult();

        if (config == null)
        {
            result.AddError("config", "配置不能为空");
            return result;
        }

        if (config.Node != null)
        {
            result.AddErrors(ValidateNode(config.Node));
        }

        if (config.Network != null)
        {
            result.AddErrors(ValidateNetwork(config.Network));
        }

        if (config.Control != null)
        {
            result.AddErrors(ValidateControl(config.Control));
        }

        if (config.NatTraversal != null)
        {
            result.AddErrors(ValidateNatTraversal(config.NatTraversal));
        }

        if (config.Retry != null)
        {
            result.AddErrors(ValidateRetry(config.Retry));
        }

        if (config.Timeouts != null)
        {
            result.AddErrors(ValidateTimeouts(config.Timeouts));
        }

        if (config.Logging != null)
        {
            result.AddErrors(ValidateLogging(config.Logging));
        }

        if (config.Connection != null)
        {
            result.AddErrors(ValidateConnection(config.Connection));
        }

        return result;
    }

    /// <summary>
    /// An empty private key or node ID is allowed; a field is checked only when it has a value.
    /// </summary>
    public ValidationResult ValidateNode(NodeConfig node)
    {
        var result = new ValidationResult();

        if (node == null)
        {
            result.AddError("node", "节点配置不能为空");
            return result;
        }

        if (!string.IsNullOrEmpty(node.PrivateKey))
        {
            result.AddErrors(ValidatePrivateKey(node.PrivateKey));
        }

        // Guid.TryParse accepts the usual GUID layouts, with or without hyphens or braces.
        if (!string.IsNullOrEmpty(node.NodeId) && !Guid.TryParse(node.NodeId, out _))
        {
            result.AddError("node.node_id", "节点ID必须是有效的GUID格式");
        }

        return result;
    }

    /// <summary>
    /// Each address field is optional, so an empty string skips its check. A non-empty value goes
    /// through full parsing.
    /// </summary>
    public ValidationResult ValidateNetwork(NetworkConfig network)
    {
        var result = new ValidationResult();

        if (network == null)
        {
            result.AddError("network", "网络配置不能为空");
            return result;
        }

        if (!string.IsNullOrEmpty(network.VirtualIp))
        {
            // ValidateIpAddress does not check the address family, so any parseable IPv4 or IPv6
            // address passes in either address field.
            result.AddErrors(ValidateIpAddress(network.VirtualIp, "network.virtual_ip"));
        }

        if (!string.IsNullOrEmpty(network.SubnetCidr))
        {
            result.AddErrors(ValidateCidr(network.SubnetCidr, "network.subnet_cidr"));
        }

        if (!string.IsNullOrEmpty(network.VirtualIpv6))
        {
            result.AddErrors(ValidateIpAddress(network.VirtualIpv6, "network.virtual_ipv6"));
        }

        if (!string.IsNullOrEmpty(network.CidrV6))
        {
            result.AddErrors(ValidateCidr(network.CidrV6, "network.cidr_v6"));
        }

        // Lowercasing before the lookup makes the mode check case-insensitive.
        if (!string.IsNullOrEmpty(network.WireGuardModeString) && !ValidWireGuardModes.Contains(network.WireGuardModeString.ToLower()))
        {
            result.AddError("network.wireguard_mode",
                $"无效的 WireGuard 模式。有效值: {string.Join(", ", ValidWireGuardModes)}");
        }

        if (network.Routes != null)
        {
            // The index is embedded in the field path so each failing route is reported on its
            // own. Routes with an empty destination are skipped.
            for (int i = 0; i < network.Routes.Count; i++)
            {
                var route = network.Routes[i];
                if (!string.IsNullOrEmpty(route.Destination))
                {
                    result.AddErrors(ValidateCidr(route.Destination, $"network.routes[{i}].destination"));
                }
            }
        }

        if (network.MagicDns != null && !string.IsNullOrEmpty(network.MagicDns.Suffix))
        {
            result.AddErrors(ValidateDomainSuffix(network.MagicDns.Suffix));
        }

        return result;
    }

    /// <summary>
    /// Unlike the other optional fields, an empty server URL is reported as an error here.
    /// </summary>
    public ValidationResult ValidateControl(ControlPlaneConfig control)
    {
        var result = new ValidationResult();

        if (control == null)
        {
            result.AddError("control", "控制平面配置不能为空");
            return result;
        }

        if (!string.IsNullOrEmpty(control.ServerUrl))
        {
            result.AddErrors(ValidateServerUrl(control.ServerUrl));
        }
        else
        {
            result.AddError("control.server_url", "服务器 URL 不能为空");
        }

        return result;
    }

    /// <summary>
    /// A null section returns an empty, valid result, like the other optional sections.
    /// </summary>
    public ValidationResult ValidateNatTraversal(NatTraversalConfig natTraversal)
    {
        var result = new ValidationResult();

        if (natTraversal == null)
        {
            return result;
        }

        if (natTraversal.StunServers != null)
        {
            for (int i = 0; i < natTraversal.StunServers.Count; i++)
            {
                var stunServer = natTraversal.StunServers[i];
                if (string.IsNullOrEmpty(stunServer))
                {
                    result.AddError($"nat_traversal.stun_servers[{i}]", "STUN 服务器地址不能为空");
                    continue;
                }

                // Exactly one colon is required: "host:3478" passes the shape check, while a bare
                // host or an IPv6 literal containing colons fails. Only the port part is examined
                // further; the host text is not inspected.
                var parts = stunServer.Split(':');
                if (parts.Length != 2)
                {
                    result.AddError($"nat_traversal.stun_servers[{i}]", "STUN 服务器格式必须是 host:port");
                    continue;
                }

                // A numeric port must still fall in 1-65535, so "0" or "70000" parse but fail
                // ValidatePort.
                if (int.TryParse(parts[1], out int port))
                {
                    result.AddErrors(ValidatePort(port, $"nat_traversal.stun_servers[{i}].port"));
                }
                else
                {
                    result.AddError($"nat_traversal.stun_servers[{i}]", "无效的端口号");
                }
            }
        }

        if (natTraversal.TurnServers != null)
        {
            for (int i = 0; i < natTraversal.TurnServers.Count; i++)
            {
                var turnServer = natTraversal.TurnServers[i];
                if (string.IsNullOrEmpty(turnServer.Server))
                {
                    result.AddError($"nat_traversal.turn_servers[{i}].server", "TURN 服务器地址不能为空");
                }
            }
        }

        // Only the ordering is checked, so equal start and end pass. The bounds themselves are not
        // range-checked as ports.
        if (natTraversal.ListenPortRangeStart > natTraversal.ListenPortRangeEnd)
        {
            result.AddError("nat_traversal.listen_port_range", "端口范围起始值不能大于结束值");
        }

        return result;
    }

    public ValidationResult ValidateRetry(RetryConfig retry)
    {
        var result = new ValidationResult();

        if (retry == null)
        {
            return result;
        }

        // Zero retries and a zero interval are allowed; only negative values fail.
        if (retry.MaxRetries < 0)
        {
            result.AddError("retry.max_retries", "最大重试次数不能为负数");
        }

        if (retry.RetryIntervalMs < 0)
        {
            result.AddError("retry.retry_interval_ms", "重试间隔不能为负数");
        }

        return result;
    }

    public ValidationResult ValidateTimeouts(TimeoutConfig timeouts)
    {
        var result = new ValidationResult();

        if (timeouts == null)
        {
            return result;
        }

        // Unlike the retry values, timeouts must be strictly positive, so 0 fails.
        if (timeouts.ConnectionSeconds <= 0)
        {
            result.AddError("timeouts.connection_seconds", "连接超时必须大于 0");
        }

        if (timeouts.DefaultSeconds <= 0)
        {
            result.AddError("timeouts.default_seconds", "默认超时必须大于 0");
        }

        return result;
    }

    public ValidationResult ValidateLogging(LoggingConfig logging)
    {
        var result = new ValidationResult();

        if (logging == null)
        {
            return result;
        }

        if (!string.IsNullOrEmpty(logging.Level) && !ValidLogLevels.Contains(logging.Level.ToLower()))
        {
            result.AddError("logging.level",
                $"无效的日志级别。有效值: {string.Join(", ", ValidLogLevels)}");
        }

        return result;
    }

    public ValidationResult ValidateConnection(ConnectionConfig connection)
    {
        var result = new ValidationResult();

        if (connection == null)
        {
            return result;
        }

        // Zero is permitted for both values; only negatives fail.
        if (connection.ReconnectIntervalSeconds < 0)
        {
            result.AddError("connection.reconnect_interval_seconds", "重连间隔不能为负数");
        }

        if (connection.MaxReconnectAttempts < 0)
        {
            result.AddError("connection.max_reconnect_attempts", "最大重连次数不能为负数");
        }

        return result;
    }

    public ValidationResult ValidateIpAddress(string ip, string fieldName = "ip")
    {
        var result = new ValidationResult();

        if (string.IsNullOrWhiteSpace(ip))
        {
            result.AddError(fieldName, "IP 地址不能为空");
            return result;
        }

        // The early return keeps the Any/Broadcast comparison for addresses that parsed.
        if (!IPAddress.TryParse(ip, out var ipAddress))
        {
            result.AddError(fieldName, "无效的 IP 地址格式");
            return result;
        }

        if (ipAddress.Equals(IPAddress.Any) || ipAddress.Equals(IPAddress.Broadcast))
        {
            result.AddError(fieldName, "不能使用广播或多播地址");
        }

        return result;
    }

    public ValidationResult ValidatePort(int port, string fieldName = "port")
    {
        var result = new ValidationResult();

        if (port < MinPort || port > MaxPort)
        {
            result.AddError(fieldName, $"端口号必须在 {MinPort}-{MaxPort} 范围内");
        }

        return result;
    }

    public ValidationResult ValidateCidr(string cidr, string fieldName = "cidr")
    {
        var result = new ValidationResult();

        if (string.IsNullOrWhiteSpace(cidr))
        {
            result.AddError(fieldName, "CIDR 不能为空");
            return result;
        }

        var parts = cidr.Split('/');
        if (parts.Length != 2)
        {
            result.AddError(fieldName, "CIDR 格式必须是 ip/prefix（如 192.168.1.0/24）");
            return result;
        }

        if (!(IPAddress.TryParse(parts[0], out var netAddr) && netAddr.Equals(IPAddress.Any) && parts[1].Trim() == "0"))
        {
            result.AddErrors(ValidateIpAddress(parts[0], fieldName));
        }

        // The address error above does not stop this check, so a bad address and a bad prefix are
        // both reported. int.TryParse tolerates surrounding whitespace, so " 24" parses.
        if (!int.TryParse(parts[1], out int prefix))
        {
            result.AddError(fieldName, "CIDR 前缀必须是数字");
            return result;
        }

        int maxPrefix = IPAddress.TryParse(parts[0], out var ipAddr) && ipAddr.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6
            ? 128 : 32;

        if (prefix < 0 || prefix > maxPrefix)
        {
            result.AddError(fieldName, $"CIDR 前缀必须在 0-{maxPrefix} 范围内");
        }

        return result;
    }

    public ValidationResult ValidatePrivateKey(string privateKey)
    {
        var result = new ValidationResult();

        if (string.IsNullOrWhiteSpace(privateKey))
        {
            result.AddError("private_key", "私钥不能为空");
            return result;
        }

        // Invalid Base64 makes Convert.FromBase64String throw FormatException, reported below as a
        // format error. Valid Base64 of the wrong size, such as 16 bytes, gets a length error
        // instead.
        try
        {
            var keyBytes = Convert.FromBase64String(privateKey);
            if (keyBytes.Length != WireGuardKeyLength)
            {
                result.AddError("private_key", $"无效的私钥长度。必须是 {WireGuardKeyLength} 字节（Base64 编码后 44 字符）");
            }
        }
        catch (FormatException)
        {
            result.AddError("private_key", "无效的私钥格式。必须是 Base64 编码");
        }

        return result;
    }

    /// <summary>
    /// Same checks as ValidatePrivateKey, reported under the public_key field.
    /// </summary>
    public ValidationResult ValidatePublicKey(string publicKey)
    {
        var result = new ValidationResult();

        if (string.IsNullOrWhiteSpace(publicKey))
        {
            result.AddError("public_key", "公钥不能为空");
            return result;
        }

        try
        {
            var keyBytes = Convert.FromBase64String(publicKey);
            if (keyBytes.Length != WireGuardKeyLength)
            {
                result.AddError("public_key", $"无效的公钥长度。必须是 {WireGuardKeyLength} 字节（Base64 编码后 44 字符）");
            }
        }
        catch (FormatException)
        {
            result.AddError("public_key", "无效的公钥格式。必须是 Base64 编码");
        }

        return result;
    }

    public ValidationResult ValidateDomainSuffix(string suffix)
    {
        var result = new ValidationResult();

        if (string.IsNullOrWhiteSpace(suffix))
        {
            result.AddError("domain_suffix", "域名后缀不能为空");
            return result;
        }

        // Each dot-separated label has 1-63 letters, digits or hyphens and cannot start or end
        // with a hyphen. A leading or trailing dot or an empty label fails, so "mesh.local" passes
        // and "-mesh" or "mesh." do not.
        var domainPattern = @"^[a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?(\.[a-zA-Z0-9]([a-zA-Z0-9\-]{0,61}[a-zA-Z0-9])?)*$";
        if (!Regex.IsMatch(suffix, domainPattern))
        {
            result.AddError("domain_suffix", "无效的域名后缀格式");
        }

        return result;
    }

    public ValidationResult ValidateServerUrl(string url)
    {
        var result = new ValidationResult();

        if (string.IsNullOrWhiteSpace(url))
        {
            result.AddError("server_url", "服务器 URL 不能为空");
            return result;
        }

        if (!Uri.TryCreate(url, UriKind.Absolute, out var uri)
            || (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps))
        {
            result.AddError("server_url", "无效的服务器 URL。必须是 http 或 https 协议");
            return result;
        }

        return result;
    }

    public ValidationResult ValidateMtu(int mtu)
    {
        var result = new ValidationResult();

        // Zero counts as unset and is accepted; any other value must lie within 576-9000
        // inclusive.
        if (mtu != 0)
        {
            if (mtu < MinMtu || mtu > MaxMtu)
            {
                result.AddError("mtu", $"MTU 值必须在 {MinMtu}-{MaxMtu} 范围内");
            }
        }

        return result;
    }

    public ValidationResult ValidateInterfaceName(string interfaceName)
    {
        var result = new ValidationResult();

        if (string.IsNullOrWhiteSpace(interfaceName))
        {
            result.AddError("interface_name", "接口名称不能为空");
            return result;
        }

        // Length and pattern are checked separately, so a name that is too long and badly formed
        // gets two errors.
        if (interfaceName.Length > 15)
        {
            result.AddError("interface_name", "接口名称长度不能超过 15 个字符");
        }

        // The name must start with a letter, followed by letters, digits, '-' or '_'; "wg0" passes
        // and "0wg" fails.
        var namePattern = @"^[a-zA-Z][a-zA-Z0-9\-_]*$";
        if (!Regex.IsMatch(interfaceName, namePattern))
        {
            result.AddError("interface_name", "接口名称必须以字母开头，只能包含字母、数字、下划线和连字符");
        }

        return result;
    }
}
