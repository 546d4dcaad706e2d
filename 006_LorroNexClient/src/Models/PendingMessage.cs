/*
 * A queued message between nodes with type, sender, target and payload; CreatedAt defaults to the
 * construction time in UTC, while expiry and processing times stay null until set.
 */
namespace LorroNex.Client.Models;

public class PendingMessage
{
    public string MessageId { get; set; } = string.Empty;

    public string Type { get; set; } = string.Empty;

    public string SenderNodeId { get; set; } = string.Empty;

    public string TargetNodeId { get; set; } = string.Empty;

    public string Payload { get; set; } = string.Empty;

    public DateTime CreatedAt { get; set; } = DateTime.UtcNow;

    public DateTime? ExpiresAt { get; set; }

    public int RetryCount { get; set; }

    public DateTime? ProcessedAt { get; set; }
}
