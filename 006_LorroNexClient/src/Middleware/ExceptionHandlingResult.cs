namespace LorroNex.Client.Middleware;

/// <summary>
/// Result of IGlobalExceptionHandler.HandleAsync.
/// </summary>
public class ExceptionHandlingResult
{
    public bool Handled { get; set; }
    public bool ShouldRetry { get; set; }
    public string? Message { get; set; }
}
