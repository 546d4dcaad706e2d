/*
 * Checks a loaded client configuration section by section and collects the problems it finds in a
 * single ConfigValidationResult. Validate calls one private checker for each section in a fixed
 * order. Each checker adds blocking problems to Errors and advisory ones to Warnings on that
 * shared result. Only Errors decide IsValid, so warnings never make a configuration fail. After
 * all checks, the outcome is written to the Serilog log. The two private helpers at the end handle
 * the CIDR and Base64 format tests.
 */
using System.Text.RegularExpressions;
using LorroNex.Client.Models.Config;

namespace LorroNex.Client.Services;

public static class ConfigValidator
{
    /// <summary>
    /// The pattern accepts four dotted octets from 0 to 255, then a one- or two-digit prefix
    /// captured in group 1. The pattern alone lets prefixes up to 99 through, so IsValidCidr still
    /// limits the prefix to 0–32.
    /// </summary>
    private static readonly Regex CidrRegex = new(@"^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)/(\d{1,2})$", RegexOptions.Compiled);
    /// <summary>
    /// Allows only the standard Base64 alphabet with at most two trailing '=' characters.
    /// Whitespace and the URL-safe characters '-' and '_' fail. The empty string matches, but
    /// IsValidBase64 rejects blank input before it gets here.
    /// </summary>
    private static readonly Regex Base64Regex = new(@"^[A-Za-z0-9+/]*={0,2}$", RegexOptions.Compiled);

    public static ConfigValidationResult Validate(ClientConfig config)
    {
        var result = new ConfigValidationResult();

        // A null config returns at once with a single error. None of the logging below runs for
        // it.
        if (config is null)
        {
            result.Errors.Add("配置对象为空");
            result.IsValid = false;
            return result;
        }

        // This call order sets the order of messages in Errors and Warnings, and so the order they
        // are logged in. The section objects are read directly here, so each one must be present.
        ValidateNodeConfig(config.Node, result);
        ValidateNetworkConfig(config.Network, result);
        ValidateControlPlaneConfig(config.Control, result);
        ValidateDerpConfig(config.Derp, result);
        ValidateNatTraversalConfig(config.NatTraversal, result);
        ValidateLoggingConfig(config.Logging, result);
        ValidateConnectionConfig(config.Connection, result);
        ValidateTimeoutConfig(config.Timeouts, result);
        ValidateRetryConfig(config.Retry, result);

        // Warnings have no effect here; one or more errors is the only thing that makes the result
        // invalid.
        result.IsValid = result.Errors.Count == 0;

        if (result.IsValid)
        {
            Serilog.Log.Information("Configuration validation passed");
        }
        else
        {
            Serilog.Log.Error("Configuration validation failed, {ErrorCount} errors found", result.Errors.Count);
            foreach (var error in result.Errors)
            {
                Serilog.Log.Error("  - {Error}", error);
            }
        }

        // Warnings are logged whether or not validation passed.
        foreach (var warning in result.Warnings)
        {
            Serilog.Log.Warning("Configuration warning: {Warning}", warning);
        }

        return result;
    }

    private static void ValidateNodeConfig(NodeConfig config, ConfigValidationResult result)
    {
        // A blank hostname is only a warning. The other hostname checks apply only when a name is
        // given.
        if (string.IsNullOrWhiteSpace(config.Hostname))
        {
            result.Warnings.Add("节点主机名为空，注册后将自动设置");
        }
        else if (config.Hostname.Length > 63)
        {
            result.Errors.Add("节点主机名长度不能超过63个字符");
        }
        else if (!Regex.IsMatch(config.Hostname, @"^[a-zA-Z0-9][a-zA-Z0-9\-]*[a-zA-Z0-9]$"))
        {
            // The pattern needs both a first and a last alphanumeric character. A one-character
            // name such as "a" is therefore rejected, and so is any dotted name, since dots are
            // not allowed.
            result.Errors.Add("节点主机名只能包含字母、数字和连字符，且不能以连字符开头或结尾");
        }

        // The inline key is optional; it is only checked when present.
        if (!string.IsNullOrEmpty(config.PrivateKey))
        {
            if (!IsValidBase64(config.PrivateKey))
            {
                result.Errors.Add("节点私钥格式无效，必须是有效的Base64编码");
            }
            else
            {
                // IsValidBase64 has already decoded this string successfully, so this decode
                // cannot throw. A valid 32-byte key is 44 Base64 characters ending in one '='.
                var keyBytes = Convert.FromBase64String(config.PrivateKey);
                if (keyBytes.Length != 32)
                {
                    result.Errors.Add("节点私钥长度无效，必须是32字节");
                }
            }
        }

        // Missing key files only produce warnings; they never fail validation.
        if (!string.IsNullOrEmpty(config.PrivateKeyPath) && !File.Exists(config.PrivateKeyPath))
        {
            result.Warnings.Add($"私钥文件不存在: {config.PrivateKeyPath}");
        }

        if (!string.IsNullOrEmpty(config.PublicKeyPath) && !File.Exists(config.PublicKeyPath))
        {
            result.Warnings.Add($"公钥文件不存在: {config.PublicKeyPath}");
        }
    }

