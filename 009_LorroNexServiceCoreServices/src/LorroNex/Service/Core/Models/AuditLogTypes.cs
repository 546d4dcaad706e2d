/*
 * Defines the level, category and result values that label each audit log entry.
 */
namespace LorroNex.Service.Core.Models;

public enum AuditLogLevel
{
    Info,
    Warning,
    Error
}

public enum AuditLogCategory
{
    Configuration,
    Connection,
    Peer,
    Security,
    Service,
    Operation
}

public enum AuditLogResult
{
    Success,
    Failure,
    PartialSuccess
}
