using System;
using System.Linq;
using System.Text.RegularExpressions;
using Serilog;
using Serilog.Core;
using Serilog.Events;

namespace LorroNex.Client.Services.Logging;

/// <summary>
/// Enriches log events to ensure sensitive data is not logged.
/// Redacts private keys, tokens, and other sensitive information.
/// </summary>
public class SensitiveDataEnricher : ILogEventEnricher
{
    /// <summary>
    /// Sanitize addresses these by index, so adding or reordering entries means updating it too.
    /// </summary>
    private static readonly Regex[] SensitivePatterns = new[]
    {
        // WireGuard private key pattern
        new Regex(@"(PrivateKey\s*[=:]\s*)([A-Za-z0-9+/]{43}=?)", RegexOptions.IgnoreCase | RegexOptions.Compiled),
        // WireGuard public key pattern (keep for debugging, but log that it's present)
        new Regex(@"(PublicKey\s*[=:]\s*)([A-Za-z0-9+/]{43}=?)", RegexOptions.IgnoreCase | RegexOptions.Compiled),
        // Bearer tokens
        new Regex(@"(Bearer\s+)([A-Za-z0-9_\-\.]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled),
        // API keys
        new Regex(@"(api[_-]?key\s*[=:]\s*)([A-Za-z0-9_\-]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled),
        // Password fields
        new Regex(@"(password\s*[=:]\s*)([^\s&]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled),
        // Secret fields
        new Regex(@"(secret\s*[=:]\s*)([^\s&]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled),
        // Token fields
        new Regex(@"(token\s*[=:]\s*)([^\s&]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled),
        // Authorization codes
        new Regex(@"(authorization[_-]?code\s*[=:]\s*)([^\s&]+)", RegexOptions.IgnoreCase | RegexOptions.Compiled),
    };

    public void Enrich(LogEvent logEvent, ILogEventPropertyFactory propertyFactory)
    {
        // Process message template
        if (logEvent.MessageTemplate?.Text != null)
        {
            var sanitized = Sanitize(logEvent.MessageTemplate.Text);
            // The template text itself is left as is; only the added SanitizedMessage property
            // carries the masked text, and an existing property of that name is kept.
            if (sanitized != logEvent.MessageTemplate.Text)
            {
                // This is a best-effort approach; Serilog's message template is immutable
                // We log the sanitized version as an additional property
                var prop = propertyFactory.CreateProperty("SanitizedMessage", sanitized);
                logEvent.AddPropertyIfAbsent(prop);
            }
        }

        // Process properties
        foreach (var prop in logEvent.Properties.ToList())
        {
            if (prop.Value is ScalarValue scalarValue && scalarValue.Value is string strValue)
            {
                var sanitized = Sanitize(strValue);
                if (sanitized != strValue)
                {
                    logEvent.AddOrUpdateProperty(propertyFactory.CreateProperty(prop.Key, sanitized));
                }
            }
        }
    }

    /// <summary>
    /// Sanitizes a string by redacting sensitive data.
    /// </summary>
    public static string Sanitize(string message)
    {
        // null becomes an empty string; empty input is returned as is.
        if (string.IsNullOrEmpty(message))
            return message ?? string.Empty;

        var result = message;

        // Apply each pattern
        // Pattern 0: PrivateKey - fully redact
        result = SensitivePatterns[0].Replace(result, "$1***REDACTED***");

        // Pattern 1: PublicKey - keep first 8 chars for identification
        result = SensitivePatterns[1].Replace(result, m =>
        {
            var prefix = m.Groups[1].Value;
            var key = m.Groups[2].Value;
            // Public keys keep their first 8 characters followed by "***".
            var shown = key.Length > 8 ? key.Substring(0, 8) : key;
            return prefix + shown + "***";
        });

        // Pattern 2: Bearer token - keep first 10 chars
        result = SensitivePatterns[2].Replace(result, m =>
        {
            var prefix = m.Groups[1].Value;
            var token = m.Groups[2].Value;
            // A token of 10 characters or fewer is shown whole, e.g. "Bearer abc" becomes "Bearer
            // abc***".
            var shown = token.Length > 10 ? token.Substring(0, 10) : token;
            return prefix + shown + "***";
        });

        // Pattern 3: API key - keep first 6 chars
        result = SensitivePatterns[3].Replace(result, m =>
        {
            var prefix = m.Groups[1].Value;
            var key = m.Groups[2].Value;
            var shown = key.Length > 6 ? key.Substring(0, 6) : key;
            return prefix + shown + "***";
        });

        // Patterns 4, 5, 7: password, secret, authorization code - fully redact
        // Pattern 6: token - keep first 8 chars
        result = SensitivePatterns[4].Replace(result, "$1***REDACTED***");
        result = SensitivePatterns[5].Replace(result, "$1***REDACTED***");
        // This pattern has no word boundary, so names such as "access_token=" also match, keeping
        // 8 characters.
        result = SensitivePatterns[6].Replace(result, m =>
        {
            var prefix = m.Groups[1].Value;
            var val = m.Groups[2].Value;
            var shown = val.Length > 8 ? val.Substring(0, 8) : val;
            return prefix + shown + "***";
        });
        result = SensitivePatterns[7].Replace(result, "$1***REDACTED***");

        return result;
    }
}

/// <summary>
/// Extension methods for easier usage with Serilog.
/// </summary>
public static class SensitiveLoggingExtensions
{
    /// <summary>
    /// Adds the SensitiveDataEnricher to sanitize sensitive information.
    /// </summary>
    public static LoggerConfiguration WithSensitiveDataEnricher(this LoggerConfiguration configuration)
    {
        return configuration.Enrich.With<SensitiveDataEnricher>();
    }
}
