namespace LorroNex.Client.Models.Config;

/// <summary>
/// 控制面端点来源。配置项 <c>ClientConfig.ControlPlaneSource</c> 报告
/// 当前配置使用的来源：<see cref="User"/> 表示用户在 <c>ServerUrl</c> 显式指定；<see cref="Server"/>
/// 表示启动时或登录后由 <c>/api/v1/info</c> 返回的权威端点覆盖。注册/切换/回退逻辑分支依赖相等性
/// 比较，这些字符串已经集中到此处以避免硬编码散落导致的拼写漂移。
/// </summary>
public static class ControlPlaneEndpointSource
{
    /// <summary>用户在配置中显式指定的控制面端点（优先级高于服务端返回值）</summary>
    public const string User = "user";

    /// <summary>由 /api/v1/info 或同类名录接口返回的服务端权威端点</summary>
    public const string Server = "server";
}
