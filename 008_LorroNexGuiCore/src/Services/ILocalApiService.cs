using LorroNex.Gui.Core.Models;
using LorroNex.Client.Models.Config;

namespace LorroNex.Gui.Core.Services;

/// <summary>
/// 本地API服务接口
/// </summary>
public interface ILocalApiService
{
    // ================================================================
    // 原有 API
    // ================================================================

    /// <summary>获取连接状态</summary>
    Task<ConnectionStatusInfo> GetStatusAsync(CancellationToken cancellationToken = default);

    /// <summary>获取 Dashboard 聚合数据
    /// <para>数据来源：KnownPeersTree + RuleEngine + DnsServer + ConnectionStrategy + TunnelManager</para></summary>
    Task<DashboardInfo> GetDashboardAsync(CancellationToken cancellationToken = default);

    /// <summary>获取节点列表（直接返回模型）
    /// <para>数据来源：KnownPeersTree（按 IP 去重，每个节点携带最优路径指标）
    /// + TunnelManager + RuleEngine + PathSelector</para></summary>
    Task<List<PeerInfo>> GetPeersAsync(CancellationToken cancellationToken = default);

    /// <summary>获取节点列表（包含路径和流量信息）
    /// <para>数据来源：KnownPeersTree + PeerDevice + RuleEngine + DnsServer + PathSelector</para></summary>
    Task<List<NodeInfo>> GetNodesAsync(CancellationToken cancellationToken = default);

    /// <summary>获取流量信息（直接返回模型）
    /// <para>数据来源：VirtualInterface 真实接口统计</para></summary>
    Task<TrafficInfo> GetTrafficAsync(CancellationToken cancellationToken = default);

    /// <summary>连接到网络</summary>
    Task<OperationResult> ConnectAsync(string? serverUrl = null, string? networkCode = null, string? networkId = null, CancellationToken cancellationToken = default);

    /// <summary>断开连接</summary>
    Task<OperationResult> DisconnectAsync(CancellationToken cancellationToken = default);

    /// <summary>注册节点到网络</summary>
    Task<RegistrationResult> RegisterAsync(
        NodeRegistrationInfo registration,
        CancellationToken cancellationToken = default);

    /// <summary>从网络注销节点</summary>
    Task<OperationResult> UnregisterAsync(CancellationToken cancellationToken = default);

    /// <summary>获取日志列表</summary>
    Task<List<LogEntry>> GetLogsAsync(int count = 100, string? level = null, CancellationToken cancellationToken = default);

    /// <summary>获取本节点信息（直接返回 Client.Core 模型）
    /// <para>数据来源：E2eInfo(PeerId/Ports) + VirtualInterfaceStats.Current(UpTime/MTU/IsUp)</para></summary>
    Task<NodeInfoResult> GetNodeInfoAsync(CancellationToken cancellationToken = default);

    /// <summary>重启服务</summary>
    Task RestartServiceAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // DNS 缓存管理
    // ================================================================

    /// <summary>获取 DNS 缓存
    /// <para>数据来源：DnsServer._dnsCache</para></summary>
    Task<List<DnsCacheEntry>> GetDnsCacheAsync(CancellationToken cancellationToken = default);

    /// <summary>清除 DNS 缓存
    /// <para>调用 DnsServer.ClearDnsCacheAsync()</para></summary>
    Task ClearDnsCacheAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // ACL 规则管理
    // ================================================================

    /// <summary>获取 ACL 规则列表（包含 Id）
    /// <para>数据来源：RuleEngine（含 Enabled 状态）</para></summary>
    Task<List<AclRule>> GetAclRulesAsync(CancellationToken cancellationToken = default);

    /// <summary>创建 ACL 规则</summary>
    Task CreateAclRuleAsync(AclCreateRequest request, CancellationToken cancellationToken = default);

    /// <summary>更新 ACL 规则</summary>
    Task UpdateAclRuleAsync(string ruleId, AclCreateRequest request, CancellationToken cancellationToken = default);

    /// <summary>删除 ACL 规则</summary>
    Task DeleteAclRuleAsync(string ruleId, CancellationToken cancellationToken = default);

    /// <summary>启用 ACL 规则</summary>
    Task EnableAclRuleAsync(string ruleId, CancellationToken cancellationToken = default);

    /// <summary>禁用 ACL 规则</summary>
    Task DisableAclRuleAsync(string ruleId, CancellationToken cancellationToken = default);

    // ================================================================
    // 环境管理
    // ================================================================

    /// <summary>获取保存的环境列表</summary>
    Task<List<ConfigEnvironment>> GetConfigEnvironmentsAsync(CancellationToken cancellationToken = default);

    /// <summary>添加保存的环境</summary>
    Task AddConfigEnvironmentAsync(ConfigEnvironment environment, CancellationToken cancellationToken = default);

    /// <summary>删除保存的环境</summary>
    Task DeleteConfigEnvironmentAsync(string name, CancellationToken cancellationToken = default);

