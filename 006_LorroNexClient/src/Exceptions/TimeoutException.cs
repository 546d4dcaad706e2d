/*
 * Client timeout error that derives from LorroNexException, not System.TimeoutException, so
 * catching System.TimeoutException does not catch it.
 */
namespace LorroNex.Client.Exceptions;

/// <summary>
/// 超时异常
/// </summary>
public class TimeoutException : LorroNexException
{
    public TimeoutException(string message) : base(message) { }
    public TimeoutException(string message, Exception innerException) : base(message, innerException) { }
}