    private static void ValidateNetworkConfig(NetworkConfig config, ConfigValidationResult result)
    {
        if (!string.IsNullOrEmpty(config.Cidr))
        {
            if (!IsValidCidr(config.Cidr))
            {
                result.Errors.Add($"网络CIDR格式无效: {config.Cidr}");
            }
            else
            {
                var parts = config.Cidr.Split('/');
                if (System.Net.IPAddress.TryParse(parts[0], out var ipAddress))
                {
                    var prefixLength = int.Parse(parts[1]);
                    if (prefixLength < 8 || prefixLength > 30)
                    {
                        result.Warnings.Add($"网络CIDR前缀长度 {prefixLength} 不在推荐范围内 (8-30)");
                    }
                }
            }
        }

        // Examples: 1200 is an error, 1400 passes silently, and 9000 passes with the warning
        // below.
        if (config.Mtu < 1280 || config.Mtu > 9000)
        {
            result.Errors.Add($"MTU值 {config.Mtu} 无效，必须在1280-9000范围内");
        }
        else if (config.Mtu > 1500)
        {
            result.Warnings.Add($"MTU值 {config.Mtu} 大于标准以太网MTU (1500)，可能需要网络支持");
        }

        if (string.IsNullOrWhiteSpace(config.InterfaceName))
        {
            result.Errors.Add("接口名称不能为空");
        }
        else if (config.InterfaceName.Length > 15)
        {
            result.Errors.Add("接口名称长度不能超过15个字符");
        }
        else if (!Regex.IsMatch(config.InterfaceName, @"^[a-zA-Z][a-zA-Z0-9]*$"))
        {
            // The name must be 1–15 characters, starting with a letter and followed only by
            // letters and digits. So "wg0" passes, while "wg-0" or "0wg" fail.
            result.Errors.Add("接口名称必须以字母开头，只能包含字母和数字");
        }

        // Each entry must be an IPv4 or IPv6 literal, so a host name such as a resolver domain is
        // an error. An empty list produces no messages.
        foreach (var dns in config.DnsServers)
        {
            if (!System.Net.IPAddress.TryParse(dns, out _))
            {
                result.Errors.Add($"DNS服务器地址格式无效: {dns}");
            }
        }

        // MagicDns may be null or disabled, and then nothing is checked. Suffix takes precedence
        // over Domain, and it is an error only when both are blank.
        if (config.MagicDns != null && config.MagicDns.Enabled)
        {
            if (string.IsNullOrWhiteSpace(config.MagicDns.Suffix) && string.IsNullOrWhiteSpace(config.MagicDns.Domain))
            {
                result.Errors.Add("MagicDNS启用时，DNS后缀不能为空");
            }
            else
            {
                var suffix = !string.IsNullOrWhiteSpace(config.MagicDns.Suffix)
                    ? config.MagicDns.Suffix
                    : config.MagicDns.Domain;

                if (!suffix.Contains('.'))
                {
                    result.Warnings.Add($"MagicDNS后缀 '{suffix}' 不包含点，可能不符合DNS规范");
                }
            }
        }
    }

