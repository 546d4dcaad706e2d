namespace LorroNex.Shared.Models.Common;

/// <summary>
/// LorroNex错误代码定义
/// 使用分段编号系统，每个模块占用不同的数字范围
/// </summary>
public static class ErrorMessages
{
    /// <summary>
    /// Each module owns its own block, and the first digit names it: 1 general, 2 auth, 3 network,
    /// 4 node, 5 DERP, 6 ICE/STUN/TURN, 7 config, 8 database. Certificate codes start at 5000100,
    /// inside the DERP block. The initializer adds each key in turn, so a duplicate key throws the
    /// first time this type is used.
    /// </summary>
    private static readonly Dictionary<int, string> Messages = new()
    {
        // 通用错误 (1000000-1009999)
        { 1000000, "发生未知错误" },
        { 1000001, "请求无效" },
        { 1000002, "参数无效" },
        { 1000003, "缺少必填字段" },
        { 1000004, "格式无效" },
        { 1000005, "内部服务器错误" },
        { 1000006, "服务暂时不可用" },
        { 1000007, "请求过于频繁，请稍后再试" },
        { 1000008, "请求超时" },
        { 1000009, "功能尚未实现" },
        { 1000010, "资源已耗尽" },

        // 认证错误 (2000000-2009999)
        { 2000000, "未授权访问" },
        { 2000001, "凭据无效" },
        { 2000002, "令牌已过期" },
        { 2000003, "令牌无效" },
        { 2000004, "令牌已被撤销" },
        { 2000005, "权限不足" },
        { 2000006, "账户已被锁定" },
        { 2000007, "账户已被禁用" },
        { 2000008, "签名无效" },
        { 2000009, "挑战验证失败" },
        { 2000010, "刷新令牌已过期" },

        // 网络错误 (3000000-3009999)
        { 3000000, "网络不存在" },
        { 3000001, "网络未激活" },
        { 3000002, "网络已达到最大节点数" },
        { 3000003, "网络ID无效" },
        { 3000004, "没有访问该网络的权限" },
        { 3000005, "子网冲突" },
        { 3000006, "CIDR格式无效" },
        { 3000007, "IP地址分配失败" },
        { 3000008, "没有可用的IP地址" },
        { 3000009, "IP地址无效" },

        // 节点错误 (4000000-4009999)
        { 4000000, "节点不存在" },
        { 4000001, "节点未授权" },
        { 4000002, "节点已存在" },
        { 4000003, "节点ID无效" },
        { 4000004, "节点已被拒绝" },
        { 4000005, "节点离线" },
        { 4000006, "公钥无效" },
        { 4000007, "公钥过长（最大256字节）" },
        { 4000008, "主机名过长（最大256字符）" },
        { 4000009, "主机名无效" },
        { 4000010, "节点注册失败" },

        // DERP错误 (5000000-5009999)
        { 5000000, "DERP服务器不存在" },
        { 5000001, "DERP服务器不可用" },
        { 5000002, "DERP服务器配置无效" },
        { 5000003, "DERP区域不存在" },
        { 5000100, "证书已过期" },
        { 5000101, "证书无效" },
        { 5000102, "证书文件不存在" },
        { 5000103, "证书即将过期" },

        // ICE/STUN/TURN错误 (6000000-6009999)
        { 6000000, "STUN服务器不存在" },
        { 6000001, "STUN服务器不可用" },
        { 6000002, "NAT穿透失败" },
        { 6000003, "打洞失败" },
        { 6000004, "ICE连接失败" },
        { 6000005, "TURN分配失败" },
        { 6000006, "P2P功能未启用" },

        // 配置错误 (7000000-7009999)
        { 7000000, "配置文件不存在" },
        { 7000001, "配置无效" },
        { 7000002, "配置验证失败" },
        { 7000003, "配置保存失败" },
        { 7000004, "配置加载失败" },

        // 数据库错误 (8000000-8009999)
        { 8000000, "数据库连接失败" },
        { 8000001, "数据库查询失败" },
        { 8000002, "数据库事务失败" },
        { 8000003, "数据已存在（重复键）" },
        { 8000004, "并发冲突，请重试" }
    };

    /// <summary>
    /// 获取错误消息
    /// </summary>
    /// <param name="errorCode">错误代码</param>
    /// <returns>错误消息，如果错误代码不存在则返回默认消息</returns>
    public static string GetMessage(int errorCode)
    {
        // An unknown code never throws. The number is embedded in a generic text instead, e.g.
        // code 9999 yields that text with 代码: 9999.
        return Messages.TryGetValue(errorCode, out var message)
            ? message
            : $"未知错误 (代码: {errorCode})";
    }

    /// <summary>
    /// 获取错误消息（带自定义消息）
    /// </summary>
    /// <param name="errorCode">错误代码</param>
    /// <param name="defaultMessage">默认消息</param>
    /// <returns>错误消息</returns>
    public static string GetMessage(int errorCode, string defaultMessage)
    {
        // A known code always wins over defaultMessage. The caller's text is used only when the
        // code is not in the table.
        return Messages.TryGetValue(errorCode, out var message)
            ? message
            : defaultMessage;
    }
}
