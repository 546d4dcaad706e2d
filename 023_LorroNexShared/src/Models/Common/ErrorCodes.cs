namespace LorroNex.Shared.Models.Common;

/// <summary>
/// LorroNex错误码定义 - 7位数字编码系统
/// 格式: {服务模块}{错误分类}{具体错误}
/// </summary>
public static class ErrorCodes
{
    // ==================== 成功 ====================
    public const int Success = 0;

    // ==================== 通用错误 (1000000-1099999) ====================
    public static class General
    {
        /// <summary>未知错误</summary>
        public const int Unknown = 1000000;

        /// <summary>请求无效</summary>
        public const int InvalidRequest = 1000001;

        /// <summary>参数无效</summary>
        public const int InvalidArgument = 1000002;

        /// <summary>必填参数缺失</summary>
        public const int MissingRequiredField = 1000003;

        /// <summary>格式错误</summary>
        public const int InvalidFormat = 1000004;

        /// <summary>内部错误</summary>
        public const int InternalError = 1000005;

        /// <summary>服务不可用</summary>
        public const int ServiceUnavailable = 1000006;

        /// <summary>请求频率超限</summary>
        public const int RateLimitExceeded = 1000007;

        /// <summary>请求超时</summary>
        public const int Timeout = 1000008;

        /// <summary>功能未实现</summary>
        public const int NotImplemented = 1000009;

        /// <summary>资源耗尽</summary>
        public const int ResourceExhausted = 1000010;
    }

    // ==================== 认证错误 (2000000-2099999) ====================
    public static class Authentication
    {
        /// <summary>未授权</summary>
        public const int Unauthorized = 2000000;

        /// <summary>凭证无效</summary>
        public const int InvalidCredentials = 2000001;

        /// <summary>令牌过期</summary>
        public const int TokenExpired = 2000002;

        /// <summary>令牌无效</summary>
        public const int InvalidToken = 2000003;

        /// <summary>令牌已吊销</summary>
        public const int TokenRevoked = 2000004;

        /// <summary>权限不足</summary>
        public const int InsufficientPermissions = 2000005;

        /// <summary>账户锁定</summary>
        public const int AccountLocked = 2000006;

        /// <summary>账户禁用</summary>
        public const int AccountDisabled = 2000007;

        /// <summary>签名无效</summary>
        public const int InvalidSignature = 2000008;

        /// <summary>挑战失败</summary>
        public const int ChallengeFailed = 2000009;

        /// <summary>刷新令牌过期</summary>
        public const int RefreshTokenExpired = 2000010;
    }

    // ==================== 网络错误 (3000000-3099999) ====================
    public static class Network
    {
        /// <summary>网络不存在</summary>
        public const int NetworkNotFound = 3000000;

        /// <summary>网络未激活</summary>
        public const int NetworkNotActive = 3000001;

        /// <summary>网络已满</summary>
        public const int NetworkFull = 3000002;

        /// <summary>网络ID无效</summary>
        public const int InvalidNetworkId = 3000003;

        /// <summary>网络访问被拒绝</summary>
        public const int NetworkAccessDenied = 3000004;

        /// <summary>子网冲突</summary>
        public const int SubnetConflict = 3000005;

        /// <summary>CIDR无效</summary>
        public const int InvalidCidr = 3000006;

        /// <summary>IP分配失败</summary>
        public const int IpAllocationFailed = 3000007;

        /// <summary>无可用IP</summary>
        public const int NoAvailableIp = 3000008;

        /// <summary>IP地址无效</summary>
        public const int InvalidIpAddress = 3000009;
    }

    // ==================== 节点错误 (4000000-4099999) ====================
    public static class Node
    {
        /// <summary>节点不存在</summary>
        public const int NodeNotFound = 4000000;

        /// <summary>节点未授权</summary>
        public const int NodeNotAuthorized = 4000001;

        /// <summary>节点已存在</summary>
        public const int NodeAlreadyExists = 4000002;

        /// <summary>节点ID无效</summary>
        public const int InvalidNodeId = 4000003;

        /// <summary>节点被拒绝</summary>
        public const int NodeRejected = 4000004;

        /// <summary>节点离线</summary>
        public const int NodeOffline = 4000005;

        /// <summary>公钥无效</summary>
        public const int InvalidPublicKey = 4000006;

        /// <summary>公钥过长</summary>
        public const int PublicKeyTooLong = 4000007;

        /// <summary>主机名过长</summary>
        public const int HostnameTooLong = 4000008;

        /// <summary>主机名无效</summary>
        public const int InvalidHostname = 4000009;

        /// <summary>节点注册失败</summary>
        public const int NodeRegistrationFailed = 4000010;
    }

    // ==================== DERP错误 (5000000-5099999) ====================
    public static class Derp
    {
        /// <summary>DERP服务器不存在</summary>
        public const int DerpServerNotFound = 5000000;

        /// <summary>DERP服务器不可用</summary>
        public const int DerpServerUnavailable = 5000001;

        /// <summary>DERP服务器无效</summary>
        public const int InvalidDerpServer = 5000002;

        /// <summary>DERP区域不存在</summary>
        public const int DerpRegionNotFound = 5000003;

        /// <summary>证书过期</summary>
        public const int CertificateExpired = 5000100;

        /// <summary>证书无效</summary>
        public const int CertificateInvalid = 5000101;

        /// <summary>证书不存在</summary>
        public const int CertificateNotFound = 5000102;

        /// <summary>证书即将过期</summary>
        public const int CertificateWarning = 5000103;
    }

    // ==================== P2P错误 (6000000-6099999) ====================
    public static class P2P
    {
        /// <summary>STUN服务器不存在</summary>
        public const int StunServerNotFound = 6000000;

        /// <summary>STUN服务器不可用</summary>
        public const int StunServerUnavailable = 6000001;

        /// <summary>NAT穿透失败</summary>
        public const int NatTraversalFailed = 6000002;

        /// <summary>打洞失败</summary>
        public const int HolePunchFailed = 6000003;

        /// <summary>ICE连接失败</summary>
        public const int IceConnectionFailed = 6000004;

        /// <summary>TURN分配失败</summary>
        public const int TurnAllocationFailed = 6000005;

        /// <summary>P2P被禁用</summary>
        public const int P2PDisabled = 6000006;
    }

    // ==================== 配置错误 (7000000-7099999) ====================
    public static class Configuration
    {
        /// <summary>配置不存在</summary>
        public const int ConfigNotFound = 7000000;

        /// <summary>配置无效</summary>
        public const int ConfigInvalid = 7000001;

        /// <summary>配置验证失败</summary>
        public const int ConfigValidationFailed = 7000002;

        /// <summary>配置保存失败</summary>
        public const int ConfigSaveFailed = 7000003;

        /// <summary>配置加载失败</summary>
        public const int ConfigLoadFailed = 7000004;
    }

    // ==================== 数据库错误 (8000000-8099999) ====================
    public static class Database
    {
        /// <summary>数据库连接失败</summary>
        public const int DbConnectionFailed = 8000000;

        /// <summary>数据库查询失败</summary>
        public const int DbQueryFailed = 8000001;

        /// <summary>数据库事务失败</summary>
        public const int DbTransactionFailed = 8000002;

        /// <summary>唯一约束冲突</summary>
        public const int DuplicateKey = 8000003;

        /// <summary>并发冲突</summary>
        public const int ConcurrencyConflict = 8000004;
    }
}
