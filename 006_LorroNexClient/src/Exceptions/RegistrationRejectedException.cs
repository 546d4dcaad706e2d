namespace LorroNex.Client.Exceptions;

/// <summary>
/// 服务端明确拒绝注册（RegisterNodeResponse.success = false）。ErrorCode 为服务端 ErrorInfo.code 的文本形式。
/// </summary>
public class RegistrationRejectedException : LorroNexException
{
    public string ErrorCode { get; }

    public RegistrationRejectedException(string message, string errorCode)
        : base(message)
    {
        ErrorCode = errorCode;
    }
}
