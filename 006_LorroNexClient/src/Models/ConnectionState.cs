/*
 * Lists client connection states; a separate ConnectionState enum also exists in
 * LorroNex.Client.Core.Services.Network.Connection.
 */
namespace LorroNex.Client.Models;

/// <summary>
/// 连接状态枚举
/// </summary>
public enum ConnectionState
{
    New,
    Connecting,
    Connected,
    Disconnected,
    Failed,
    Closed
}
