/*
 * Classifies gRPC RpcException status codes. One method logs a failure at a level matching its
 * status and returns whether the caller should reconnect. The others map a status code to
 * retryable, recoverable or closed categories, or to a Chinese user-facing message. The methods
 * share no state and can be called in any order.
 */
using Grpc.Core;
using Serilog;

namespace LorroNex.Client.Services;

/// <summary>
/// gRPC 异常处理工具
/// 提供统一的异常处理和日志记录
/// </summary>
public static class GrpcExceptionHelper
{
    /// <summary>
    /// 处理 RPC 异常并记录日志
    /// </summary>
    /// <param name="ex">RPC 异常</param>
    /// <param name="operation">操作描述</param>
    /// <param name="logger">日志记录器名称</param>
    /// <returns>是否应该继续重试</returns>
    public static bool HandleRpcException(RpcException ex, string operation, string? logger = null)
    {
        // An OK status here means the stream ended without error, yet it still returns true so the
        // caller reconnects.
        if (ex.StatusCode == StatusCode.OK)
        {
            Log.Information("{Operation} stream closed normally{Context}",
                operation, logger != null ? $" ({logger})" : "");
            return true; // 流正常关闭，允许重连
        }
        else if (ex.StatusCode == StatusCode.Cancelled)
        {
            // Cancelled is the only status that returns false, so only cancellation stops the
            // caller's reconnect loop.
            Log.Information("{Operation} canceled{Context}",
                operation, logger != null ? $" ({logger})" : "");
            return false; // 用户取消，不重试
        }
        else if (IsRecoverableStreamError(ex.StatusCode))
        {
            Log.Warning(ex, "{Operation} error (recoverable): {StatusCode}{Context}",
                operation, ex.StatusCode, logger != null ? $" ({logger})" : "");
            return true; // 可恢复错误，允许重试
        }
        else
        {
            // Any other status, such as Unauthenticated or PermissionDenied, is logged as an error
            // but still returns true.
            Log.Error(ex, "{Operation} failed with status code {StatusCode}: {Message}{Context}",
                operation, ex.StatusCode, ex.Status.Detail, logger != null ? $" ({logger})" : "");
            return true; // 其他错误，允许重试
        }
    }

    /// <summary>
    /// 检查状态码是否需要重试
    /// </summary>
    /// <param name="statusCode">状态码</param>
    /// <returns>是否应该重试</returns>
    public static bool IsRetryableError(StatusCode statusCode)
    {
        // This is broader than IsRecoverableStreamError, because Aborted and Unknown also count as
        // retryable here.
        return statusCode switch
        {
            // 可重试的错误
            StatusCode.DeadlineExceeded => true,
            StatusCode.Internal => true,
            StatusCode.Unavailable => true,
            StatusCode.Aborted => true,
            StatusCode.Unknown => true,
            _ => false
        };
    }

    /// <summary>
    /// 检查状态码是否为可恢复的流错误
    /// </summary>
    public static bool IsRecoverableStreamError(StatusCode statusCode)
    {
        return statusCode == StatusCode.Internal ||
               statusCode == StatusCode.Unavailable ||
               statusCode == StatusCode.DeadlineExceeded;
    }

    /// <summary>
    /// 检查状态码是否表示正常关闭
    /// </summary>
    public static bool IsStreamClosed(StatusCode statusCode)
    {
        // Cancelled counts as a normal close here, though HandleRpcException treats it as the one
        // case not to retry.
        return statusCode == StatusCode.OK ||
               statusCode == StatusCode.Cancelled;
    }

    /// <summary>
    /// 获取用户友好的错误消息
    /// </summary>
    public static string GetUserFriendlyMessage(RpcException ex)
    {
        // Only the first four cases and the default include the server's Status.Detail; the other
        // cases return fixed text.
        return ex.StatusCode switch
        {
            StatusCode.InvalidArgument => $"无效请求: {ex.Status.Detail}",
            StatusCode.NotFound => $"资源未找到: {ex.Status.Detail}",
            StatusCode.FailedPrecondition => $"操作不允许: {ex.Status.Detail}",
            StatusCode.ResourceExhausted => $"资源耗尽: {ex.Status.Detail}",
            StatusCode.Unauthenticated => "身份验证失败。请检查您的凭据。",
            StatusCode.PermissionDenied => "权限被拒绝。您可能没有访问此资源的权限。",
            StatusCode.Unavailable => "服务暂时不可用。请稍后再试。",
            StatusCode.DeadlineExceeded => "操作超时。请重试。",
            StatusCode.Internal => "发生内部错误。请重试。",
            _ => $"操作失败: {ex.Status.Detail}"
        };
    }
}
