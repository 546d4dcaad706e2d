namespace LorroNex.Service.Core;

/// <summary>
/// LorroNex.Service.Core 退出码。
/// </summary>
public enum ExitCode
{
    /// <summary>成功</summary>
    Success = 0,

    /// <summary>通用错误</summary>
    GeneralError = 1,

    /// <summary>无效参数</summary>
    InvalidArgument = 2,

    /// <summary>配置文件未找到</summary>
    ConfigNotFound = 3,

    /// <summary>配置文件无效</summary>
    InvalidConfig = 4,

    /// <summary>权限不足（需要管理员/root 权限）</summary>
    PermissionDenied = 5,

    /// <summary>服务未安装</summary>
    ServiceNotInstalled = 10,

    /// <summary>服务已安装</summary>
    ServiceAlreadyInstalled = 11,

    /// <summary>服务启动失败（Windows SCM）</summary>
    ServiceStartFailed = 12,

    /// <summary>服务停止失败</summary>
    ServiceStopFailed = 13,

    /// <summary>网络错误</summary>
    NetworkError = 20,

    /// <summary>连接失败</summary>
    ConnectionFailed = 21,

    /// <summary>认证失败</summary>
    AuthenticationFailed = 22,

    /// <summary>WireGuard 错误</summary>
    WireGuardError = 30,

    /// <summary>密钥生成失败</summary>
    KeyGenerationError = 31,

    /// <summary>无效的密钥格式</summary>
    InvalidKeyFormat = 32,

    /// <summary>gRPC 服务器错误</summary>
    GrpcServerError = 40,

    /// <summary>gRPC 端口被占用</summary>
    GrpcPortInUse = 41,

    /// <summary>gRPC 启动失败</summary>
    GrpcStartupError = 42,
}
