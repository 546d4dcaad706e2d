namespace LorroNex.Service.Core.Services;

/// <summary>
/// LorroNex 本地 API 服务接口。
/// </summary>
public interface ILorroNexLocalApiService
{
    /// <summary>
    /// 启动 API 服务。
    /// </summary>
    /// <param name="port">监听端口。</param>
    /// <param name="cancellationToken">取消令牌。</param>
    Task StartAsync(int port, CancellationToken cancellationToken = default);

    /// <summary>
    /// 停止 API 服务。
    /// </summary>
    Task StopAsync();

    /// <summary>
    /// 获取服务是否正在运行。
    /// </summary>
    bool IsRunning { get; }

    /// <summary>
    /// 获取服务监听端口。
    /// </summary>
    int Port { get; }
}
