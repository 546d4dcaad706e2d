using Grpc.Core;
using LorroNex.Coordination.V1;

namespace LorroNex.Client.Services;

/// <summary>
/// 协调服务客户端接口
/// </summary>
public interface ICoordinationClient : IDisposable
{
    /// <summary>连接状态</summary>
    bool IsConnected { get; }

    /// <summary>当前协调 API 版本。</summary>
    string CurrentApiVersion { get; }

    /// <summary>连接状态变化</summary>
    event EventHandler<bool> ConnectionStateChanged;

    /// <summary>设置节点 token（登录后用于认证请求）。</summary>
    void SetNodeToken(string nodeToken);

    /// <summary>连接到服务器</summary>
    Task ConnectAsync(CancellationToken cancellationToken = default);

    /// <summary>断开连接</summary>
    Task DisconnectAsync();

    /// <summary>重建 gRPC 控制通道，用于连接恢复和通道状态异常。</summary>
    Task ResetConnectionAsync(CancellationToken cancellationToken = default);

    // ========== 节点生命周期管理 ==========

    /// <summary>节点注册</summary>
    Task<RegisterNodeResponse> RegisterNodeAsync(
        RegisterNodeRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>节点认证</summary>
    Task<AuthenticateNodeResponse> AuthenticateNodeAsync(
        AuthenticateNodeRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>刷新Token</summary>
    Task<RefreshTokenResponse> RefreshTokenAsync(
        RefreshTokenRequest request,
        CancellationToken cancellationToken = default);

    // ========== 网络拓扑服务 ==========

    /// <summary>获取网络中的所有节点</summary>
    Task<GetNetworkPeersResponse> GetNetworkPeersAsync(
        GetNetworkPeersRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>获取DERP服务器列表</summary>
    Task<GetDerpServersResponse> GetDerpServersAsync(
        GetDerpServersRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>上报本地观测到的 UDP 端点。</summary>
    Task<ReportEndpointsResponse> ReportEndpointsAsync(
        ReportEndpointsRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>获取节点状态</summary>
    Task<GetNodeStatusResponse> GetNodeStatusAsync(
        GetNodeStatusRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>注销节点</summary>
    Task<UnregisterNodeResponse> UnregisterNodeAsync(
        UnregisterNodeRequest request,
        CancellationToken cancellationToken = default);

    // ========== 节点状态订阅 ==========

    /// <summary>订阅节点状态变化</summary>
    AsyncServerStreamingCall<NodeStateEvent> SubscribeNodeStateAsync(
        SubscribeNodeStateRequest request,
        CancellationToken cancellationToken = default);

    // ========== 心跳服务 ==========

    /// <summary>开始双向心跳流</summary>
    AsyncDuplexStreamingCall<HeartbeatRequest, HeartbeatResponse> StartHeartbeatAsync(
        CancellationToken cancellationToken = default);

    // ========== 离线消息服务 ==========

    /// <summary>获取离线消息</summary>
    Task<GetOfflineMessagesResponse> GetOfflineMessagesAsync(
        GetOfflineMessagesRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>确认消息接收</summary>
    Task<AcknowledgeMessageResponse> AcknowledgeMessageAsync(
        AcknowledgeMessageRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>获取待处理离线消息数量</summary>
    Task<GetPendingMessageCountResponse> GetPendingMessageCountAsync(
        GetPendingMessageCountRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>上报节点连通性诊断结果</summary>
    Task<ReportDiagnosticResultResponse> ReportDiagnosticResultAsync(
        ReportDiagnosticResultRequest request,
        CancellationToken cancellationToken = default);

    /// <summary>上报 MagicDNS 实际解析验证结果</summary>
    Task<ReportMagicDnsResolvesResponse> ReportMagicDnsResolvesAsync(
        ReportMagicDnsResolvesRequest request,
        CancellationToken cancellationToken = default);
}
