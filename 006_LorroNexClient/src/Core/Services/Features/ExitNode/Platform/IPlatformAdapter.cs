namespace LorroNex.Client.Core.Services.Features.ExitNode.Platform;

/// <summary>
/// 出口节点的平台适配器：一个平台实现同时提供路由、NAT、DNS 与转发四类操作。
/// </summary>
public interface IPlatformAdapter
{
}
