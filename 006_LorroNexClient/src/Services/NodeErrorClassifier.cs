namespace LorroNex.Client.Services;

/// <summary>
/// Unified classification for node operation errors.
/// </summary>
public static class NodeErrorClassifier
{
    /// <summary>
    /// Check if error message indicates a deleted node.
    /// </summary>
    public static bool IsDeletedNodeErrorMsg(string? msg)
    {
        if (string.IsNullOrEmpty(msg)) return false;
        // Matching is by substring: any message containing "deleted", in any case, matches. The
        // Chinese phrase must match exactly.
        return msg.Contains("deleted", StringComparison.OrdinalIgnoreCase) ||
               msg.Contains("删除", StringComparison.Ordinal);
    }

    /// <summary>
    /// Check if error message indicates node not found.
    /// </summary>
    public static bool IsNodeNotFoundErrorMsg(string? msg)
    {
        if (string.IsNullOrEmpty(msg)) return false;
        return msg.Contains("not found", StringComparison.OrdinalIgnoreCase) ||
               msg.Contains("未找到", StringComparison.Ordinal) ||
               msg.Contains("不存在", StringComparison.Ordinal);
    }

    /// <summary>
    /// Check if error message indicates a disabled node.
    /// </summary>
    public static bool IsNodeDisabledErrorMsg(string? msg)
    {
        if (string.IsNullOrEmpty(msg)) return false;
        return msg.Contains("disabled", StringComparison.OrdinalIgnoreCase) ||
               msg.Contains("禁用", StringComparison.Ordinal);
    }

    /// <summary>
    /// Check if error message indicates an expired refresh token.
    /// </summary>
    public static bool IsRefreshTokenExpiredErrorMsg(string? msg)
    {
        if (string.IsNullOrEmpty(msg)) return false;
        // Any mention of "refresh token" matches, not only messages about expiry.
        return msg.Contains("refresh token", StringComparison.OrdinalIgnoreCase) ||
               msg.Contains("刷新令牌已过期", StringComparison.Ordinal) ||
               msg.Contains("token expired", StringComparison.OrdinalIgnoreCase) ||
               msg.Contains("令牌已过期且刷新失败", StringComparison.Ordinal);
    }

    /// <summary>
    /// Classify by error code (more reliable than string matching).
    /// </summary>
    public static bool IsNodeNotFoundErrorByCode(int errorCode)
    {
        // Only exactly 404 counts.
        return errorCode == 404;
    }

    /// <summary>
    /// Determine if this is a node-not-found error (for status reporting).
    /// </summary>
    public static bool IsNodeNotFoundError(int errorCode, string? errorMessage)
    {
        // A non-404 code still matches when the message says not found.
        if (IsNodeNotFoundErrorByCode(errorCode)) return true;
        return IsNodeNotFoundErrorMsg(errorMessage);
    }

    public static bool IsNodeDeletedError(int errorCode, string? errorMessage)
    {
        // The error code is ignored. Only the message decides.
        return IsDeletedNodeErrorMsg(errorMessage);
    }

    public static bool IsNodeDisabledError(int errorCode, string? errorMessage)
    {
        // The error code is ignored. Only the message decides.
        return IsNodeDisabledErrorMsg(errorMessage);
    }
}
