using System.Text.Json;
using LorroNex.Service.Core.Models;
using Serilog;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// Keeps audit entries as JSON lines in <c>&lt;dataDir&gt;/audit.log</c>.
/// </summary>
public class AuditLogService : IAuditLogService
{
    private readonly string _filePath;
    private readonly SemaphoreSlim _lock = new(1, 1);

    public AuditLogService(string dataDirectory)
    {
        _filePath = Path.Combine(dataDirectory, "audit.log");
    }

    public async Task LogAsync(AuditLogEntry entry)
    {
        await _lock.WaitAsync();
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(_filePath)!);
            await File.AppendAllTextAsync(_filePath, JsonSerializer.Serialize(entry) + Environment.NewLine);
        }
        catch (Exception ex)
        {
            Log.Warning(ex, "Failed to write audit log entry {Operation}", entry.Operation);
        }
        finally
        {
            _lock.Release();
        }
    }

    public Task LogAsync(AuditLogLevel level, AuditLogCategory category, string operation, string details, AuditLogResult result = AuditLogResult.Success) =>
        LogAsync(new AuditLogEntry
        {
            Timestamp = DateTime.UtcNow,
            Level = level,
            Category = category,
            Operation = operation,
            Details = details,
            Result = result
        });

    /// <summary>
    /// Newest first, at most <paramref name="limit"/> entries.
    /// </summary>
    public async Task<IEnumerable<AuditLogEntry>> GetLogsAsync(DateTime? from = null, DateTime? to = null, AuditLogCategory? category = null, int limit = 100)
    {
        string[] lines;
        await _lock.WaitAsync();
        try
        {
            lines = File.Exists(_filePath) ? await File.ReadAllLinesAsync(_filePath) : Array.Empty<string>();
        }
        finally
        {
            _lock.Release();
        }

        var entries = new List<AuditLogEntry>();
        for (var i = lines.Length - 1; i >= 0 && entries.Count < limit; i--)
        {
            AuditLogEntry? entry;
            try { entry = JsonSerializer.Deserialize<AuditLogEntry>(lines[i]); }
            catch (JsonException) { continue; }

            if (entry == null
                || (from.HasValue && entry.Timestamp < from.Value)
                || (to.HasValue && entry.Timestamp > to.Value)
                || (category.HasValue && entry.Category != category.Value))
            {
                continue;
            }

            entries.Add(entry);
        }

        return entries;
    }
}
