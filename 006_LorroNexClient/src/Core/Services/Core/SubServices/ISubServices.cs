/*
 * Declares the contracts of five client sub-services: configuration sync with the server,
 * diagnostics command execution, heartbeat coordination, offline message processing and updates.
 * Each async member accepts an optional CancellationToken. The update contract runs in two steps:
 * the UpdateInfo returned by CheckForUpdateAsync is the input that ApplyUpdateAsync expects. The
 * heartbeat contract combines reporting methods, read-only state properties and events, and is
 * asynchronously disposable.
 */
using System.Text.Json;
using LorroNex.Client.Models;
using LorroNex.Shared.Models;

namespace LorroNex.Client.Core.Services.Core.SubServices;

/// <summary>
/// 配置同步服务接口
/// </summary>
public interface IConfigSyncService
{
    Task SyncFromServerAsync(CancellationToken ct = default);
    /// <summary>
    /// Unlike SyncFromServerAsync, this returns a bool outcome that callers should check.
    /// </summary>
    Task<bool> PushLocalConfigAsync(CancellationToken ct = default);
    event Action<long> OnConfigUpdated;
}

/// <summary>
/// 诊断服务接口
/// </summary>
public interface IDiagnosticsService
{
    /// <summary>
    /// Both the parameters and the result are raw JsonElement values, so this contract does not fix
    /// the shape of each command's payload.
    /// </summary>
    Task<JsonElement> ExecuteAsync(string command, JsonElement @params, CancellationToken ct = default);
}

/// <summary>
/// 心跳协调器接口
/// </summary>
public interface IHeartbeatCoordinator : IAsyncDisposable
{
    Task StartAsync(CancellationToken ct = default);

    bool IsActive { get; }
    DateTime? LastSuccessAt { get; }
    int ConsecutiveFailures { get; }

    event Action<string>? OnDisconnected;
    event Action? OnRecovered;

    void RecordSuccess();
    void RecordFailure();
    void NotifyDisconnected(string reason);
    void NotifyRecovered();
}

/// <summary>
/// 离线消息处理器接口
/// </summary>
public interface IOfflineMessageProcessor
{
    Task<bool> ProcessAsync(PendingMessage message, CancellationToken ct = default);
    Task<int> ProcessBatchAsync(IEnumerable<PendingMessage> messages, CancellationToken ct = default);
}

/// <summary>
/// 更新服务接口
/// </summary>
public interface IUpdateService
{
    Task<UpdateInfo> CheckForUpdateAsync(CancellationToken ct = default);
    Task<UpdateResult> ApplyUpdateAsync(UpdateInfo info, CancellationToken ct = default);
}
