namespace LorroNex.Service.Core.Models;

/// <summary>
/// One audit record: what was done, in which area, and how it ended.
/// </summary>
public class AuditLogEntry
{
    public DateTime Timestamp { get; set; } = DateTime.UtcNow;
    public AuditLogLevel Level { get; set; }
    public AuditLogCategory Category { get; set; }
    public string Operation { get; set; } = string.Empty;
    public string Details { get; set; } = string.Empty;
    public AuditLogResult Result { get; set; }
}
