/*
 * String error identifiers for API responses. Being const, each value is copied into calling
 * assemblies at compile time, so changing one means rebuilding those callers.
 */
namespace LorroNex.Shared.Models.Common;

/// <summary>
/// 错误码字符串映射 - 用于API响应
/// </summary>
public static class ErrorCodeStrings
{
    /// <summary>
    /// Most values spell their member name in upper snake case, but Unknown maps to UNKNOWN_ERROR.
    /// </summary>
    public const string Unknown = "UNKNOWN_ERROR";
    public const string ValidationError = "VALIDATION_ERROR";
    public const string NotFound = "NOT_FOUND";
    public const string Unauthorized = "UNAUTHORIZED";
    public const string Forbidden = "FORBIDDEN";
    public const string Conflict = "CONFLICT";
    public const string InternalError = "INTERNAL_ERROR";
    public const string ServiceUnavailable = "SERVICE_UNAVAILABLE";
    public const string Timeout = "TIMEOUT";
    public const string NetworkError = "NETWORK_ERROR";
    public const string ConnectionFailed = "CONNECTION_FAILED";
    public const string AuthenticationFailed = "AUTHENTICATION_FAILED";
    public const string InvalidConfiguration = "INVALID_CONFIGURATION";
}
