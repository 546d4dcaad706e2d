namespace LorroNex.Client.Middleware;

/// <summary>
/// Result of IGlobalExceptionHandler.HandleAsync.
/// </summary>
public class ExceptionHandlingResult
{
}
