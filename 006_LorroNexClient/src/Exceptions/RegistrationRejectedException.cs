/*
 * Exception for a node registration the server explicitly refused; the message is passed to
 * LorroNexException.
 */
namespace LorroNex.Client.Exceptions;

/// <summary>
/// 服务端明确拒绝注册（RegisterNodeResponse.success = false）。
/// </summary>
public class RegistrationRejectedException : LorroNexException
{
    public RegistrationRejectedException(string message, string errorCode)
        : base(message)
    {
    }
}
