using LorroNex.Service.Core.Models;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// 审计日志服务接口。
/// 记录网络操作和安全事件的审计日志。
/// </summary>
public interface IAuditLogService
{
    /// <summary>
    /// 记录审计日志。
    /// </summary>
    /// <param name="entry">审计日志条目。</param>
    Task LogAsync(AuditLogEntry entry);

    /// <summary>
    /// 记录审计日志（简化版）。
    /// </summary>
    /// <param name="level">日志级别。</param>
    /// <param name="category">日志分类。</param>
    /// <param name="operation">操作名称。</param>
    /// <param name="details">详细信息。</param>
    /// <param name="result">操作结果。</param>
    Task LogAsync(AuditLogLevel level, AuditLogCategory category, string operation, string details, AuditLogResult result = AuditLogResult.Success);

    /// <summary>
    /// 查询审计日志。
    /// </summary>
    /// <param name="from">起始时间。</param>
    /// <param name="to">结束时间。</param>
    /// <param name="category">日志分类（可选）。</param>
    /// <param name="limit">返回条数限制。</param>
    /// <returns>审计日志列表。</returns>
    Task<IEnumerable<AuditLogEntry>> GetLogsAsync(DateTime? from = null, DateTime? to = null, AuditLogCategory? category = null, int limit = 100);
}
