/*
 * The client's connection error type, which can be caught as LorroNexException.
 */
namespace LorroNex.Client.Exceptions;

/// <summary>
/// 连接异常
/// </summary>
public class ConnectionException : LorroNexException
{
    public ConnectionException(string message) : base(message) { }
    public ConnectionException(string message, Exception innerException) : base(message, innerException) { }
}
