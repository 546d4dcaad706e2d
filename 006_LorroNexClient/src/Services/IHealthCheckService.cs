namespace LorroNex.Client.Services;

/// <summary>
/// 健康检查服务接口
/// </summary>
public interface IHealthCheckService
{
    /// <summary>
    /// 执行完整健康检查
    /// </summary>
    Task<HealthReport> CheckHealthAsync(CancellationToken cancellationToken = default);

    /// <summary>
    /// 注册自定义健康检查
    /// </summary>
    void RegisterCheck(string name, Func<CancellationToken, Task<HealthCheckResult>> check);
}
