namespace LorroNex.Client.Models.Config;

/// <summary>
/// 窗口关闭行为。控制用户点击关闭按钮时应用的响应方式。
/// </summary>
public enum CloseBehavior
{
    /// <summary>每次关闭前弹窗询问（默认）</summary>
    Ask = 0,
    /// <summary>直接最小化到系统托盘，应用继续运行</summary>
    MinimizeToTray = 1,
    /// <summary>直接退出应用（原有行为）</summary>
    Exit = 2
}
