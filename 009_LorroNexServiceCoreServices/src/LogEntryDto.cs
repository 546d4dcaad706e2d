/*
 * Plain data holder for one log entry: four string fields that default to empty rather than null.
 */
namespace LorroNex.Service.Core.Services;

/// <summary>
/// Log entry DTO.
/// </summary>
public class LogEntryDto
{
    public string Timestamp { get; set; } = string.Empty;
    public string Level { get; set; } = string.Empty;
    public string Source { get; set; } = string.Empty;
    public string Message { get; set; } = string.Empty;
}
