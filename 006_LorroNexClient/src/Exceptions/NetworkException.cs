/*
 * The client's network error type, which can be caught as LorroNexException.
 */
namespace LorroNex.Client.Exceptions;

/// <summary>
/// 网络异常
/// </summary>
public class NetworkException : LorroNexException
{
    public NetworkException(string message) : base(message) { }
    public NetworkException(string message, Exception innerException) : base(message, innerException) { }
}
