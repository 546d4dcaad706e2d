namespace LorroNex.Shared.Infrastructure;

/// <summary>
/// 错误处理器
/// </summary>
public interface IErrorHandler
{
}
