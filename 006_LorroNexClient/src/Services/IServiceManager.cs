namespace LorroNex.Client.Services;

/// <summary>
/// 系统服务管理接口
/// 封装跨平台的系统服务操作
/// </summary>
public interface IServiceManager
{
    /// <summary>
    /// 服务名称
    /// </summary>
    string ServiceName { get; }

    /// <summary>
    /// 安装系统服务
    /// </summary>
    /// <param name="exePath">可执行文件完整路径</param>
    /// <returns>是否成功</returns>
    Task<bool> InstallServiceAsync(string exePath);

    /// <summary>
    /// 卸载系统服务
    /// </summary>
    /// <returns>是否成功</returns>
    Task<bool> UninstallServiceAsync();

    /// <summary>
    /// 启动服务
    /// </summary>
    /// <returns>是否成功</returns>
    Task<bool> StartServiceAsync();

    /// <summary>
    /// 停止服务
    /// </summary>
    /// <returns>是否成功</returns>
    Task<bool> StopServiceAsync();

    /// <summary>
    /// 重启服务
    /// </summary>
    /// <returns>是否成功</returns>
    Task<bool> RestartServiceAsync();

    /// <summary>
    /// 检查服务是否已安装
    /// </summary>
    /// <returns>是否已安装</returns>
    bool ServiceExists();

    /// <summary>
    /// 获取服务状态
    /// </summary>
    /// <returns>服务状态描述</returns>
    string GetServiceStatus();
}
