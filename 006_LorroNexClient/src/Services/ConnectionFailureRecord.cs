namespace LorroNex.Client.Services;

/// <summary>
/// One recorded DERP connection failure.
/// </summary>
public class ConnectionFailureRecord
{
    public DateTime Timestamp { get; set; }
    public string Reason { get; set; } = string.Empty;
    public string? ExceptionType { get; set; }
    public string? ExceptionMessage { get; set; }
}
