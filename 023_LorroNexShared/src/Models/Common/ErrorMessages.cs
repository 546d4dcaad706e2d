/*
 * Maps numeric error codes from ErrorCodes to user-facing Chinese text through a single static
 * lookup table. Both GetMessage overloads look up the exact integer code and differ only in what
 * they return when no entry exists. LorroNexException calls the one-argument overload to fill in
 * its message when none is given. The grouping comments state numeric ranges per module, but the
 * lookup itself does not use any ranges.
 */
namespace LorroNex.Shared.Models.Common;

/// <summary>
/// LorroNex错误代码定义
/// 使用分段编号系统，每个模块占用不同的数字范围
/// </summary>
public static class ErrorMessages
{
    /// <summary>
    /// The table is built once when the type is first used. The collection initializer calls Add
    /// for each entry, so if two ErrorCodes constants had the same value, Add would throw and first
    /// use of ErrorMessages would fail with a TypeInitializationException. The table is never
    /// modified after that.
    /// </summary>
    private static readonly Dictionary<int, string> Messages = new()
    {
        // 通用错误 (1000000-1009999)
        { ErrorCodes.General.Unknown, "发生未知错误" },
        { ErrorCodes.General.InvalidRequest, "请求无效" },
        { ErrorCodes.General.InvalidArgument, "参数无效" },
        { ErrorCodes.General.MissingRequiredField, "缺少必填字段" },
        { ErrorCodes.General.InvalidFormat, "格式无效" },
        { ErrorCodes.General.InternalError, "内部服务器错误" },
        { ErrorCodes.General.ServiceUnavailable, "服务暂时不可用" },
        { ErrorCodes.General.RateLimitExceeded, "请求过于频繁，请稍后再试" },
        { ErrorCodes.General.Timeout, "请求超时" },
        { ErrorCodes.General.NotImplemented, "功能尚未实现" },
        { ErrorCodes.General.ResourceExhausted, "资源已耗尽" },

        // 认证错误 (2000000-2009999)
        { ErrorCodes.Authentication.Unauthorized, "未授权访问" },
        { ErrorCodes.Authentication.InvalidCredentials, "凭据无效" },
        { ErrorCodes.Authentication.TokenExpired, "令牌已过期" },
        { ErrorCodes.Authentication.InvalidToken, "令牌无效" },
        { ErrorCodes.Authentication.TokenRevoked, "令牌已被撤销" },
        { ErrorCodes.Authentication.InsufficientPermissions, "权限不足" },
        { ErrorCodes.Authentication.AccountLocked, "账户已被锁定" },
        { ErrorCodes.Authentication.AccountDisabled, "账户已被禁用" },
        { ErrorCodes.Authentication.InvalidSignature, "签名无效" },
        { ErrorCodes.Authentication.ChallengeFailed, "挑战验证失败" },
        { ErrorCodes.Authentication.RefreshTokenExpired, "刷新令牌已过期" },

        // 网络错误 (3000000-3009999)
        { ErrorCodes.Network.NetworkNotFound, "网络不存在" },
        { ErrorCodes.Network.NetworkNotActive, "网络未激活" },
        { ErrorCodes.Network.NetworkFull, "网络已达到最大节点数" },
        { ErrorCodes.Network.InvalidNetworkId, "网络ID无效" },
        { ErrorCodes.Network.NetworkAccessDenied, "没有访问该网络的权限" },
        { ErrorCodes.Network.SubnetConflict, "子网冲突" },
        { ErrorCodes.Network.InvalidCidr, "CIDR格式无效" },
        { ErrorCodes.Network.IpAllocationFailed, "IP地址分配失败" },
        { ErrorCodes.Network.NoAvailableIp, "没有可用的IP地址" },
        { ErrorCodes.Network.InvalidIpAddress, "IP地址无效" },

        // 节点错误 (4000000-4009999)
        { ErrorCodes.Node.NodeNotFound, "节点不存在" },
        { ErrorCodes.Node.NodeNotAuthorized, "节点未授权" },
        { ErrorCodes.Node.NodeAlreadyExists, "节点已存在" },
        { ErrorCodes.Node.InvalidNodeId, "节点ID无效" },
        { ErrorCodes.Node.NodeRejected, "节点已被拒绝" },
        { ErrorCodes.Node.NodeOffline, "节点离线" },
        { ErrorCodes.Node.InvalidPublicKey, "公钥无效" },
        { ErrorCodes.Node.PublicKeyTooLong, "公钥过长（最大256字节）" },
        { ErrorCodes.Node.HostnameTooLong, "主机名过长（最大256字符）" },
        { ErrorCodes.Node.InvalidHostname, "主机名无效" },
        { ErrorCodes.Node.NodeRegistrationFailed, "节点注册失败" },

        // DERP错误 (5000000-5009999)
        { ErrorCodes.Derp.DerpServerNotFound, "DERP服务器不存在" },
        { ErrorCodes.Derp.DerpServerUnavailable, "DERP服务器不可用" },
        { ErrorCodes.Derp.InvalidDerpServer, "DERP服务器配置无效" },
        { ErrorCodes.Derp.DerpRegionNotFound, "DERP区域不存在" },
        { ErrorCodes.Derp.CertificateExpired, "证书已过期" },
        { ErrorCodes.Derp.CertificateInvalid, "证书无效" },
        { ErrorCodes.Derp.CertificateNotFound, "证书文件不存在" },
        { ErrorCodes.Derp.CertificateWarning, "证书即将过期" },

        // ICE/STUN/TURN错误 (6000000-6009999)
        { ErrorCodes.P2P.StunServerNotFound, "STUN服务器不存在" },
        { ErrorCodes.P2P.StunServerUnavailable, "STUN服务器不可用" },
        { ErrorCodes.P2P.NatTraversalFailed, "NAT穿透失败" },
        { ErrorCodes.P2P.HolePunchFailed, "打洞失败" },
        { ErrorCodes.P2P.IceConnectionFailed, "ICE连接失败" },
        { ErrorCodes.P2P.TurnAllocationFailed, "TURN分配失败" },
        { ErrorCodes.P2P.P2PDisabled, "P2P功能未启用" },

        // 配置错误 (7000000-7009999)
        { ErrorCodes.Configuration.ConfigNotFound, "配置文件不存在" },
        { ErrorCodes.Configuration.ConfigInvalid, "配置无效" },
        { ErrorCodes.Configuration.ConfigValidationFailed, "配置验证失败" },
        { ErrorCodes.Configuration.ConfigSaveFailed, "配置保存失败" },
        { ErrorCodes.Configuration.ConfigLoadFailed, "配置加载失败" },

        // 数据库错误 (8000000-8009999)
        { ErrorCodes.Database.DbConnectionFailed, "数据库连接失败" },
        { ErrorCodes.Database.DbQueryFailed, "数据库查询失败" },
        { ErrorCodes.Database.DbTransactionFailed, "数据库事务失败" },
        { ErrorCodes.Database.DuplicateKey, "数据已存在（重复键）" },
        { ErrorCodes.Database.ConcurrencyConflict, "并发冲突，请重试" }
    };

    /// <summary>
    /// 获取错误消息
    /// </summary>
    /// <param name="errorCode">错误代码</param>
    /// <returns>错误消息，如果错误代码不存在则返回默认消息</returns>
    public static string GetMessage(int errorCode)
    {
        // For a code with no entry, for example 42, the result is "未知错误 (代码: 42)", so a message is
        // always returned.
        return Messages.TryGetValue(errorCode, out var message)
            ? message
            : $"未知错误 (代码: {errorCode})";
    }

    /// <summary>
    /// 获取错误消息（带自定义消息）
    /// </summary>
    /// <param name="errorCode">错误代码</param>
    /// <param name="defaultMessage">默认消息</param>
    /// <returns>错误消息</returns>
    public static string GetMessage(int errorCode, string defaultMessage)
    {
        // Same lookup, but an unknown code returns defaultMessage exactly as passed, with no code
        // inserted into it.
        return Messages.TryGetValue(errorCode, out var message)
            ? message
            : defaultMessage;
    }
}
