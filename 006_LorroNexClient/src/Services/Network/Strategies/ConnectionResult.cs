namespace LorroNex.Client.Services.Network.Strategies;

/// <summary>
/// Outcome of one connection strategy attempt.
/// </summary>
public class ConnectionResult
{
    public bool Success { get; set; }
    /// <summary>Endpoint or transport address the peer was reached on.</summary>
    public string? Endpoint { get; set; }
    /// <summary>Short description of how the connection was made.</summary>
    public string? Method { get; set; }
    public TimeSpan ConnectionTime { get; set; }
    public string? ErrorMessage { get; set; }

    public static ConnectionResult SuccessResult(string method, TimeSpan connectionTime, string? endpoint = null)
        => new() { Success = true, Method = method, ConnectionTime = connectionTime, Endpoint = endpoint };

    public static ConnectionResult FailureResult(string errorMessage)
        => new() { Success = false, ErrorMessage = errorMessage };
}
