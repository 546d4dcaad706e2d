/*
 * Abstract base of the client's exceptions; its constructors are protected, so only derived types
 * can be created.
 */
namespace LorroNex.Client.Exceptions;

/// <summary>
/// LorroNex 客户端基础异常类
/// </summary>
public abstract class LorroNexException : Exception
{
    protected LorroNexException(string message) : base(message) { }
    protected LorroNexException(string message, Exception innerException) : base(message, innerException) { }
}
