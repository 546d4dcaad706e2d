/*
 * Data pair of a target node id and an integer priority.
 */
namespace LorroNex.Client.Services;

/// <summary>
/// 连接请求
/// </summary>
public class ConnectionRequest
{
    public string NodeId { get; set; } = string.Empty;
    public int Priority { get; set; }
}