    private static void ValidateControlPlaneConfig(ControlPlaneConfig config, ConfigValidationResult result)
    {
        if (string.IsNullOrWhiteSpace(config.ServerUrl))
        {
            result.Errors.Add("控制平面服务器URL不能为空");
        }
        else
        {
            if (!Uri.TryCreate(config.ServerUrl, UriKind.Absolute, out var uri))
            {
                result.Errors.Add($"控制平面服务器URL格式无效: {config.ServerUrl}");
            }
            else if (uri.Scheme != "http" && uri.Scheme != "https")
            {
                result.Errors.Add($"控制平面服务器URL必须使用HTTP或HTTPS协议: {config.ServerUrl}");
            }
        }

        // The poll interval never causes an error; values outside 10–3600 seconds only warn.
        if (config.OfflineMessagePollIntervalSeconds < 10)
        {
            result.Warnings.Add($"离线消息轮询间隔 {config.OfflineMessagePollIntervalSeconds}秒 过短，可能增加服务器负载");
        }
        else if (config.OfflineMessagePollIntervalSeconds > 3600)
        {
            result.Warnings.Add($"离线消息轮询间隔 {config.OfflineMessagePollIntervalSeconds}秒 过长，可能导致消息延迟");
        }
    }

    private static void ValidateDerpConfig(DerpConfig config, ConfigValidationResult result)
    {
        // A null or empty list is only a warning. For listed servers, messages do not say which
        // server they came from, so two bad entries produce two identical errors.
        if (config.Servers == null || config.Servers.Count == 0)
        {
            result.Warnings.Add("未配置DERP服务器，P2P连接失败时将无法回退到中继");
        }
        else
        {
            foreach (var server in config.Servers)
            {
                if (string.IsNullOrWhiteSpace(server.Hostname))
                {
                    result.Errors.Add("DERP服务器主机名不能为空");
                }

                // Port 0 is rejected here, whereas a STUN port of 0 is accepted below.
                if (server.Port < 1 || server.Port > 65535)
                {
                    result.Errors.Add($"DERP服务器端口 {server.Port} 无效，必须在1-65535范围内");
                }

                // StunPort = 0 表示该 DERP 不提供 STUN 能力，是合法的
                if (server.StunPort < 0 || server.StunPort > 65535)
                {
                    result.Errors.Add($"DERP服务器STUN端口 {server.StunPort} 无效，必须在0-65535范围内（0 表示不提供 STUN）");
                }
            }
        }
    }

    private static void ValidateNatTraversalConfig(NatTraversalConfig config, ConfigValidationResult result)
    {
        foreach (var stun in config.StunServers)
        {
            if (string.IsNullOrWhiteSpace(stun))
            {
                result.Errors.Add("STUN服务器地址不能为空");
            }
            else if (!stun.StartsWith("stun://", StringComparison.OrdinalIgnoreCase) &&
                     !stun.StartsWith("stuns://", StringComparison.OrdinalIgnoreCase))
            {
                result.Warnings.Add($"STUN服务器地址 '{stun}' 建议使用 stun:// 或 stuns:// 协议前缀");
            }
        }

        // Only a blank Server is an error; missing credentials only warn. The warning text quotes
        // Server, which may itself be blank.
        foreach (var turn in config.TurnServers)
        {
            if (string.IsNullOrWhiteSpace(turn.Server))
            {
                result.Errors.Add("TURN服务器地址不能为空");
            }

            if (string.IsNullOrWhiteSpace(turn.Username))
            {
                result.Warnings.Add($"TURN服务器 '{turn.Server}' 未配置用户名");
            }

            if (string.IsNullOrWhiteSpace(turn.Password))
            {
                result.Warnings.Add($"TURN服务器 '{turn.Server}' 未配置密码");
            }
        }
    }

