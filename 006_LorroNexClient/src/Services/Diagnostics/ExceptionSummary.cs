/*
 * Turns an exception and everything nested inside it into one short line for display, and checks
 * the same nested set for signs of a TLS or SSL failure. Flatten walks InnerException links and
 * AggregateException children depth-first, skipping any exception it has already seen, and both
 * Describe and IsTlsFailure work from that walk. Describe takes the last exception of the walk as
 * the root, adds its short type name in brackets and caps the length. LooksLikeTlsFailure is
 * public, so callers can also pass their own sequence.
 */
using System.Collections.Generic;
using System.Linq;

namespace LorroNex.Client.Services.Diagnostics;

/// <summary>
/// 把任意异常链压缩成「用户能看懂」的一行字符串。
/// gRPC 的 SslException / AggregateException 包裹会让最外层异常信息变成
/// "The SSL connection could not be established, see inner exception."，没有任何定位价值。
/// 这里把根因挖出来，只保留 message + 异常短类型名。
/// </summary>
public static class ExceptionSummary
{
    /// <summary>
    /// 常见 TLS 异常关键词（匹配时忽略大小写），用于识别各平台上的 SslException、
    /// 以及 .NET 的 AuthenticationException 等。
    /// </summary>
    private static readonly string[] TlsMarkers =
    {
        "SslException",
        "AuthenticationException",
        "Authentication failed",
        "SSL handshake",
        "TLS handshake",
        "handshake failed",
        "net_auth",
        "AndroidCrypto",
        "Java.Security",
        "CERTIFICATE_VERIFY_FAILED",
        "certificate chain",
        "unable to get local issuer",
        "remote certificate",
    };

    /// <summary>
    /// 沿 Exception InnerException + AggregateException InnerExceptions 展开，
    /// 取展开结果中的最后一个异常作为根因；message 依次取根因、最外层异常、
    /// AggregateException 内层中第一个非空的；都为空时只返回短类型名。
    /// </summary>
    public static string Describe(System.Exception? ex, int maxLength = 240)
    {
        if (ex == null)
        {
            return "unknown error (null exception)";
        }

        // The walk is lazy, and both the count and the last element are needed, so it is listed
        // once. The walk always yields ex itself first, so the list is never empty.
        var chain = Flatten(ex).ToList();
        // 取展开顺序中的最后一个异常作为根因。
        var last = chain[chain.Count - 1];
        // If the root's message is blank, this falls back to the outer message, then to the first
        // non-blank message among an AggregateException's direct children. If all of them are
        // blank, the summary is only the bracketed type name.
        var message = FirstNonEmpty(last.Message, ex.Message, FindAggregateMessages(ex));
        var typeName = ShortTypeName(last);
        var summary = string.IsNullOrWhiteSpace(message)
            ? $"[{typeName}]"
            : $"{message.Trim()} [{typeName}]";

        if (summary.Length > maxLength)
        {
            // This cuts one character short to leave room for the ellipsis, so the result is
            // exactly maxLength long. With 240, a 300-character summary keeps 239 characters plus
            // the ellipsis.
            summary = summary.Substring(0, maxLength - 1) + "…";
        }
        return summary;
    }

    /// <summary>
    /// 判断异常链是否像 TLS / SSL 握手失败（含客户端证书错误、TLS 版本不匹配、
    /// 服务器 CA 不受信等）。
    /// </summary>
    public static bool IsTlsFailure(System.Exception? ex)
    {
        return ex is not null && LooksLikeTlsFailure(Flatten(ex));
    }

    public static bool LooksLikeTlsFailure(IEnumerable<System.Exception> chain)
    {
        foreach (var cur in chain)
        {
            var typeName = cur.GetType().FullName ?? cur.GetType().Name;
            // Markers match as case-insensitive substrings of the full type name, so
            // System.Security.Authentication.AuthenticationException matches on its last segment.
            if (TlsMarkers.Any(m => typeName.Contains(m, System.StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }

            var msg = cur.Message ?? string.Empty;
            if (TlsMarkers.Any(m => msg.Contains(m, System.StringComparison.OrdinalIgnoreCase)))
            {
                return true;
            }
        }
        return false;
    }

    private static IEnumerable<System.Exception> Flatten(System.Exception ex)
    {
        var seen = new HashSet<System.Exception>();
        var stack = new Stack<System.Exception>();
        stack.Push(ex);

        while (stack.Count > 0)
        {
            var current = stack.Pop();
            // The seen set stops an exception that is reached twice, or a cycle of inner links,
            // from being yielded again.
            if (!seen.Add(current)) continue;

            yield return current;

            if (current is System.AggregateException agg)
            {
                // Children are pushed in order and so popped in reverse. For an AggregateException
                // of A (wrapping A1) and B, the walk yields the aggregate, B, A, A1, so A1 becomes
                // the root in Describe.
                foreach (var inner in agg.InnerExceptions)
                {
                    stack.Push(inner);
                }
            }
            else if (current.InnerException is not null)
            {
                stack.Push(current.InnerException);
            }
        }
    }

    private static string? FindAggregateMessages(System.Exception ex)
    {
        if (ex is not System.AggregateException aggEx)
        {
            return null;
        }

        return aggEx.InnerExceptions.Select(x => x.Message).FirstOrDefault(m => !string.IsNullOrWhiteSpace(m));
    }

    private static string? FirstNonEmpty(params string?[] values)
    {
        return values.FirstOrDefault(v => !string.IsNullOrWhiteSpace(v));
    }

    private static string ShortTypeName(System.Exception ex)
    {
        var full = ex.GetType().FullName ?? ex.GetType().Name;
        var lastDot = full.LastIndexOf('.');
        // Keeps the text after the last dot, but returns the full name when it has no dot or ends
        // with one.
        return lastDot >= 0 && lastDot < full.Length - 1 ? full.Substring(lastDot + 1) : full;
    }
}
