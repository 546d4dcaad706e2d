namespace LorroNex.Client.Models.Config;

/// <summary>
/// 图形界面设置（config.yaml 的 ui 节）。
/// </summary>
public class UiConfig
{
}
