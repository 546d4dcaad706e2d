/*
 * Applies AI-suggested changes only to a small allowlist of client settings. Each key maps to a
 * handler that parses and checks the text value, then writes it into the in-memory config; the
 * caller must save.
 */
using LorroNex.Client.Services;

namespace LorroNex.Service.Core.Services;

/// <summary>
/// 本机 AI「变更建议」白名单：只允许修改客户端配置中的少量安全字段。
/// </summary>
internal static class AiConfigKeyApplier
{
    /// <summary>key → 写入实现（绑定到内存 Config，随后由调用方 SaveConfigAsync 落盘）。</summary>
    private static readonly Dictionary<string, Func<IConfigService, string, (bool Ok, string Error)>> Handlers =
        new(StringComparer.OrdinalIgnoreCase)
        {
            ["network.mtu"] = (cfg, val) =>
            {
                if (!int.TryParse(val, out var mtu))
                    return (false, $"MTU 必须是整数，收到「{val}」");
                // Both bounds are inclusive: "576" and "1500" pass, while "1600" or "abc" are
                // rejected with a message.
                if (mtu is < 576 or > 1500)
                    return (false, $"MTU 必须在 576–1500 之间，收到 {mtu}");
                cfg.Config.Network.Mtu = mtu;
                return (true, string.Empty);
            },
            ["subnetRouter.acceptRoutes"] = (cfg, val) =>
            {
                if (!bool.TryParse(val, out var accept))
                    return (false, $"acceptRoutes 必须是 true/false，收到「{val}」");
                cfg.Config.Network.SubnetRouter.AcceptRoutes = accept;
                return (true, string.Empty);
            }
        };

    public static IReadOnlyCollection<string> SupportedKeys => Handlers.Keys;

    public static (bool Ok, string Error) Apply(IConfigService configService, string configKey, string? newValue)
    {
        // Keys are matched ignoring case, so "Network.MTU" selects the MTU handler, and unknown
        // keys are refused. A null value becomes an empty string, which neither parser accepts.
        if (!Handlers.TryGetValue(configKey, out var handler))
            return (false, $"不支持通过 AI 修改「{configKey}」，请在设置页手动修改");

        return handler(configService, newValue ?? string.Empty);
    }
}