    /// <summary>切换到指定环境</summary>
    Task SwitchConfigEnvironmentAsync(string name, CancellationToken cancellationToken = default);

    // ================================================================
    // 密钥与添加设备
    // ================================================================

    /// <summary>生成新密钥对（用于添加设备）</summary>
    Task<string> GenerateKeyPairAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // MagicDNS 管理
    // ================================================================

    /// <summary>获取 MagicDNS 状态</summary>
    Task<MagicDnsStatus> GetMagicDnsStatusAsync(CancellationToken cancellationToken = default);

    /// <summary>开关 MagicDNS</summary>
    Task SetMagicDnsAsync(bool enabled, CancellationToken cancellationToken = default);

    // ================================================================
    // Subnet Router 管理
    // ================================================================

    /// <summary>获取 Subnet Router 状态</summary>
    Task<SubnetRouterStatus> GetSubnetRouterStatusAsync(CancellationToken cancellationToken = default);

    /// <summary>设置 Subnet Router 启用状态</summary>
    Task SetSubnetRouterAsync(bool enabled, List<string> subnets, CancellationToken cancellationToken = default);

    // ================================================================
    // Exit Node 管理
    // ================================================================

    /// <summary>使用指定节点作为出口节点（Exit Node）</summary>
    Task UseExitNodeAsync(string nodeId, string virtualIp, CancellationToken cancellationToken = default);

    /// <summary>禁用出口节点模式</summary>
    Task DisableExitNodeAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // 主机名管理
    // ================================================================

    /// <summary>更新本节点主机名
    /// <para>修改 Config.Node.Hostname 并写入配置文件</para></summary>
    Task UpdateHostnameAsync(string hostname, CancellationToken cancellationToken = default);

    // ================================================================
    // 配置管理
    // ================================================================

    /// <summary>获取当前配置的 YAML 文本</summary>
    Task<string> GetConfigYamlAsync(CancellationToken cancellationToken = default);

    /// <summary>导入 YAML 配置</summary>
    Task ImportConfigYamlAsync(string yaml, CancellationToken cancellationToken = default);

    /// <summary>获取当前客户端配置
    /// <para>数据来源：Config（内存缓存）</para></summary>
    Task<ClientConfig> GetClientConfigAsync(CancellationToken cancellationToken = default);

    /// <summary>更新客户端配置
    /// <para>写入 Config 内存缓存 + 持久化到 %APPDATA%\LorroNex\client.yaml</para></summary>
    Task UpdateClientConfigAsync(ClientConfig config, CancellationToken cancellationToken = default);

    // ================================================================
    // DERP 延迟
    // ================================================================

    /// <summary>获取所有 DERP 服务器延迟数据
    /// <para>数据来源：DerpClient.GetAllServerLatencies()</para></summary>
    Task<List<DerpServerInfo>> GetDerpLatencyAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // Netcheck 网络探测
    // ================================================================

    /// <summary>获取网络质量报告</summary>
    Task<NetcheckResult> GetNetcheckAsync(bool probe = true, CancellationToken cancellationToken = default);

    // ================================================================
    // 版本与更新检测
    // ================================================================

    /// <summary>获取当前客户端版本信息
    /// <para>数据来源：从 Socket 连接获取服务端版本</para></summary>
    Task<ClientVersionInfo> GetVersionAsync(CancellationToken cancellationToken = default);

    /// <summary>检测客户端更新
    /// <para>数据来源：从 Socket 连接获取服务端版本对比</para></summary>
    Task<UpdateCheckInfo> CheckUpdateAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // 服务器连接信息
    // ================================================================

    /// <summary>获取当前服务器连接信息
    /// <para>数据来源：Config.Server + ConnectionStrategy 当前活跃连接模式</para></summary>
    Task<ServerConnectionInfo> GetServerConnectionInfoAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // 服务器连接测试
    // ================================================================

    /// <summary>测试服务器连接
    /// <para>通过发送 Ping 消息测试 Socket 连接是否可用</para></summary>
    Task<bool> PingAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // GUI 心跳
    // ================================================================

    /// <summary>发送 GUI 心跳
    /// <para>通过 Socket 长连接发送心跳消息，通知服务端 GUI 在线状态</para></summary>
    Task SendGuiHeartbeatAsync(CancellationToken cancellationToken = default);

    // ================================================================
    // 连接状态事件流订阅
    // ================================================================

    /// <summary>API 始终可用（服务进程内嵌 Pipe Server）</summary>
    bool IsApiAvailable { get; }

    /// <summary>当前端口</summary>
    int CurrentPort => LocalApiService.DefaultPort;

    /// <summary>订阅连接状态变更事件流
    /// <para>建立命名管道长连接并持续接收服务端推送的状态事件</para>
    /// <para>调用者应在独立后台任务中迭代此方法</para></summary>
    IAsyncEnumerable<StatusEventPayload> SubscribeStatusAsync(CancellationToken cancellationToken = default);
}