    private static void ValidateLoggingConfig(LoggingConfig config, ConfigValidationResult result)
    {
        // Level is lowercased before the lookup, so "Info" and "INFORMATION" both pass. The short
        // and long spellings are both accepted.
        var validLevels = new[] { "verbose", "debug", "info", "information", "warn", "warning", "error", "fatal" };
        if (!validLevels.Contains(config.Level.ToLower()))
        {
            result.Errors.Add($"日志级别 '{config.Level}' 无效，必须是以下之一: {string.Join(", ", validLevels)}");
        }

        if (!string.IsNullOrEmpty(config.FilePath))
        {
            // Any exception while taking the directory part is recorded as an error. A directory
            // that does not exist only warns. A bare file name gives an empty directory and is not
            // checked further.
            try
            {
                var directory = Path.GetDirectoryName(config.FilePath);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory))
                {
                    result.Warnings.Add($"日志文件目录不存在，将在首次写入时创建: {directory}");
                }
            }
            catch (Exception ex)
            {
                result.Errors.Add($"日志文件路径无效: {config.FilePath} - {ex.Message}");
            }
        }
    }

    private static void ValidateConnectionConfig(ConnectionConfig config, ConfigValidationResult result)
    {
        // Below 1 second is an error and above 300 seconds is a warning; the range 1–300 passes
        // silently.
        if (config.HeartbeatIntervalSeconds < 1)
        {
            result.Errors.Add($"心跳间隔 {config.HeartbeatIntervalSeconds}秒 无效，必须至少为1秒");
        }
        else if (config.HeartbeatIntervalSeconds > 300)
        {
            result.Warnings.Add($"心跳间隔 {config.HeartbeatIntervalSeconds}秒 过长，可能导致连接超时检测延迟");
        }

        if (config.ReconnectIntervalSeconds < 1)
        {
            result.Errors.Add($"重连间隔 {config.ReconnectIntervalSeconds}秒 无效，必须至少为1秒");
        }

        // A small queue capacity is only ever a warning, never an error.
        if (config.MessageQueueCapacity < 100)
        {
            result.Warnings.Add($"消息队列容量 {config.MessageQueueCapacity} 较小，可能导致消息丢失");
        }
    }

    private static void ValidateTimeoutConfig(TimeoutConfig config, ConfigValidationResult result)
    {
        // The default and quick-operation timeouts fail below 1 second. The registration timeout
        // only warns below 5 seconds and is never an error.
        if (config.DefaultSeconds < 1)
        {
            result.Errors.Add($"默认超时时间 {config.DefaultSeconds}秒 无效，必须至少为1秒");
        }

        if (config.RegistrationSeconds < 5)
        {
            result.Warnings.Add($"注册超时时间 {config.RegistrationSeconds}秒 较短，可能在网络延迟高时失败");
        }

        if (config.QuickOperationSeconds < 1)
        {
            result.Errors.Add($"快速操作超时时间 {config.QuickOperationSeconds}秒 无效，必须至少为1秒");
        }
    }

    private static void ValidateRetryConfig(RetryConfig config, ConfigValidationResult result)
    {
        // Negative values are errors, values above 10 warn, and 0 is accepted.
        if (config.MaxRetries < 0)
        {
            result.Errors.Add($"最大重试次数 {config.MaxRetries} 无效，必须为非负数");
        }
        else if (config.MaxRetries > 10)
        {
            result.Warnings.Add($"最大重试次数 {config.MaxRetries} 较大，可能导致操作延迟过长");
        }

        if (config.RetryIntervalMs < 100)
        {
            result.Warnings.Add($"重试间隔 {config.RetryIntervalMs}ms 较短，可能无法有效应对临时故障");
        }

        // The cap is compared only when exponential backoff is on. For example, an interval of 500
        // ms with a cap of 200 ms is an error; with backoff off, the same values pass.
        if (config.EnableExponentialBackoff && config.MaxBackoffMs < config.RetryIntervalMs)
        {
            result.Errors.Add("指数退避启用时，最大退避间隔必须大于等于初始重试间隔");
        }

        // A multiplier below 1.0 only warns; it never fails validation.
        if (config.BackoffMultiplier < 1.0)
        {
            result.Warnings.Add($"退避乘数 {config.BackoffMultiplier} 小于1，可能导致退避效果不明显");
        }
    }

    /// <summary>
    /// Returns false for blank text or a regex mismatch. It returns true only when the captured
    /// prefix lies in 0–32.
    /// </summary>
    private static bool IsValidCidr(string cidr)
    {
        if (string.IsNullOrWhiteSpace(cidr))
            return false;

        var match = CidrRegex.Match(cidr);
        if (!match.Success)
            return false;

        var prefixLength = int.Parse(match.Groups[1].Value);
        return prefixLength >= 0 && prefixLength <= 32;
    }

    /// <summary>
    /// The regex gives a cheap first filter, then a real decode catches what the pattern allows
    /// through. For example, "abc" matches the pattern but has a length that is not a multiple of
    /// 4, so the decode throws and the method returns false.
    /// </summary>
    private static bool IsValidBase64(string base64)
    {
        if (string.IsNullOrWhiteSpace(base64))
            return false;

        if (!Base64Regex.IsMatch(base64))
            return false;

        try
        {
            Convert.FromBase64String(base64);
            return true;
        }
        catch
        {
            return false;
        }
    }
}
