/*
 * The client's configuration error type, which can be caught as LorroNexException.
 */
namespace LorroNex.Client.Exceptions;

/// <summary>
/// 配置异常
/// </summary>
public class ConfigurationException : LorroNexException
{
    public ConfigurationException(string message) : base(message) { }
    public ConfigurationException(string message, Exception innerException) : base(message, innerException) { }
}
