/*
 * Pairs a language code with a display name, which ToString returns.
 */
namespace LorroNex.Gui.Core.Services;

/// <summary>
/// 语言选项
/// </summary>
public sealed record LanguageOption(string Code, string DisplayName)
{
    public override string ToString() => DisplayName;
}
