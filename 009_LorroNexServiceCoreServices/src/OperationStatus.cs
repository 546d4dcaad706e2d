/*
 * Mutable record of one operation's progress: ID, type and status strings, start time, optional
 * completion time and error text.
 */
namespace LorroNex.Service.Core.Services;

/// <summary>
/// Operation status model.
/// </summary>
public class OperationStatus
{
    public string OperationId { get; set; } = string.Empty;
    public string Type { get; set; } = string.Empty;
    public string Status { get; set; } = string.Empty;
    public DateTime StartedAt { get; set; }
    public DateTime? CompletedAt { get; set; }
    public string? Error { get; set; }
}
