/*
 * A not-found error with only a message constructor, so no inner exception can be attached.
 */
namespace LorroNex.Client.Exceptions;

/// <summary>
/// 资源未找到异常（HTTP 404语义）
/// </summary>
public class ResourceNotFoundException : LorroNexException
{
    public ResourceNotFoundException(string message) : base(message) { }
}
