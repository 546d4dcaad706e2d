namespace LorroNex.Client.Exceptions;

/// <summary>
/// 认证异常
/// </summary>
public class AuthenticationException : LorroNexException
{
    /// <summary>
    /// Can be caught as LorroNexException along with the other client error types.
    /// </summary>
    public AuthenticationException(string message) : base(message) { }
    public AuthenticationException(string message, Exception innerException) : base(message, innerException) { }
}
